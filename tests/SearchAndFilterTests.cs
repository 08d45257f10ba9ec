/*
 * Tests searching documents, clients and jewels by id, by text or by date, and filtering documents
 * by a date range and jewels by price and weight bounds where a missing bound is left out.
 */
using CourseWork_2course_1smstr.Models;
using System;
using System.Linq;
using Xunit;

namespace CourseWork_2course_1smstr.Tests
{
    public class SearchAndFilterTests : FreshDatabase
    {
        [Fact]
        public void SearchDocuments_ByIdDateAndClient()
        {
            int anna = NewClient("Анна Шевченко");
            int first = NewDocument(new DateTime(2026, 4, 1), anna);
            // This client's name, "Анна", is only part of "Анна Шевченко". Searching by the full
            // name must not return this document.
            int second = NewDocument(new DateTime(2026, 4, 2), NewClient("Анна"));
            int third = NewDocument(new DateTime(2026, 4, 1));

            // Searching by id gives the one match under every order word, even "none", which makes
            // GetDocuments return nothing.
            foreach (string order in new[] { "asc", "desc", "none" })
                Assert.Equal(new[] { second }, Ids(Data.SearchDocumentsById(second, order)));
            Assert.Empty(Data.SearchDocumentsById(999, "asc"));
            // Both documents dated April 1 match, including the one without a client.
            Assert.Equal(new[] { first, third }, Ids(Data.SearchDocumentsByDate(new DateTime(2026, 4, 1)).OrderBy(d => d.Document_id)));
            var byClient = Data.SearchDocumentsByClient("Анна Шевченко");
            Assert.Equal(new[] { first }, Ids(byClient));
            Assert.Equal("Анна Шевченко", byClient[0].Client.Full_name);
        }

        [Fact]
        public void SearchClients_ByIdPartOfNameAndStatus()
        {
            int ivanov = NewClient("Иванов Пётр", "постоянный");
            int ivanova = NewClient("Иванова Мария", "разовый");
            int petrov = NewClient("Петров Иван", "постоянный");

            Assert.Equal(new[] { ivanova }, Data.SearchClientsById(ivanova).Select(c => c.Client_id));
            // "Иванов" is part of "Иванов Пётр" and "Иванова Мария" but not of "Петров Иван", so
            // only the first two match.
            Assert.Equal(new[] { ivanov, ivanova }, Data.SearchClientsByName("Иванов").Select(c => c.Client_id).OrderBy(id => id));
            Assert.Equal(new[] { ivanov, petrov }, Data.SearchClientsByStatus("постоянный").Select(c => c.Client_id).OrderBy(id => id));
        }

        [Fact]
        public void SearchJewels_ByIdPartOfNameAndCategory()
        {
            int ring = NewJewel("Кольцо золотое", 5000, 1);
            int earrings = NewJewel("Серьги золотые", 4000, 2);
            int silverRing = NewJewel("Кольцо серебряное", 800, 1);

            Assert.Equal(new[] { earrings }, Data.SearchJewelsById(earrings).Select(j => j.Jewel_id));
            Assert.Equal(new[] { ring, silverRing }, Data.SearchJewelsByName("Кольцо").Select(j => j.Jewel_id).OrderBy(id => id));
            // Searching by category goes through the category's name, and a name with no category
            // gives an empty result.
            Assert.Equal(new[] { ring, silverRing }, Data.SearchJewelsByCategory("Кольца").Select(j => j.Jewel_id).OrderBy(id => id));
            Assert.Empty(Data.SearchJewelsByCategory("Часы"));
        }

        [Fact]
        public void FilterDocumentsByDates_BothEndsOneEndOrNone()
        {
            int march = NewDocument(new DateTime(2026, 3, 10));
            int april = NewDocument(new DateTime(2026, 4, 10));
            int may = NewDocument(new DateTime(2026, 5, 10));

            // Both ends given picks only April. The next lines give only the start, then only the
            // end with a null start.
            Assert.Equal(new[] { april }, Ids(Data.FilterDocumentsByDates(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30))));
            Assert.Equal(new[] { april, may }, Ids(Data.FilterDocumentsByDates(new DateTime(2026, 4, 1)).OrderBy(d => d.Document_id)));
            Assert.Equal(new[] { march, april }, Ids(Data.FilterDocumentsByDates(null, new DateTime(2026, 4, 30)).OrderBy(d => d.Document_id)));
            // With neither end given, the result is empty rather than every document.
            Assert.Empty(Data.FilterDocumentsByDates());
        }

        [Fact]
        public void FilterJewelsByPriceAndWeight_LeavesOutEmptyFields()
        {
            int light = NewJewel("Лёгкое", 500, weight: 1.5);
            int middle = NewJewel("Среднее", 1500, weight: 3);
            int heavy = NewJewel("Тяжёлое", 2500, weight: 7.5);

            // The arguments are minimum price, maximum price, minimum weight and maximum weight.
            // Only the 1500, 3 g jewel fits 1000–2000 and 2–5 g.
            Assert.Equal(new[] { middle }, Data.FilterJewelsByPriceAndWeight(1000, 2000, 2, 5).Select(j => j.Jewel_id));
            Assert.Equal(new[] { middle, heavy }, Data.FilterJewelsByPriceAndWeight(1000, 0, 0, 0).Select(j => j.Jewel_id).OrderBy(id => id));
            // The maximum weight of 3 includes the jewel weighing exactly 3, so the bound is
            // inclusive.
            Assert.Equal(new[] { light, middle }, Data.FilterJewelsByPriceAndWeight(0, 0, 0, 3).Select(j => j.Jewel_id).OrderBy(id => id));
            Assert.Equal(new[] { middle, heavy }, Data.FilterJewelsByPriceAndWeight(1000).Select(j => j.Jewel_id).OrderBy(id => id));
            // A zero in any argument drops that bound, so all zeros return every jewel.
            Assert.Equal(new[] { light, middle, heavy }, Data.FilterJewelsByPriceAndWeight(0, 0, 0, 0).Select(j => j.Jewel_id).OrderBy(id => id));
            Jewel found = Data.FilterJewelsByPriceAndWeight(0, 600, 0, 0).Single();
            Assert.Equal("Лёгкое", found.Name);
            Assert.Equal(1.5, found.Weight);
        }
    }
}
