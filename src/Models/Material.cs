/*
 * Entity for a material, identified by Material_id and holding only a name.
 */
using System.ComponentModel.DataAnnotations;

namespace CourseWork_2course_1smstr.Models
{
    public class Material
    {
        [Key]
        public int Material_id { get; set; }
        public string Name { get; set; }
    }
}
