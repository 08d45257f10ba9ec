/*
 * Tests creating, reading, sorting, editing and deleting jewels, and that deleting a jewel also
 * clears it out of documents.
 */
using CourseWork_2course_1smstr.Models;
using System;
using System.Linq;
using Xunit;

namespace CourseWork_2course_1smstr.Tests
{
    public class JewelsTests : FreshDatabase
    {
        [Fact]
        public void CreateJewel_InASeededCategory_RingsFirst()
        {
            Assert.Equal("Кольца", Data.GetCategories().Single(c => c.Category_id == 1).Name);

            Data.CreateJewel("Кольцо с фианитом", "RK-17", 2.5, 17.5, 3200, 1);
            Data.CreateJewel("Цепочка", "CH-50", 5.1, null, 4100, 3);

            // The database is recreated for each test, so the first jewel created here is expected
            // to get id 1 and the chain id 2.
            Jewel ring = Data.GetJewel(1);
            Assert.Equal("Кольцо с фианитом", ring.Name);
            Assert.Equal("RK-17", ring.Articul);
            Assert.Equal(2.5, ring.Weight);
            Assert.Equal(17.5, ring.Size);
            Assert.Equal(3200, ring.Price);
            Assert.Equal(1, ring.Category_id);
            Assert.Null(Data.GetJewel(2).Size);
        }

        [Fact]
        public void GetJewels_SortedByNumberNameAndPriceBothWays()
        {
            // In creation order, names give Анклет < Браслет < Цепь (a, b, c), and prices give 100
            // < 900 < 2000 (c, b, a).
            int b = NewJewel("Браслет", 900);
            int a = NewJewel("Анклет", 2000);
            int c = NewJewel("Цепь", 100);

            Assert.Equal(new[] { b, a, c }, Data.GetJewels("asc", "Номер").Select(j => j.Jewel_id));
            Assert.Equal(new[] { c, a, b }, Data.GetJewels("desc", "Номер").Select(j => j.Jewel_id));
            Assert.Equal(new[] { a, b, c }, Data.GetJewels("asc", "Название").Select(j => j.Jewel_id));
            Assert.Equal(new[] { c, b, a }, Data.GetJewels("desc", "Название").Select(j => j.Jewel_id));
            Assert.Equal(new[] { c, b, a }, Data.GetJewels("asc", "Цена").Select(j => j.Jewel_id));
            Assert.Equal(new[] { a, b, c }, Data.GetJewels("desc", "Цена").Select(j => j.Jewel_id));
        }

        [Fact]
        public void SaveJewel_ChangesEveryField()
        {
            int id = NewJewel("Старое", 100);

            // SaveJewel takes the articul before the name, unlike CreateJewel, which takes the
            // name first.
            Data.SaveJewel(id, "NEW-1", "Новое", 4.2, 18, 5000, 2);

            Jewel saved = Data.GetJewel(id);
            Assert.Equal("Новое", saved.Name);
            Assert.Equal("NEW-1", saved.Articul);
            Assert.Equal(4.2, saved.Weight);
            Assert.Equal(18, saved.Size);
            Assert.Equal(5000, saved.Price);
            Assert.Equal(2, saved.Category_id);
        }

        [Fact]
        public void DeleteJewel_RemovesItFromDocuments()
        {
            int deleted = NewJewel("Продано", 100);
            int kept = NewJewel("Осталось", 200);
            int document = NewDocument(DateTime.Now);
            Data.SaveJewelsInDocument(document, deleted, 3);
            Data.SaveJewelsInDocument(document, kept, 1);

            // Deleting a jewel must also drop its row in the document, leaving only the other
            // jewel there.
            Data.DeleteJewel(deleted);

            Assert.Equal(new[] { kept }, Data.GetJewels("asc", "Номер").Select(j => j.Jewel_id));
            Assert.Equal(new[] { kept }, Data.GetDocumentJewels(document).Select(dj => dj.Jewel_id));
        }
    }
}
