/*
 * Tests the income reports for the current month and year and the best-seller statistics. Each
 * test builds sales whose counts make the expected ranking and cut-off easy to trace.
 */
using System;
using System.Linq;
using Xunit;

namespace CourseWork_2course_1smstr.Tests
{
    public class ReportsAndStatisticsTests : FreshDatabase
    {
        [Fact]
        public void IncomeReports_CountOnlyThisMonthOrThisYear()
        {
            DateTime now = DateTime.Now;
            int ring = NewJewel("Кольцо", 1000);
            int chain = NewJewel("Цепочка", 2000);
            int thisMonth = NewDocument(now);
            // Uses January, or February when the current month is January, so this date is always
            // in the current year but never in the current month.
            int otherMonthThisYear = NewDocument(new DateTime(now.Year, now.Month == 1 ? 2 : 1, 15));
            int lastYear = NewDocument(now.AddYears(-1));
            Data.SaveJewelsInDocument(thisMonth, ring, 2);
            // A second sale in the current month, so the monthly count adds across documents: 2 +
            // 1 = 3.
            Data.SaveJewelsInDocument(NewDocument(now), ring, 1);
            Data.SaveJewelsInDocument(otherMonthThisYear, ring, 4);
            Data.SaveJewelsInDocument(otherMonthThisYear, chain, 1);
            Data.SaveJewelsInDocument(lastYear, chain, 10);

            var month = Data.IncomeReport().Single();
            Assert.Equal(ring, month.Jewel_id);
            Assert.Equal(3, month.Counts);
            // Price is the jewel's unit price, 1000, not the total.
            Assert.Equal(1000, month.Price);

            var year = Data.IncomeYearReport().OrderBy(r => r.Jewel_id).ToList();
            Assert.Equal(new[] { ring, chain }, year.Select(r => r.Jewel_id));
            // For the year, ring counts 2 + 1 + 4 = 7 and chain counts 1. Last year's 10 chains
            // are left out.
            Assert.Equal(new[] { 7, 1 }, year.Select(r => r.Counts));
        }

        [Fact]
        public void TopSellingJewels_TopTenByCountSold()
        {
            int document = NewDocument(DateTime.Now);
            int[] jewels = Enumerable.Range(1, 11).Select(i => NewJewel("Изделие " + i, 100 * i)).ToArray();
            for (int i = 0; i < jewels.Length; i++)
                Data.SaveJewelsInDocument(document, jewels[i], i + 1);
            Data.SaveJewelsInDocument(NewDocument(DateTime.Now), jewels[0], 20);

            var top = Data.TopSellingJewels();

            // The top ten are jewels[0] (21), then jewels[10] down to jewels[2] (11 to 3).
            // jewels[1], with 2 sold, falls off.
            Assert.Equal(new[] { jewels[0] }.Concat(jewels.Skip(1).Reverse().Take(9)), top.Select(j => j.Jewel_id));
            Assert.Equal("Изделие 1", top[0].Name);
        }

        [Fact]
        public void TopSellingCategories_SumsCountsByCategory()
        {
            int document = NewDocument(DateTime.Now);
            Data.SaveJewelsInDocument(document, NewJewel("Кольцо 1", 100, 1), 2);
            Data.SaveJewelsInDocument(document, NewJewel("Кольцо 2", 100, 1), 3);
            Data.SaveJewelsInDocument(document, NewJewel("Серьги", 100, 2), 4);
            Data.SaveJewelsInDocument(document, NewJewel("Цепочка", 100, 3), 1);

            var top = Data.TopSellingCategories();

            Assert.Equal(new[] { "Кольца", "Серьги", "Цепочки" }, top.Select(c => c.Name));
            // Rings add up across both ring jewels, 2 + 3 = 5; earrings count 4 and chains 1.
            Assert.Equal(new[] { 5, 4, 1 }, top.Select(c => c.Count));
        }

        [Fact]
        public void TopSellingJewelByClient_TopFivePairsOfClientAndJewel()
        {
            int ring = NewJewel("Кольцо", 100);
            int chain = NewJewel("Цепочка", 100);
            int[] clients = Enumerable.Range(1, 3).Select(i => NewClient("Клиент " + i)).ToArray();
            for (int i = 0; i < clients.Length; i++)
            {
                // Each client buys 10(i+1) rings and then 1 more in a second document, giving 11,
                // 21 and 31. Chains bought are i + 1, giving 1, 2 and 3.
                Data.SaveJewelsInDocument(NewDocument(DateTime.Now, clients[i]), ring, 10 * (i + 1));
                Data.SaveJewelsInDocument(NewDocument(DateTime.Now, clients[i]), ring, 1);
                Data.SaveJewelsInDocument(NewDocument(DateTime.Now, clients[i]), chain, i + 1);
            }

            var top = Data.TopSellingJewelByClient();

            Assert.Equal(new[] { "Клиент 3", "Клиент 2", "Клиент 1", "Клиент 3", "Клиент 2" }, top.Select(c => c.Full_name));
            Assert.Equal(new[] { "Кольцо", "Кольцо", "Кольцо", "Цепочка", "Цепочка" }, top.Select(c => c.Name));
            // Counts are summed per client-and-jewel pair, and only five pairs are kept, so Клиент
            // 1's single chain is dropped.
            Assert.Equal(new[] { 31, 21, 11, 3, 2 }, top.Select(c => c.Count));
        }

        [Fact]
        public void TopSellingDocuments_TopTenClientsBySumSpent()
        {
            int ring = NewJewel("Кольцо", 1500);
            int chain = NewJewel("Цепочка", 250);
            int[] clients = Enumerable.Range(1, 11).Select(i => NewClient("Клиент " + i)).ToArray();
            for (int i = 0; i < clients.Length; i++)
            {
                int document = NewDocument(DateTime.Now, clients[i]);
                Data.SaveJewelsInDocument(document, ring, 1);
                // Client i + 1 spends 1500 + 250(i+1). Клиент 11 spends 4250 and Клиент 1 spends
                // 1750, which falls outside the top ten.
                Data.SaveJewelsInDocument(document, chain, i + 1);
            }

            var top = Data.TopSellingDocuments();

            Assert.Equal(clients.Reverse().Take(10), top.Select(c => c.Client_id));
            Assert.Equal(1500 + 250 * 11, top[0].Sum);
            // The tenth place is Клиент 2, at 1500 + 500 = 2000.
            Assert.Equal(1500 + 250 * 2, top[9].Sum);
        }
    }
}
