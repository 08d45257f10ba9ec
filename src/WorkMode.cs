/*
 * Enumerates the program's work modes. The trailing comments give each member's underlying
 * integer, from Sell as 0 to JewelsWork as 4.
 */
namespace CourseWork_2course_1smstr
{
    public enum WorkMode
    {
        Sell, // 0
        Buy, // 1
        Clients, //2 
        Jewels, //3
        JewelsWork, //4
        
    }
}
