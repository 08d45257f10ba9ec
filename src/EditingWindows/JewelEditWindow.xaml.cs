/*
 * Dialog for creating or editing a jewel. Categories from Data fill the list box in the order
 * GetCategories returns them. The code treats list position plus one as Category_id: the editing
 * constructor selects Category_id − 1, and saving stores SelectedIndex + 1. Saving validates the
 * numeric fields, copies the form into a fresh Jewel that carries the original id and article, and
 * closes with DialogResult true.
 */
using CourseWork_2course_1smstr.Models;
using System.Windows;
using System.Windows.Controls;

namespace CourseWork_2course_1smstr.EditingWindows
{
    /// <summary>
    /// Логика взаимодействия для JewelEditWindow.xaml
    /// </summary>

    public partial class JewelEditWindow : Window
    {
        public Jewel Jewel { get; set; }
        public Data Data = new Data();


        public JewelEditWindow()
        {
            InitializeComponent();
            Jewel = new Jewel();
            FillCategories();
        }

        public JewelEditWindow(Jewel jewel)
        {
            InitializeComponent();
            // A fresh object receives the edits, so the passed jewel is not modified by this
            // dialog.
            Jewel = new Jewel();
            Jewel.Jewel_id = jewel.Jewel_id;
            JewelId.Content = "Ювелирное изделие № " + jewel.Jewel_id;
            JewelName.Text = jewel.Name;
            JewelWeight.Text = jewel.Weight.ToString();
            JewelSize.Text = jewel.Size.ToString();
            JewelPrice.Text = jewel.Price.ToString();
            Jewel.Articul = jewel.Articul;
            FillCategories();
            
            // Example: Category_id 3 selects the third list item, index 2. This only matches if
            // categories come back ordered by id starting at 1.
            JewelCategories.SelectedIndex=(int)jewel.Category_id -1;

        }

        private void FillCategories()
        {
            foreach (Category category in Data.GetCategories())
            {
                ListBoxItem lbi = new ListBoxItem();
                lbi.Content = category.Name;
                JewelCategories.Items.Add(lbi);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Weight and price must parse as doubles, size may be empty or a number, and a
            // category must be chosen. Otherwise a message is shown and the dialog stays open with
            // nothing copied.
            if (!double.TryParse(JewelWeight.Text, out _) || !double.TryParse(JewelPrice.Text, out _)
                || (JewelSize.Text != "" && !double.TryParse(JewelSize.Text, out _)) || JewelCategories.SelectedIndex < 0)
            {
                MessageBox.Show("Укажите вес, цену и категорию; вес, размер и цена — числа.");
                return;
            }
            Jewel.Name = JewelName.Text;
            Jewel.Weight = double.Parse(JewelWeight.Text);
            // An empty size box leaves Size null, because Jewel is always a fresh object here.
            if (JewelSize.Text != "")
            {
                Jewel.Size = double.Parse(JewelSize.Text);
            }
            Jewel.Price = double.Parse(JewelPrice.Text);
            // Example: the second list item, index 1, is stored as Category_id 2.
            Jewel.Category_id = JewelCategories.SelectedIndex + 1;
            DialogResult = true;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
    
}
