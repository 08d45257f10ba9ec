/*
 * Entity for a jewel category keyed by Category_id. The constructor starts Jewels as an empty
 * list, so it is not null on a new object.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CourseWork_2course_1smstr.Models
{
    public class Category
    {
        [Key]
        public int Category_id { get; set; }
        public string Name { get; set; }
        public ICollection<Jewel> Jewels { get; set; }
        public Category()
        {
            Jewels = new List<Jewel>();
        }
    }
}
