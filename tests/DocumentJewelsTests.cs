/*
 * Tests the rows that put jewels into documents: adding them, changing quantities, removing them,
 * and loading the jewel or client a row or document points to.
 */
using CourseWork_2course_1smstr.Models;
using System;
using System.Linq;
using Xunit;

namespace CourseWork_2course_1smstr.Tests
{
    public class DocumentJewelsTests : FreshDatabase
    {
        [Fact]
        public void SaveJewelsInDocument_ListsThemWithTheirJewels()
        {
            int ring = NewJewel("Кольцо", 1000);
            int chain = NewJewel("Цепочка", 2000);
            int document = NewDocument(DateTime.Now);
            int other = NewDocument(DateTime.Now);
            Data.SaveJewelsInDocument(document, ring, 2);
            Data.SaveJewelsInDocument(document, chain, 1);
            Data.SaveJewelsInDocument(other, ring, 5);

            // Sorted here because the order GetDocumentJewels returns is not asserted.
            var jewels = Data.GetDocumentJewels(document).OrderBy(dj => dj.Jewel_id).ToList();

            Assert.Equal(new[] { "Кольцо", "Цепочка" }, jewels.Select(dj => dj.Jewel.Name));
            Assert.Equal(new[] { 2, 1 }, jewels.Select(dj => dj.Count));
            // GetDocumentJewel must fill the Jewel navigation property as well as the count.
            Assert.Equal(5, Data.GetDocumentJewel(other, ring).Count);
            Assert.Equal("Кольцо", Data.GetDocumentJewel(other, ring).Jewel.Name);
            // A jewel that is not in that document gives null rather than an empty row.
            Assert.Null(Data.GetDocumentJewel(other, chain));
        }

        [Fact]
        public void ChangeJewelInDocumentQuantity_UpAndDown_RowGoesAtZero()
        {
            int ring = NewJewel("Кольцо", 1000);
            int chain = NewJewel("Цепочка", 2000);
            int document = NewDocument(DateTime.Now);
            Data.SaveJewelsInDocument(document, ring, 1);
            Data.SaveJewelsInDocument(document, chain, 1);

            // The third argument gives the direction and the fourth the step, so ring goes 1 + 3 =
            // 4, then 4 − 1 = 3.
            Data.ChangeJewelInDocumentQuantity(document, ring, 1, 3);
            Data.ChangeJewelInDocumentQuantity(document, ring, -1, 1);
            Assert.Equal(3, Data.GetDocumentJewel(document, ring).Count);

            // With no step given, the chain's single unit is taken away, and the row is deleted
            // instead of being kept at zero.
            Data.ChangeJewelInDocumentQuantity(document, chain, -1);
            Assert.Null(Data.GetDocumentJewel(document, chain));
            Assert.Single(Data.GetDocumentJewels(document));
        }

        [Fact]
        public void DeleteJewelFromDocument_RemovesOnlyThatRow()
        {
            int ring = NewJewel("Кольцо", 1000);
            int chain = NewJewel("Цепочка", 2000);
            int document = NewDocument(DateTime.Now);
            Data.SaveJewelsInDocument(document, ring, 4);
            Data.SaveJewelsInDocument(document, chain, 1);

            Data.DeleteJewelFromDocument(document, ring);

            Assert.Equal(new[] { chain }, Data.GetDocumentJewels(document).Select(dj => dj.Jewel_id));
            // Removing a row from a document leaves both jewels in the catalog.
            Assert.Equal(2, Data.GetJewels("asc", "Номер").Count);
        }

        [Fact]
        public void GetDocumentOwner_LoadsTheClientOrNone()
        {
            int owned = NewDocument(DateTime.Now, NewClient("Коваленко"));
            int anonymous = NewDocument(DateTime.Now);

            Assert.Equal("Коваленко", Data.GetDocumentOwner(owned).Client.Full_name);
            Assert.Null(Data.GetDocumentOwner(anonymous).Client);
        }
    }
}
