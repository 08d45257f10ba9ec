/*
 * Links a material to a jewel through a composite key of both ids, with no other columns or
 * navigation properties.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace CourseWork_2course_1smstr.Models
{
    public class Materials_jewels
    {
        [Key, Column(Order = 0)]
        public int Material_id { get; set; }
        [Key, Column(Order = 1)]
        public int Jewel_id { get; set; }
    }
}
