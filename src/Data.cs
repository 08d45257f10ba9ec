/*
 * Provides every database read and write the application performs on jewels, categories, clients,
 * documents, the document–jewel link rows and the sales reports. Each method opens its own
 * DataContext in a using block, runs one query or one batch of changes, calls SaveChanges at most
 * once and disposes the context before returning. As a result no state is shared between calls,
 * and the entities returned are no longer attached to a live context. Updates load the target row
 * by id, overwrite its fields and save, and deletions remove the dependent link rows in the same
 * save. The list methods sort by a sortType/field pair drawn from fixed strings, while the
 * price/weight filter and the reports run raw SQL through Database.SqlQuery and map the columns
 * onto model or view-model types.
 */
using CourseWork_2course_1smstr.Models;
using CourseWork_2course_1smstr.ViewModels;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace CourseWork_2course_1smstr
{
    /// <summary>
    /// Holds no fields and its constructor does nothing, so an instance can be created anywhere and
    /// its methods called in any order, each working against the database on its own.
    /// </summary>
    public class Data
    {
        public Data()
        {

        }

        #region Jewels

        /// <summary>
        /// Создаёт новое изделие в Бд
        /// </summary>
        /// <param name="name">Название изделия</param>
        /// <param name="articul">Артикул</param>
        /// <param name="weight">Вес</param>
        /// <param name="size">Размер</param>
        /// <param name="price">Цена</param>
        /// <param name="categoryId">Идентификатор категории</param>
        public void CreateJewel(string name, string articul, double weight, double? size, double price, int categoryId)
        {
            // The new jewel is added and written in one step, and Jewel_id is not set here. The
            // method returns nothing, so a caller that needs the new row must read it back. No
            // existing-articul check is made here as ParserSaver does, so the same articul can be
            // stored twice through this method.
            using (DataContext dc = new DataContext())
            {
                Jewel j = new Jewel();
                j.Name = name;
                j.Articul = articul;
                j.Weight = weight;
                j.Size = size;
                j.Price = price;
                j.Category_id = categoryId;
                dc.Jewels.Add(j);
                dc.SaveChanges();
            }
        }
        /// <summary>
        /// Сохраняет изделие в БД
        /// </summary>
        /// <param name="jewelId">Идентификатор изделия</param>
        /// <param name="articul">Артикул</param>
        /// <param name="name">Название изделия</param>
        /// <param name="weight">Вес</param>
        /// <param name="size">Размер</param>
        /// <param name="price">Цена</param>
        /// <param name="categoryId">Идентификатор категории</param>
        public void SaveJewel(int jewelId, string articul, string name, double weight, double? size, double price, int categoryId)
        {
            using (DataContext dc = new DataContext())
            {
                // A missing id is a silent no-op: nothing is changed and SaveChanges is not
                // reached. Every field is overwritten, so callers must pass current values for
                // anything they do not mean to change, and a null size clears the stored size.
                Jewel jew = dc.Jewels.Where(j => j.Jewel_id == jewelId).FirstOrDefault();
                if (jew != null)
                {
                    jew.Name = name;
                    jew.Articul = articul;
                    jew.Weight = weight;
                    jew.Size = size;
                    jew.Price = price;
                    jew.Category_id = categoryId;
                    dc.SaveChanges();
                }
            }
        }
        /// <summary>
        /// Удаляет изделие из БД
        /// </summary>
        /// <param name="id">Идентификатор изделия</param>
        public void DeleteJewel(int id)
        {
            using (DataContext dc = new DataContext())
            {
                // An unknown id does nothing. Otherwise the jewel and every row in
                // Documents_jewels and Materials_Jewels that points at it are staged for removal
                // and written by the single SaveChanges below, so the jewel leaves all documents
                // and material lists together.
                Jewel jew = dc.Jewels.Where(j => j.Jewel_id == id).FirstOrDefault();
                if (jew != null)
                {
                    dc.Jewels.Remove(jew);

                    // The link rows are queried while the jewel is only marked for deletion and
                    // not yet saved, so the query still finds them by its id.
                    List<Documents_jewels> doc_jews = dc.Documents_jewels.Where(dj => dj.Jewel_id == jew.Jewel_id).ToList();
                    dc.Documents_jewels.RemoveRange(doc_jews);

                    List<Materials_jewels> mats_jews = dc.Materials_Jewels.Where(mj => mj.Jewel_id == jew.Jewel_id).ToList();
                    dc.Materials_Jewels.RemoveRange(mats_jews);

                    dc.SaveChanges();
                }
            }
        }
        /// <summary>
        /// Получить список всех изделий, которые есть в БД
        /// </summary>
        /// <param name="sortType">Тип сортировки</param>
        /// <param name="field">Имя поля, по которому будет идти сортировка</param>
        /// <returns>Возвращает сортированный список изделий, которые есть в БД</returns>
        public List<Jewel> GetJewels(string sortType, string field)
        {
            using (DataContext dc = new DataContext())
            {
                // Starts empty and is replaced only when sortType is exactly "asc" or "desc" and
                // field is exactly "Номер", "Название" or "Цена". Any other pair, including nulls,
                // returns an empty list rather than an unsorted one.
                List<Jewel> result = new List<Jewel>();
                if (sortType == "asc")
                {
                    // Each branch loads the whole Jewels table with the ordering done in the
                    // query. For example, ("desc", "Цена") returns every jewel from the highest
                    // price to the lowest.
                    if (field == "Номер")
                        result = dc.Jewels.OrderBy(j => j.Jewel_id).ToList();
                    else if (field == "Название")
                        result = dc.Jewels.OrderBy(j => j.Name).ToList();
                    else if (field == "Цена")
                        result = dc.Jewels.OrderBy(j => j.Price).ToList();
                }
                else if (sortType == "desc")
                {
                    if (field == "Номер")
                        result = dc.Jewels.OrderByDescending(j => j.Jewel_id).ToList();
                    else if (field == "Название")
                        result = dc.Jewels.OrderByDescending(j => j.Name).ToList();
                    else if (field == "Цена")
                        result = dc.Jewels.OrderByDescending(j => j.Price).ToList();
                }
                return result;
            }
        }
        /// <summary>
        /// Получить изделие по его идентификатору
        /// </summary>
        /// <param name="id">Идентификатор изделия</param>
        /// <returns>Возвращает изделие по его идентификатору</returns>
        public Jewel GetJewel(int id)
        {
            // Single throws InvalidOperationException when no jewel has this id, so callers must
            // pass an id known to exist; GetClient by id returns null instead.
            using (DataContext dc = new DataContext())
                return dc.Jewels.Where(j => j.Jewel_id == id).Single();
        }
        /// <summary>
        /// Получить список категорий
        /// </summary>
        /// <returns>Возвращает список категорий</returns>
        public List<Category> GetCategories()
        {
            // No ordering is applied, so categories come back in whatever order the database
            // returns them.
            using (DataContext dc = new DataContext())
                return dc.Categories.ToList();
        }
        #endregion

        #region Clients

        /// <summary>
        /// Получить список клиентов
        /// </summary>
        /// <param name="sortType">Тип сортировки</param>
        /// <param name="field">Имя поля, по которому будет идти сортировка</param>
        /// <returns>Возвращает список клиентов</returns>
        public List<Client> GetClients(string sortType, string field)
        {
            using (DataContext dc = new DataContext())
            {
                // Same contract as GetJewels: only "asc"/"desc" combined with "Номер" or "Имя"
                // produce rows, and any other combination yields an empty list.
                List<Client> result = new List<Client>();
                if (sortType == "asc")
                {
                    if (field == "Номер")
                        result = dc.Clients.OrderBy(c => c.Client_id).ToList();
                    else if (field == "Имя")
                        result = dc.Clients.OrderBy(c => c.Full_name).ToList();
                }
                else if (sortType == "desc")
                {
                    if (field == "Номер")
                        result = dc.Clients.OrderByDescending(c => c.Client_id).ToList();
                    else if (field == "Имя")
                        result = dc.Clients.OrderByDescending(c => c.Full_name).ToList();
                }
                return result;
            }
        }
        /// <summary>
        /// Получить клиента по его идентификатору
        /// </summary>
        /// <param name="id">Идентификатор клиента</param>
        /// <returns>Возвращает клиента по его идентификатору</returns>
        public Client GetClient(int id)
        {
            using (DataContext dc = new DataContext())
                return dc.Clients.Where(c => c.Client_id == id).FirstOrDefault();
        }
        /// <summary>
        /// Получить клиента по его имени
        /// </summary>
        /// <param name="name">Полное имя клиента</param>
        /// <returns>Возвращает клиента по его имени</returns>
        public Client GetClient(string name)
        {
            using (DataContext dc = new DataContext())
                return dc.Clients.Where(c => c.Full_name == name).FirstOrDefault();
        }
        /// <summary>
        /// Создать нового клиента в БД
        /// </summary>
        /// <param name="name">Полное имя клиента</param>
        /// <param name="adress">Адрес проживания и/или прописки</param>
        /// <param name="phoneNumber">Номер телефона</param>
        /// <param name="status">Статус</param>
        public void CreateClient(string name, string adress = null, string phoneNumber = null, string status = null)
        {
            using (DataContext dc = new DataContext())
            {
                Client client = new Client();
                client.Full_name = name;
                // Null optional arguments are simply not assigned, so those properties keep
                // whatever the new Client object holds by default.
                if (adress != null)
                    client.Adress = adress;
                if (phoneNumber != null)
                    client.Phone_number = phoneNumber;
                if (status != null)
                    client.Status = status;
                dc.Clients.Add(client);
                dc.SaveChanges();
            }
        }
        /// <summary>
        /// Сохранить клиента в БД
        /// </summary>
        /// <param name="client_id">Идентификатор клиента</param>
        /// <param name="name">Полное имя клиента</param>
        /// <param name="adress">Адрес проживания и/или прописки</param>
        /// <param name="phoneNum">Номер телефона</param>
        /// <param name="status">Статус</param>
        public void SaveClient(int client_id, string name, string adress, string phoneNum, string status)
        {
            using (DataContext dc = new DataContext())
            {
                // A missing id changes nothing; SaveChanges still runs but has nothing tracked to
                // write. Unlike CreateClient, null arguments here overwrite the stored address,
                // phone or status with null.
                Client client_var = dc.Clients.Where(c => c.Client_id == client_id).FirstOrDefault();
                if (client_var != null)
                {
                    client_var.Full_name = name;
                    client_var.Adress = adress;
                    client_var.Phone_number = phoneNum;
                    client_var.Status = status;
                }
                dc.SaveChanges();
            }
        }
        /// <summary>
        /// Удалить клиента из БД
        /// </summary>
        /// <param name="id">Идентификатор клиента</param>
        public void DeleteClient(int id)
        {
            using (DataContext dc = new DataContext())
            {
                // An unknown id does nothing. Deleting a client also deletes every document whose
                // Client_id names it and every Documents_jewels row of those documents, all
                // written by one SaveChanges; the jewels themselves stay.
                Client cl = dc.Clients.Where(c => c.Client_id == id).FirstOrDefault();
                if (cl != null)
                {
                    dc.Clients.Remove(cl);

                    List<Document> docs = dc.Documents.Where(d => d.Client_id == cl.Client_id).ToList();
                    dc.Documents.RemoveRange(docs);
                    // The documents were loaded before the save, so their ids are still available
                    // here. One extra query runs per document, so a client with N documents costs
                    // N round trips before the save.
                    foreach (Document cd in docs)
                    {
                        List<Documents_jewels> doc_jews = dc.Documents_jewels.Where(dj => dj.Document_id == cd.Document_id).ToList();
                        dc.Documents_jewels.RemoveRange(doc_jews);
                    }
                    dc.SaveChanges();
                }
            }
        }
        #endregion

        #region Documents

        /// <summary>
        /// Создать новый документ в БД
        /// </summary>
        /// <param name="type">Тип документа</param>
        /// <param name="date">Дата создания док-та</param>
        /// <param name="client_id">Идентификатор клиента</param>
        public void CreateDocument(string type, DateTime date, int? client_id = null)
        {
            using (DataContext dc = new DataContext())
            {
                Document doc = new Document();
                doc.Type = type;
                doc.Date = date;

                // A client_id of 0 is treated as "no client" and the property is left unset. Null
                // also passes this test and is assigned as null, so both cases end with no client,
                // while an id of 7 links the document to client 7.
                if (client_id != 0)
                    doc.Client_id = client_id;

                // The date is stored as given, including any time of day, which matters for the
                // exact match in SearchDocumentsByDate.
                dc.Documents.Add(doc);
                dc.SaveChanges();
            }
        }
        /// <summary>
        /// Удалить документ из БД
        /// </summary>
        /// <param name="id">Идентификатор док-та</param>
        public void DeleteDocument(int id)
        {
            using (DataContext dc = new DataContext())
            {
                // An unknown id does nothing. The document and its link rows are removed together,
                // while the jewels and the client they referred to are left untouched.
                Document doc = dc.Documents.Where(d => d.Document_id == id).FirstOrDefault();
                if (doc != null)
                {
                    dc.Documents.Remove(doc);
                    List<Documents_jewels> doc_jews = dc.Documents_jewels.Where(dj => dj.Document_id == doc.Document_id).ToList();
                    dc.Documents_jewels.RemoveRange(doc_jews);
                    dc.SaveChanges();
                }
            }
        }
        /// <summary>
        /// Получить список всех документов
        /// </summary>
        /// <param name="type">Тип документа</param>
        /// <param name="sortType">Тип сортировки</param>
        /// <param name="field">Имя поля, по которому будет идти сортировка</param>
        /// <returns>Возвращает список всех документов</returns>
        public List<Document> GetDocuments(string type, string sortType, string field)
        {
            using (DataContext dc = new DataContext())
            {
                // Only documents whose Type equals type exactly are kept. As in GetJewels, a
                // sortType or a field other than "Номер", "Дата" or "Клиент" gives an empty list.
                // Include("Client") loads each client in the same query, so Client can be read
                // after the context is disposed.
                List<Document> result = new List<Document>();
                if (sortType == "asc")
                {
                    if (field == "Номер")
                        result = dc.Documents.Include("Client").Where(d => d.Type == type).OrderBy(d => d.Document_id).ToList();
                    else if (field == "Дата")
                        result = dc.Documents.Include("Client").Where(d => d.Type == type).OrderBy(d => d.Date).ToList();
                    else if (field == "Клиент")
                        result = dc.Documents.Include("Client").Where(d => d.Type == type).OrderBy(d => d.Client.Full_name).ToList();
                }
                else if (sortType == "desc")
                {
                    if (field == "Номер")
                        result = dc.Documents.Include("Client").Where(d => d.Type == type).OrderByDescending(d => d.Document_id).ToList();
                    else if (field == "Дата")
                        result = dc.Documents.Include("Client").Where(d => d.Type == type).OrderByDescending(d => d.Date).ToList();
                    else if (field == "Клиент")
                        result = dc.Documents.Include("Client").Where(d => d.Type == type).OrderByDescending(d => d.Client.Full_name).ToList();
                }
                return result;
            }
        }
        /// <summary>
        /// Получить документ по его идентификатору
        /// </summary>
        /// <param name="docId">Идентификатор документа</param>
        /// <returns>Возвращает документ по его идентификатору</returns>
        public Document GetDocument(int docId)
        {
            using (DataContext dc = new DataContext())
                return dc.Documents.Where(d => d.Document_id == docId).Single();
        }

        /// <summary>
        /// Сохраняет документ в БД
        /// </summary>
        /// <param name="docId">Идентификатор документа</param>
        /// <param name="type">Тип док-та</param>
        /// <param name="date">Дата создания док-та</param>
        /// <param name="client_id">Идентификатор клиента</param>
        public void SaveDocument(int docId, string type, DateTime date, int? client_id)
        {
            using (DataContext dc = new DataContext())
            {
                // Single throws on a missing id, so unlike SaveJewel and SaveClient this method
                // fails rather than doing nothing. All three fields are overwritten: a null
                // client_id detaches the client, and 0 is stored as given rather than treated as
                // "no client" the way CreateDocument does.
                Document doc = dc.Documents.Where(d => d.Document_id == docId).Single();
                doc.Type = type;
                doc.Date = date;
                doc.Client_id = client_id;
                dc.SaveChanges();
            }
        }
        #endregion

        #region Documents_Jewels

        /// <summary>
        /// Добавить в конкретный док-т конкретное изделие с его конкретным количеством
        /// </summary>
        /// <param name="document_id">Идентификатор документа</param>
        /// <param name="jewel_id">Идентификатор изделия</param>
        /// <param name="count">Количество изделия</param>
        public void SaveJewelsInDocument(int document_id, int jewel_id, int count)
        {
            using (DataContext dc = new DataContext())
            {
                // Always inserts a new link row and never looks for an existing row for the same
                // document and jewel. Changing the quantity of a jewel already in the document is
                // done by ChangeJewelInDocumentQuantity, which updates that row.
                Documents_jewels doc_jew = new Documents_jewels();
                doc_jew.Document_id = document_id;
                doc_jew.Jewel_id = jewel_id;
                doc_jew.Count = count;
                dc.Documents_jewels.Add(doc_jew);
                dc.SaveChanges();
            }
        }

        /// <summary>
        /// Изменить количество изделия по выбранному документу 
        /// </summary>
        /// <param name="document_id">Идентификатор документа</param>
        /// <param name="jewel_id">Идентификатор изделия</param>
        /// <param name="changeType">Тип изменения 1 - добавить, 2 - уменьшить</param>
        /// <param name="quantity">Количество товара</param>
        public void ChangeJewelInDocumentQuantity(int document_id, int jewel_id, int changeType, int quantity = 1)
        {
            using (DataContext dc = new DataContext())
            {
                // Precondition: the document–jewel pair must already exist, because the row found
                // here is used directly without a null check.
                Documents_jewels doc_jewel = dc.Documents_jewels.Where(dj => dj.Document_id == document_id && dj.Jewel_id == jewel_id).FirstOrDefault();
                // A changeType of 1 adds quantity; every other value subtracts it.
                if (changeType == 1)
                {
                    doc_jewel.Count = doc_jewel.Count + quantity;
                }
                else
                {
                    doc_jewel.Count = doc_jewel.Count - quantity;
                    // A count that reaches zero or below removes the row instead of storing it.
                    // For example, Count 3 with changeType 2 and quantity 5 gives -2 and the row
                    // is deleted, while quantity 2 would leave Count 1.
                    if (doc_jewel.Count <= 0)
                    {
                        dc.Documents_jewels.Remove(doc_jewel);
                    }
                }

                dc.SaveChanges();
            }
        }

        /// <summary>
        /// Удалить конкретное изделие по выбранному документу 
        /// </summary>
        /// <param name="document_id">Идентификатор документа</param>
        /// <param name="jewel_id">Идентификатор изделия</param>
        public void DeleteJewelFromDocument(int document_id, int jewel_id)
        {
            using (DataContext dc = new DataContext())
            {
                // The pair must exist, because the row returned here goes straight to Remove.
                Documents_jewels doc_jew = dc.Documents_jewels.Where(dj => dj.Document_id == document_id && dj.Jewel_id == jewel_id).FirstOrDefault();
                dc.Documents_jewels.Remove(doc_jew);
                dc.SaveChanges();
            }
        }

        /// <summary>
        /// Получить клиента по документу
        /// </summary>
        /// <param name="id">Идентификатор документа</param>
        /// <returns>Возвращает клиента по его идентификатору документа</returns>
        public Document GetDocumentOwner(int id)
        {
            using (DataContext dc = new DataContext())
                return dc.Documents.Include("Client").Where(c => c.Document_id == id).Single();
        }
        /// <summary>
        /// Получить список всех изделий по выбранному документу
        /// </summary>
        /// <param name="docId">Идентификатор документа</param>
        /// <returns>Возвращает список всех изделий по выбранному документу</returns>
        public List<Documents_jewels> GetDocumentJewels(int docId)
        {
            using (DataContext dc = new DataContext())
                return dc.Documents_jewels.Include("Jewel").Where(j => j.Document_id == docId).ToList();
        }
        /// <summary>
        /// Получить доки по выбранному документу
        /// </summary>
        /// <param name="docId">Идентификатор документа</param>
        /// <param name="jewelId">Идентификатор изделия</param>
        /// <returns>Возвращает доки по выбранному документу</returns>
        public Documents_jewels GetDocumentJewel(int docId, int jewelId)
        {
            using (DataContext dc = new DataContext())
                return dc.Documents_jewels.Include("Jewel").Where(j => j.Document_id == docId && j.Jewel_id == jewelId).FirstOrDefault();
        }
        #endregion

        #region Search

        /// <summary>
        /// Поиск по документу по его идентификатору
        /// </summary>
        /// <param name="id">Идентификатор документа</param>
        /// <param name="sortType">Сортировка</param>
        /// <returns>Возвращает список документов по его идентификатору</returns>
        public List<Document> SearchDocumentsById(int id, string sortType)
        {
            using (DataContext dc = new DataContext())
            {
                // Starts empty, so a sortType other than "asc", "desc" or "none" returns no rows.
                // "none" runs the same query as "asc". The filter is on Document_id alone, with no
                // Type test unlike GetDocuments, so a document of any type can be found.
                List<Document> orders = new List<Document>();
                switch (sortType)
                {
                    case "asc":
                        orders = dc.Documents.Include("Client").Where(d => d.Document_id == id).OrderBy(d => d.Client_id).ToList();
                        break;
                    case "desc":
                        orders = dc.Documents.Include("Client").Where(d => d.Document_id == id).OrderByDescending(d => d.Client_id).ToList();
                        break;
                    case "none":
                        orders = dc.Documents.Include("Client").Where(d => d.Document_id == id).OrderBy(d => d.Client_id).ToList();
                        break;
                }
                return orders;
            }
        }
        /// <summary>
        /// Поиск по документу по дате его создания
        /// </summary>
        /// <param name="date">Дата создания документа</param>
        /// <returns>Возвращает список документов</returns>
        public List<Document> SearchDocumentsByDate(DateTime date)
        {
            using (DataContext dc = new DataContext())
            {
                // Compares the full DateTime value, so a document stored with a time of day is
                // found only when date carries the same time. Documents of every type are
                // returned.
                return dc.Documents.Include("Client").Where(d => d.Date == date).ToList();
            }
        }
        /// <summary>
        /// Поиск по документу по имени клиента
        /// </summary>
        /// <param name="name">Имя клиента</param>
        /// <returns>Возвращает список документов по имени клиента</returns>
        public List<Document> SearchDocumentsByClient(string name)
        {
            using (DataContext dc = new DataContext())
            {
                // Exact whole-name match on the client's name; documents with no client cannot
                // match.
                return dc.Documents.Include("Client").Where(d => d.Client.Full_name == name).ToList();
            }
        }
        /// <summary>
        /// Поиск по клиенту по его идентификатору
        /// </summary>
        /// <param name="id">Идентификатор клиента</param>
        /// <returns>Возвращает список клиентов по его идентификатору</returns>
        public List<Client> SearchClientsById(int id)
        {
            using (DataContext dc = new DataContext())
            {
                // An unknown id gives an empty list rather than null.
                return dc.Clients.Where(c => c.Client_id == id).ToList();
            }
        }
        /// <summary>
        /// Поиск по клиенту по его имени
        /// </summary>
        /// <param name="name">Полное имя клиента</param>
        /// <returns>Возвращает список клиентов по его имени</returns>
        public List<Client> SearchClientsByName(string name)
        {
            using (DataContext dc = new DataContext())
            {
                // Substring match: a name part such as "ов" finds every client whose full name
                // contains those letters anywhere. Contains is translated into the SQL query, so
                // letter case is handled by the database collation.
                return dc.Clients.Where(c => c.Full_name.Contains(name)).ToList();
            }
        }
        /// <summary>
        /// Поиск по клиенту по его статусу
        /// </summary>
        /// <param name="status">Статус клиента</param>
        /// <returns>Возвращает список клиентов по его статусу</returns>
        public List<Client> SearchClientsByStatus(string status)
        {
            using (DataContext dc = new DataContext())
            {
                // Exact match on the status text; clients whose Status is null are not returned
                // for a non-null status.
                return dc.Clients.Where(c => c.Status.Equals(status)).ToList();
            }
        }
        /// <summary>
        /// Поиск по изделию по его идентификатору
        /// </summary>
        /// <param name="id">Идентификатор изделия</param>
        /// <returns>Возвращает список изделий по его идентификатору</returns>
        public List<Jewel> SearchJewelsById(int id)
        {
            using (DataContext dc = new DataContext())
            {
                // An unknown id gives an empty list rather than null.
                return dc.Jewels.Where(j => j.Jewel_id == id).ToList();
            }
        }
        /// <summary>
        /// Поиск по изделию по его названию
        /// </summary>
        /// <param name="name">Название изделия</param>
        /// <returns>Возвращает список изделий по его названию</returns>
        public List<Jewel> SearchJewelsByName(string name)
        {
            using (DataContext dc = new DataContext())
            {
                // Substring match on the jewel name, translated into SQL like SearchClientsByName,
                // so case handling follows the database collation.
                return dc.Jewels.Where(j => j.Name.Contains(name)).ToList();
            }
        }
        /// <summary>
        /// Поиск по изделию по его категории
        /// </summary>
        /// <param name="category">Категория изделия</param>
        /// <returns>Возвращает список изделий по его категории</returns>
        public List<Jewel> SearchJewelsByCategory(string category)
        {
            using (DataContext dc = new DataContext())
            {
                // Follows the Category navigation inside the query and matches the category name
                // exactly. The Category objects themselves are not loaded into the returned
                // jewels.
                return dc.Jewels.Where(j => j.Category.Name.Equals(category)).ToList();
            }
        }
        /// <summary>
        /// Фильтр документов по дате создания
        /// </summary>
        /// <param name="d1">Дата создания документа №1</param>
        /// <param name="d2">Дата создания документа №2</param>
        /// <returns>Список документов в промежутке дат</returns>
        public List<Document> FilterDocumentsByDates(DateTime? d1 = null, DateTime? d2 = null)
        {
            using (DataContext dc = new DataContext())
            {
                // Bounds are inclusive and either may be left out. With both set the filter keeps
                // d1 ≤ Date ≤ d2; with only d1 it keeps Date ≥ d1; with only d2 it keeps Date ≤
                // d2. With neither set the list stays empty rather than returning all documents,
                // and a d1 later than d2 also yields nothing. Documents of every type are
                // included.
                List<Document> docswithfilter = new List<Document>();
                if (d1 != null && d2 != null)
                    docswithfilter = dc.Documents.Include("Client").Where(d => d.Date >= d1 && d.Date <= d2).ToList();
                else if (d1 != null)
                    docswithfilter = dc.Documents.Include("Client").Where(d => d.Date >= d1).ToList();
                else if (d2 != null)
                    docswithfilter = dc.Documents.Include("Client").Where(d => d.Date <= d2).ToList();
                return docswithfilter;
            }
        }
        /// <summary>
        /// Фильтр изделий по цене и весу
        /// </summary>
        /// <param name="p1">Цена за изделие №1</param>
        /// <param name="p2">Цена за изделие №2</param>
        /// <param name="w1">Вес изделия №1</param>
        /// <param name="w2">Вес изделия №2</param>
        /// <returns>Список изделий в промежутке цен</returns>
        public List<Jewel> FilterJewelsByPriceAndWeight(double? p1 = null, double? p2 = null, double? w1 = null, double? w2 = null)
        {
            using (DataContext dc = new DataContext())
            {
                // The text starts with a bare WHERE and each bound in use appends " AND
                // condition". The first " AND" is cut out afterwards, so no flag is needed to know
                // which condition comes first.
                string sql = "SELECT * FROM Jewels WHERE";
                List<object> parameters = new List<object>();

                // A null or zero bound is ignored, so 0 cannot serve as a real minimum or maximum.
                // The values go to the server as SqlParameter objects and are not placed inside
                // the SQL text.
                if (p1 != null && p1 != 0)
                {
                    sql += " AND Price >= @p1";
                    parameters.Add(new SqlParameter("@p1", (object)p1 ?? DBNull.Value));
                }
                if (p2 != null && p2 != 0)
                {
                    sql += " AND Price <= @p2";
                    parameters.Add(new SqlParameter("@p2", (object)p2 ?? DBNull.Value));
                }
                if (w1 != null && w1 != 0)
                {
                    sql += " AND Weight >= @w1";
                    parameters.Add(new SqlParameter("@w1", (object)w1 ?? DBNull.Value));
                }
                if (w2 != null && w2 != 0)
                {
                    sql += " AND Weight <= @w2";
                    parameters.Add(new SqlParameter("@w2", (object)w2 ?? DBNull.Value));
                }

                // Trace with p1 = 100 and w2 = 5. The text is "SELECT * FROM Jewels WHERE AND
                // Price >= @p1 AND Weight <= @w2", and the first " AND" starts right after WHERE.
                // Dropping its 4 characters gives "SELECT * FROM Jewels WHERE Price >= @p1 AND
                // Weight <= @w2".
                int index = sql.IndexOf(" AND");
                // With no bound in use there is no " AND", so the text is cut just before " WHERE"
                // and the query becomes "SELECT * FROM Jewels", returning every jewel.
                if (index >= 0)
                {
                    string before = sql.Substring(0, index);
                    string after = sql.Substring(index + 4);
                    sql = before + after;
                }
                else
                    sql = sql.Substring(0, sql.IndexOf(" WHERE"));

                // SqlQuery fills Jewel objects by matching result column names to property names,
                // and the rows it returns are not tracked by dc.
                return dc.Database.SqlQuery<Jewel>(sql, parameters.ToArray()).ToList();
            }
        }
        #endregion

        #region Additional reports

        public List<Jewel> TopSellingJewels()
        {
            using (DataContext dc = new DataContext())
            {
                // Joins each jewel to its Documents_jewels rows, sums Count per jewel as Sums and
                // keeps the 10 largest. Jewels never placed in a document are absent, and
                // documents of every type count toward the total. For example, a jewel with rows
                // of 2 and 3 scores 5 and ranks above one with a single row of 4. Ties at tenth
                // place are resolved by TOP in no defined order.
                List<Jewel> list = dc.Database.SqlQuery<Jewel>("SELECT top 10 Jewels.Jewel_id, " +
                                                                    "Jewels.Name, " +
                                                                    "Jewels.Articul, " +
                                                                    "Jewels.Weight, " +
                                                                    "Jewels.Size, " +
                                                                    "Jewels.Price, " +
                                                                    "Jewels.Category_id, " +
                                                                "SUM(Documents_jewels.Count) AS Sums " +
                                                                    "FROM Jewels, Documents_jewels " +
                                                                    "WHERE Jewels.Jewel_id = Documents_jewels.Jewel_id " +
                                                                    "GROUP BY Jewels.Jewel_id, " +
                                                                             "Jewels.Name, " +
                                                                             "Jewels.Articul, " +
                                                                             "Jewels.Weight, " +
                                                                             "Jewels.Size, " +
                                                                             "Jewels.Price, " +
                                                                             "Jewels.Category_id " +
                                                                 "ORDER BY Sums DESC").ToList();
                return list;
            }
        }

        public List<ClientsWithSums> TopSellingDocuments()
        {
            using (DataContext dc = new DataContext())
            {
                // Ranks clients by summing Price × Count over every link row of every document
                // that belongs to them, using each jewel's current Price, and returns the 10
                // clients with the largest Sum. Clients without documents and documents without a
                // client drop out of the inner joins. For example, a document with 2 jewels at 150
                // plus one with 1 jewel at 300 gives 2×150 + 300 = 600.
                List<ClientsWithSums> list = dc.Database.SqlQuery<ClientsWithSums>("SELECT top 10 Clients.Client_id, " +
                                                                                                    "Clients.Full_name, " +
                                                                                                    "Clients.Adress, " +
                                                                                                    "Clients.Phone_number, " +
                                                                                                    "Clients.Status, " +
                                                                                                    "SUM(Jewels.Price * Documents_jewels.Count) AS Sum " +
                                                                                    "FROM Clients, Jewels, Documents_jewels, Documents " +
                                                                                    "WHERE Documents.Client_id = Clients.Client_id " +
                                                                                          "AND Documents.Document_id = Documents_jewels.Document_id " +
                                                                                          "AND Jewels.Jewel_id = Documents_jewels.Jewel_id " +
                                                                                    "GROUP BY Clients.Client_id, " +
                                                                                             "Clients.Full_name, " +
                                                                                             "Clients.Adress, " +
                                                                                             "Clients.Phone_number, " +
                                                                                             "Clients.Status " +
                                                                                    "ORDER BY Sum DESC").ToList();
                return list;
            }
        }

        public List<CategoriesWithCount> TopSellingCategories()
        {
            using (DataContext dc = new DataContext())
            {
                // Sums Count over all link rows per category, reaching the category through each
                // row's jewel, and keeps the 10 categories with the highest totals. Categories
                // none of whose jewels appear in a document are left out. SqlQuery fills
                // CategoriesWithCount by column name, so the aliases Category_id, Name and Count
                // must match its property names.
                List<CategoriesWithCount> list = dc.Database.SqlQuery<CategoriesWithCount>("SELECT top 10 Categories.Category_id, " +
                                                                                                            "Categories.Name, " +
                                                                                                            "SUM(Documents_jewels.Count) AS Count " +
                                                                                            "FROM Categories, " +
                                                                                                 "Jewels, " +
                                                                                                 "Documents_jewels " +
                                                                                            "WHERE Documents_jewels.Jewel_id = Jewels.Jewel_id " +
                                                                                                  "AND Jewels.Category_id = Categories.Category_id " +
                                                                                            "GROUP BY Categories.Category_id, Categories.Name " +
                                                                                            "ORDER BY Count DESC").ToList();
                return list;
            }
        }

        public List<ClientWithJewel> TopSellingJewelByClient()
        {
            using (DataContext dc = new DataContext())
            {
                // Each result row is one client paired with one jewel name, carrying the total
                // Count of that name across the client's documents. The 5 largest pairs overall
                // are kept, so one client can take several places while others get none. Grouping
                // is by Jewels.Name, not Jewel_id, so different jewels sharing a name are summed
                // together.
                List<ClientWithJewel> list = dc.Database.SqlQuery<ClientWithJewel>("SELECT top 5 Clients.Client_id, " +
                                                                                                "Clients.Full_name, " +
                                                                                                "Clients.Adress, " +
                                                                                                "Clients.Phone_number, " +
                                                                                                "Clients.Status, " +
                                                                                                "Jewels.Name, " +
                                                                                                "SUM(Documents_jewels.Count) AS Count " +
                                                                                  "FROM Clients, Jewels, Documents_jewels, Documents " +
                                                                                  "WHERE Clients.Client_id = Documents.Client_id " +
                                                                                        "AND Documents.Document_id = Documents_jewels.Document_id " +
                                                                                        "AND Jewels.Jewel_id = Documents_jewels.Jewel_id " +
                                                                                  "GROUP BY Clients.Client_id, " +
                                                                                           "Clients.Full_name, " +
                                                                                           "Clients.Adress, " +
                                                                                           "Clients.Phone_number, " +
                                                                                           "Clients.Status, " +
                                                                                           "Jewels.Name " +
                                                                                  "ORDER BY Count DESC").ToList();
                return list;
            }
        }

        public List<JewelMonthReport> IncomeReport()
        {
            using (DataContext dc = new DataContext())
            {
                // Totals the quantity sold per jewel over documents dated in the current month of
                // the current year, judged by the database server's clock through GETDATE(). The
                // query sums quantities only and does not multiply by Price. No ordering is
                // applied, and jewels with no document this month are absent.
                List<JewelMonthReport> list = dc.Database.SqlQuery<JewelMonthReport>("SELECT Jewels.Jewel_id, " +
                                                                                                  "Jewels.Name, " +
                                                                                                  "Jewels.Weight, " +
                                                                                                  "Jewels.Size, " +
                                                                                                  "Jewels.Price, " +
                                                                                                  "SUM(Documents_jewels.Count) AS Counts " +
                                                                                "FROM Jewels, Documents_jewels, Documents " +
                                                                                "WHERE Jewels.Jewel_id = Documents_jewels.Jewel_id AND " +
                                                                                "Documents.Document_id = Documents_jewels.Document_id AND " +
                                                                                "MONTH(Documents.Date) = MONTH(GETDATE()) AND YEAR(Documents.Date) = YEAR(GETDATE()) " +
                                                                                "GROUP BY Jewels.Jewel_id, " +
                                                                                         "Jewels.Name, " +
                                                                                         "Jewels.Weight, " +
                                                                                         "Jewels.Size, " +
                                                                                         "Jewels.Price").ToList();
                return list;
            }
        }

        public List<JewelMonthReport> IncomeYearReport()
        {
            using (DataContext dc = new DataContext())
            {
                // Works like IncomeReport but over the whole current calendar year: only the YEAR
                // test remains, so a document dated in any month of the server's current year
                // counts.
                List<JewelMonthReport> list = dc.Database.SqlQuery<JewelMonthReport>("SELECT Jewels.Jewel_id, " +
                                                                                                  "Jewels.Name, " +
                                                                                                  "Jewels.Weight, " +
                                                                                                  "Jewels.Size, " +
                                                                                                  "Jewels.Price, " +
                                                                                                  "SUM(Documents_jewels.Count) AS Counts " +
                                                                                     "FROM Jewels, Documents_jewels, Documents " +
                                                                                     "WHERE Jewels.Jewel_id = Documents_jewels.Jewel_id AND " +
                                                                                     "Documents.Document_id = Documents_jewels.Document_id AND " +
                                                                                     "YEAR(Documents.Date) = YEAR(GETDATE()) " +
                                                                                     "GROUP BY Jewels.Jewel_id, " +
                                                                                              "Jewels.Name, " +
                                                                                              "Jewels.Weight, " +
                                                                                              "Jewels.Size, " +
                                                                                              "Jewels.Price").ToList();
                return list;
            }
        }
        #endregion


        /// <summary>
        /// Сохранение изделий в базу данных
        /// </summary>
        /// <param name="newJewels">Список полученных изделий</param>
        /// <returns>Возвращает количество сохранённых изделий</returns>
        public int ParserSaver(List<Jewel> newJewels)
        {
            // Counts only the jewels actually added, which is the value returned.
            int count = 0;
            using (DataContext dc = new DataContext())
            {
                // Every existing jewel is loaded once and articuls are checked in memory. Each
                // added jewel is also appended to this list, so duplicates inside newJewels are
                // skipped too. For example, with existing articul A and incoming A, B, B: A is
                // skipped, the first B is added, the second B is skipped, and 1 is returned.
                List<Jewel> jewels = dc.Jewels.ToList();
                foreach (Jewel j in newJewels)
                {
                    // The comparison is C# string equality in memory, so it is ordinal and
                    // case-sensitive, and "ab" and "AB" count as different articuls.
                    if (!jewels.Any(oj => oj.Articul == j.Articul))
                    {
                        count++;
                        dc.Jewels.Add(j);
                        jewels.Add(j);
                    }
                }
                // All new jewels are written by this one SaveChanges. If it throws, the exception
                // leaves the method and no count is returned.
                dc.SaveChanges();
            }
            return count;
        }
    }
}
