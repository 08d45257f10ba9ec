/*
 * Base class for every test class here. Its constructor drops and recreates the database before
 * each test, and its helpers create rows through Data and return their new ids. Parallel test runs
 * are switched off for the whole assembly because all tests share one database.
 */
using CourseWork_2course_1smstr.Models;
using System;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CourseWork_2course_1smstr.Tests
{
    /// <summary>Each test starts on a new database: EF initializes once per process, so delete it, then force the initialization.</summary>
    public abstract class FreshDatabase
    {
        /// <summary>
        /// A single Data instance is shared by each test and its helpers.
        /// </summary>
        protected readonly Data Data = new Data();

        protected FreshDatabase()
        {
            using (DataContext dc = new DataContext())
            {
                dc.Database.Delete();
                // Passing true forces the initializer to run again in this process, so the
                // categories are seeded again after Delete.
                dc.Database.Initialize(true);
            }
        }

        protected int NewClient(string name, string status = null)
        {
            Data.CreateClient(name, null, null, status);
            // Looks the client up by name, so names must be unique within a test.
            return Data.GetClient(name).Client_id;
        }

        protected int NewDocument(DateTime date, int? clientId = null, string type = "продажа")
        {
            Data.CreateDocument(type, date, clientId);
            // The highest id of that type in ascending order is taken as the document just
            // created.
            return Data.GetDocuments(type, "asc", "Номер").Last().Document_id;
        }

        protected int NewJewel(string name, double price, int categoryId = 1, double weight = 3)
        {
            // The articul is "A-" plus the name, and the size is fixed at 17. Category 1 is the
            // seeded Кольца.
            Data.CreateJewel(name, "A-" + name, weight, 17, price, categoryId);
            return Data.GetJewels("asc", "Номер").Last().Jewel_id;
        }

        protected static int[] Ids(System.Collections.Generic.IEnumerable<Document> documents)
            => documents.Select(d => d.Document_id).ToArray();
    }
}
