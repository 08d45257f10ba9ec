/*
 * Entity for a jewel with name, article, weight, price and optional size. It links to a category
 * through the nullable Category_id, which ForeignKey binds to the Category navigation property.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace CourseWork_2course_1smstr.Models
{
    public class Jewel
    {
        [Key]
        public int Jewel_id { get; set; }
        public string Name { get; set; }
        public string Articul { get; set; }
        public double Weight { get; set; }
        public double? Size { get; set; }
        public double Price { get; set; }
        [ForeignKey("Category")]
        public int? Category_id { get; set; }
        public Category Category { get; set; }

    }
}
