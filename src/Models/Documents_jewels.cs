/*
 * A quantity of one jewel in one document. The key is the pair of both ids, so a jewel can appear
 * at most once per document.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace CourseWork_2course_1smstr.Models
{
    public class Documents_jewels
    {
        [Key, Column(Order = 0)]
        public int Document_id { get; set; }
        [Key, Column(Order = 1)]
        [ForeignKey("Jewel")]
        public int Jewel_id { get; set; }
        public Jewel Jewel { get; set; }
        public int Count { get; set; }
    }
}
