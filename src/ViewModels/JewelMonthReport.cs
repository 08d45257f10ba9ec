/*
 * Row shape for one jewel in a month report. MonthReport multiplies Price by Counts to get each
 * row's sum.
 */
namespace CourseWork_2course_1smstr.ViewModels
{
    public class JewelMonthReport
    {
        public int Jewel_id { get; set; }
        public string Name { get; set; }
        public double Weight { get; set; }
        public double? Size { get; set; }
        public double Price { get; set; }
        public int Counts { get; set; }
    }
}
