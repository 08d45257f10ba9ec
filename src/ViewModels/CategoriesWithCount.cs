/*
 * Row shape pairing a category's id and name with an integer count.
 */
namespace CourseWork_2course_1smstr.ViewModels
{
    public class CategoriesWithCount
    {
        public int Category_id { get; set; }
        public string Name { get; set; }
        public int Count { get; set; }
    }
}
