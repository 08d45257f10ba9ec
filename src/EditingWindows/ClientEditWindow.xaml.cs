/*
 * Dialog for creating or editing a client. The parameterless constructor starts a blank Client.
 * The other constructor copies only the existing client's id into a fresh Client and fills the
 * form from the given object. The first button copies the form back into Client and closes with
 * DialogResult true, after which the caller reads Client.
 */
using CourseWork_2course_1smstr.Models;
using System.Windows;
using System.Windows.Controls;

namespace CourseWork_2course_1smstr.EditingWindows
{
    /// <summary>
    /// Логика взаимодействия для ClientEditWindow.xaml
    /// </summary>
    public partial class ClientEditWindow : Window
    {
        public Client Client { get; set; }

        public ClientEditWindow()
        {
            InitializeComponent();
            Client = new Client();

        }

        public ClientEditWindow(Client client)
        {
            InitializeComponent();
            // A new object is built instead of editing the passed one, so the caller's client
            // stays as it was until the caller applies the returned copy.
            Client = new Client();
            Client.Client_id = client.Client_id;
            ClientId.Content = "Клиент № " + client.Client_id;
            ClientName.Text = client.Full_name;
            ClientAdress.Text = client.Adress;
            ClientPhoneNumber.Text = client.Phone_number;
            int index = -1;
            // Only "постоянный" selects the first list item. Any other status, including null,
            // selects the second.
            if (client.Status == "постоянный")
            {
                index = 0;
            }
            else
            {
                index = 1;
            }
            ClientStatus.SelectedIndex = index;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Client.Full_name = ClientName.Text;
            Client.Adress = ClientAdress.Text;
            Client.Phone_number = ClientPhoneNumber.Text;            
            // The stored status is the label text of the selected list item.
            ListBoxItem curItem = (ListBoxItem)ClientStatus.SelectedItem;
            Client.Status = curItem.Content.ToString();
            DialogResult = true;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
