/*
 * Row shape holding a client's id, contact details and status, together with a double Sum.
 */
namespace CourseWork_2course_1smstr.ViewModels
{
    public class ClientsWithSums
    {
        public int Client_id { get; set; }
        public string Full_name { get; set; }
        public string Adress { get; set; }
        public string Phone_number { get; set; }
        public string Status { get; set; }
        public double Sum { get; set; }
    }
}
