/*
 * Entity Framework 6 context over the shop's tables, one DbSet per table including both join
 * tables. Its static constructor installs an initializer that builds the database only when it is
 * missing and then seeds the jewel categories.
 */
using CourseWork_2course_1smstr.Models;
using System.Data.Entity;

namespace CourseWork_2course_1smstr
{
    public class DataContext : DbContext
    {
        static DataContext()
        {
            Database.SetInitializer(new DataContextInitializer());
        }

        public DataContext() : base("DataContext")
        {
        }

        public DbSet<Jewel> Jewels { get; set; }
        public DbSet<Client> Clients { get; set; }
        public DbSet<Document> Documents { get; set; }
        public DbSet<Category> Categories { get; set; }
        public DbSet<Documents_jewels> Documents_jewels { get; set; }
        public DbSet<Materials_jewels> Materials_Jewels { get; set; }
    }

    /// <summary>
    /// Создаёт БД и заполняет её категориями изделий, кольца - первые
    /// </summary>
    public class DataContextInitializer : CreateDatabaseIfNotExists<DataContext>
    {
        protected override void Seed(DataContext context)
        {
            // The tests expect this order to give Category_id 1 to Кольца, 2 to Серьги and 3 to
            // Цепочки.
            foreach (string name in new[] { "Кольца", "Серьги", "Цепочки", "Браслеты", "Подвески" })
                context.Categories.Add(new Category { Name = name });
            context.SaveChanges();
        }
    }
}
