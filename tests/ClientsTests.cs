/*
 * Tests client creation, lookup by name and by id, sorting, editing and deletion, each starting on
 * a freshly seeded database.
 */
using CourseWork_2course_1smstr.Models;
using System;
using System.Linq;
using Xunit;

namespace CourseWork_2course_1smstr.Tests
{
    public class ClientsTests : FreshDatabase
    {
        [Fact]
        public void CreateClient_KeepsWhatIsGivenAndNullForTheRest()
        {
            Data.CreateClient("Сидоров", "Киев, ул. Лесная 1", "0501234567", "постоянный");
            // Only the name is given, so the address, phone and status are expected to stay null.
            Data.CreateClient("Новиков");

            Client full = Data.GetClient("Сидоров");
            Assert.Equal("Киев, ул. Лесная 1", full.Adress);
            Assert.Equal("0501234567", full.Phone_number);
            Assert.Equal("постоянный", full.Status);
            // The inner call finds the id by name, and the outer call checks lookup by id on the
            // same row.
            Client bare = Data.GetClient(Data.GetClient("Новиков").Client_id);
            Assert.Null(bare.Adress);
            Assert.Null(bare.Status);
            Assert.Null(Data.GetClient("Нет такого"));
        }

        [Fact]
        public void GetClients_SortedByNumberAndNameBothWays()
        {
            int boris = NewClient("Борис");
            int anna = NewClient("Анна");
            int vera = NewClient("Вера");

            // "Номер" orders by Client_id, which follows creation order (Борис, Анна, Вера). "Имя"
            // orders by Full_name alphabetically (Анна, Борис, Вера).
            Assert.Equal(new[] { boris, anna, vera }, Data.GetClients("asc", "Номер").Select(c => c.Client_id));
            Assert.Equal(new[] { vera, anna, boris }, Data.GetClients("desc", "Номер").Select(c => c.Client_id));
            Assert.Equal(new[] { anna, boris, vera }, Data.GetClients("asc", "Имя").Select(c => c.Client_id));
            Assert.Equal(new[] { vera, boris, anna }, Data.GetClients("desc", "Имя").Select(c => c.Client_id));
        }

        [Fact]
        public void SaveClient_ChangesEveryField()
        {
            int id = NewClient("Старое имя");

            Data.SaveClient(id, "Новое имя", "Львов", "0670000000", "разовый");

            Client saved = Data.GetClient(id);
            Assert.Equal("Новое имя", saved.Full_name);
            Assert.Equal("Львов", saved.Adress);
            Assert.Equal("0670000000", saved.Phone_number);
            Assert.Equal("разовый", saved.Status);
        }

        [Fact]
        public void DeleteClient_RemovesTheirDocumentsAndTheirJewels()
        {
            int jewel = NewJewel("Серьги", 500, 2);
            int leaving = NewClient("Уходит");
            int staying = NewClient("Остаётся");
            int leavingDocument = NewDocument(DateTime.Now, leaving);
            int stayingDocument = NewDocument(DateTime.Now, staying);
            Data.SaveJewelsInDocument(leavingDocument, jewel, 1);
            Data.SaveJewelsInDocument(stayingDocument, jewel, 1);

            // Deleting a client must also remove that client's documents and their jewel rows,
            // while the other client's document and row stay.
            Data.DeleteClient(leaving);

            Assert.Equal(new[] { staying }, Data.GetClients("asc", "Номер").Select(c => c.Client_id));
            Assert.Equal(new[] { stayingDocument }, Ids(Data.GetDocuments("продажа", "asc", "Номер")));
            Assert.Empty(Data.GetDocumentJewels(leavingDocument));
            Assert.Single(Data.GetDocumentJewels(stayingDocument));
        }
    }
}
