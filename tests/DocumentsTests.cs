/*
 * Tests creating, listing, sorting, editing and deleting documents of a type such as "продажа" or
 * "закупка", including documents that have no client.
 */
using CourseWork_2course_1smstr.Models;
using System;
using System.Linq;
using Xunit;

namespace CourseWork_2course_1smstr.Tests
{
    public class DocumentsTests : FreshDatabase
    {
        [Fact]
        public void CreateDocument_WithClient_WithoutClient_AndWithClientZero()
        {
            int client = NewClient("Иванов Иван");
            Data.CreateDocument("продажа", new DateTime(2026, 3, 1), client);
            Data.CreateDocument("продажа", DateTime.Now);
            // A client id of 0 is expected to be stored as no client, just like leaving the
            // argument out.
            Data.CreateDocument("продажа", new DateTime(2026, 3, 2), 0);

            var documents = Data.GetDocuments("продажа", "asc", "Номер");

            Assert.Equal(3, documents.Count);
            // GetDocuments must load the Client navigation property, not only Client_id.
            Assert.Equal("Иванов Иван", documents[0].Client.Full_name);
            Assert.Equal(new DateTime(2026, 3, 1), documents[0].Date);
            Assert.Null(documents[1].Client_id);
            Assert.Null(documents[2].Client_id);
        }

        [Fact]
        public void GetDocuments_ListsOneTypeSortedByEachFieldBothWays()
        {
            int boris = NewClient("Борис");
            int anna = NewClient("Анна");
            // Dates and client names are chosen so that each sort key gives a different order. One
            // document has no client, and one of type "закупка" must stay out of the "продажа"
            // lists.
            int first = NewDocument(new DateTime(2026, 5, 3), boris);
            int second = NewDocument(new DateTime(2026, 5, 1), anna);
            int third = NewDocument(new DateTime(2026, 5, 2));
            NewDocument(new DateTime(2026, 5, 4), anna, "закупка");

            Assert.Equal(new[] { first, second, third }, Ids(Data.GetDocuments("продажа", "asc", "Номер")));
            Assert.Equal(new[] { third, second, first }, Ids(Data.GetDocuments("продажа", "desc", "Номер")));
            Assert.Equal(new[] { second, third, first }, Ids(Data.GetDocuments("продажа", "asc", "Дата")));
            Assert.Equal(new[] { first, third, second }, Ids(Data.GetDocuments("продажа", "desc", "Дата")));
            // Sorting by client places the document without a client first when ascending, then
            // Анна, then Борис.
            Assert.Equal(new[] { third, second, first }, Ids(Data.GetDocuments("продажа", "asc", "Клиент")));
            Assert.Equal(new[] { first, second, third }, Ids(Data.GetDocuments("продажа", "desc", "Клиент")));
            Assert.Single(Data.GetDocuments("закупка", "asc", "Номер"));
            // An order word other than "asc" or "desc" yields an empty list, not an unsorted one.
            Assert.Empty(Data.GetDocuments("продажа", "none", "Номер"));
        }

        [Fact]
        public void SaveDocument_ChangesTypeDateAndClient()
        {
            int client = NewClient("Петров");
            int document = NewDocument(new DateTime(2026, 1, 1));
            int withoutClient = NewDocument(new DateTime(2026, 1, 1));

            Data.SaveDocument(document, "закупка", new DateTime(2026, 2, 2), client);
            // Passing null as the client clears it; the next assertions check that Client_id
            // becomes null.
            Data.SaveDocument(withoutClient, "продажа", new DateTime(2026, 3, 3), null);

            Document saved = Data.GetDocumentOwner(document);
            Assert.Equal("закупка", saved.Type);
            Assert.Equal(new DateTime(2026, 2, 2), saved.Date);
            Assert.Equal("Петров", saved.Client.Full_name);
            Document savedWithoutClient = Data.GetDocumentOwner(withoutClient);
            Assert.Equal(new DateTime(2026, 3, 3), savedWithoutClient.Date);
            Assert.Null(savedWithoutClient.Client_id);
        }

        [Fact]
        public void DeleteDocument_RemovesItsJewelsOnly()
        {
            int jewel = NewJewel("Кольцо", 1000);
            int deleted = NewDocument(DateTime.Now);
            int kept = NewDocument(DateTime.Now);
            Data.SaveJewelsInDocument(deleted, jewel, 2);
            Data.SaveJewelsInDocument(kept, jewel, 1);

            Data.DeleteDocument(deleted);
            // Deleting an id that does not exist must not throw, because the assertions after it
            // still have to run.
            Data.DeleteDocument(999);

            Assert.Equal(new[] { kept }, Ids(Data.GetDocuments("продажа", "asc", "Номер")));
            Assert.Empty(Data.GetDocumentJewels(deleted));
            Assert.Single(Data.GetDocumentJewels(kept));
        }
    }
}
