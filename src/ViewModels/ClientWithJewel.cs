/*
 * Row shape holding a client's id, contact details and status, together with a Name string and an
 * integer Count.
 */
namespace CourseWork_2course_1smstr.ViewModels
{
    public class ClientWithJewel
    {
        public int Client_id { get; set; }
        public string Full_name { get; set; }
        public string Adress { get; set; }
        public string Phone_number { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public int Count { get; set; }
    }
}
