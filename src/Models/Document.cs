/*
 * Entity for a document with a type string and a date, optionally linked to a client. ForeignKey
 * ties the nullable Client_id to the Client navigation property, so a document may have no owner.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace CourseWork_2course_1smstr.Models
{
    public class Document
    {
        [Key]
        public int Document_id { get; set; }
        public string Type { get; set; }
        public DateTime Date { get; set; }
        [ForeignKey("Client")]
        public int? Client_id { get; set; }
        public Client Client { get; set; }
    }
}
