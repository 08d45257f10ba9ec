/*
 * Dialog for creating or editing a document's type, date and owning client. Unlike the client
 * dialog, the editing constructor keeps the passed Document itself, so the first button writes
 * straight into the caller's object before closing with DialogResult true. The owner is entered by
 * name. ShowDocument looks the owner up through Data, and saving resolves the name to a client id,
 * creating the client first if the name is unknown.
 */
using CourseWork_2course_1smstr.Models;
using System;
using System.Windows;
using System.Windows.Controls;

namespace CourseWork_2course_1smstr.EditingWindows
{
    /// <summary>
    /// Логика взаимодействия для DocumentEditWindow.xaml
    /// </summary>
    public partial class DocumentEditWindow : Window
    {
        public Document Document { get; set; }
        private Data Data { get; set; }

        public DocumentEditWindow()
        {
            InitializeComponent();
            Document = new Document();
            Data = new Data();
        }

        public DocumentEditWindow(Document document)
        {
            InitializeComponent();
            Data = new Data();
            Document = document;
            ShowDocument();
        }

        private void ShowDocument()
        {
            DocumentId.Content = "Документ № " + Document.Document_id;
            int index = -1;
            // Only "продажа" selects index 0. Any other type, including null, selects index 1.
            if (Document.Type=="продажа")
            {
                index = 0;
            }
            else 
            {
                index = 1;
            }

            DocumentType.SelectedIndex = index;
            DocumentDate.SelectedDate = Document.Date;
            // GetDocumentOwner is called twice: once to test for a client and once to read its
            // name. An empty text box means the document has no owner.
            if (Data.GetDocumentOwner(Document.Document_id).Client!=null)
            {
                DocumentOwner.Text = Data.GetDocumentOwner(Document.Document_id).Client.Full_name;
            }
            else
            {
                DocumentOwner.Text = "";
            }

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ListBoxItem selectedType = (ListBoxItem)DocumentType.SelectedItem;
            Document.Type = selectedType.Content.ToString();
            Document.Date= (DateTime)DocumentDate.SelectedDate;
            // A non-empty name that GetClient does not find is created with only the name set, so
            // the lookup in the next step finds it.
            if (DocumentOwner.Text != "" && Data.GetClient(DocumentOwner.Text)==null)
            {
                Data.CreateClient(DocumentOwner.Text, null, null, null);
                MessageBox.Show("Такого клиента не найдено в базе. Он добавлен автоматически.");
            }
            // With an empty owner field, Client_id keeps its previous value.
            if(DocumentOwner.Text!="")
            {
                Document.Client_id = Data.GetClient(DocumentOwner.Text).Client_id;
            }
            DialogResult = true;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }

}
