/*
 * Entity for a client keyed by Client_id, holding contact details and a status string. The
 * client's documents are in Documents, which the constructor starts as an empty list.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CourseWork_2course_1smstr.Models
{
    public class Client
    {
        [Key]
        public int Client_id { get; set; }
        public string Full_name { get; set; }
        public string Adress { get; set; }
        public string Phone_number { get; set; }
        public string Status { get; set; }

        public ICollection<Document> Documents { get; set; }

        public Client()
        {
            Documents = new List<Document>();
        }
    }
}
