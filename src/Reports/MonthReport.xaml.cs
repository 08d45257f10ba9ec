/*
 * Window that turns a list of monthly jewel rows into a fixed-width text table and lets the user
 * save it. The constructor converts each row's id, name, price, count and price×count sum to
 * strings. It pads every column to its widest entry using FindLargestStr and AddSpaces, then
 * writes a header, one line per row and a grand total into txtEditor. The button saves that text
 * through a save dialog and then closes the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace CourseWork_2course_1smstr.Reports
{
    /// <summary>
    /// Логика взаимодействия для MonthReport.xaml
    /// </summary>
    public partial class MonthReport : Window
    {
        public MonthReport()
        {
            InitializeComponent();

        }

        public MonthReport(List<ViewModels.JewelMonthReport> data)
        {
            InitializeComponent();
            string text = "";

            List<string> id = new List<string>();
            List<string> name = new List<string>();
            List<string> price = new List<string>();
            List<string> counts = new List<string>();
            List<string> sums = new List<string>();
            float allSum;

            foreach (ViewModels.JewelMonthReport monthReport in data)
            {
                id.Add(monthReport.Jewel_id.ToString());
                name.Add(monthReport.Name);
                price.Add(monthReport.Price.ToString());
                counts.Add(monthReport.Counts.ToString());
                float eachPrice;
                // The price goes from double to string to float. If parsing fails, eachPrice stays
                // 0 and the row's sum is 0.
                float.TryParse(monthReport.Price.ToString(), out eachPrice);
                sums.Add((eachPrice*monthReport.Counts).ToString());

            }

            // After padding, each column's strings share one width. For example, ids "7" and "12"
            // become "7 " and "12", so the columns line up when shown in a monospaced font.
            id = AddSpaces(id, FindLargestStr(id));
            name = AddSpaces(name, FindLargestStr(name));
            price = AddSpaces(price, FindLargestStr(price));
            counts = AddSpaces(counts, FindLargestStr(counts));
            sums = AddSpaces(sums, FindLargestStr(sums));

            
            // The header pads after "Наименование", which is 12 characters, to match the name
            // column. For a widest name of 20 characters, 8 spaces are added. If no name exceeds
            // 12 characters, Spaces receives zero or a negative size and adds nothing.
            text += "Номер  Наименование" + Spaces(FindLargestStr(name)-12) + "  Цена   Количество  Сумма\n";
            for (int i = 0; i < data.Count; i++)
            {
                text += string.Format("{0}     {1}  {2}  {3}           {4}\n", id[i], name[i], price[i], counts[i], sums[i]); 
            }
            // The total re-parses the padded sum strings. float.TryParse accepts trailing spaces
            // under its default style, and any unparsable entry adds 0.
            allSum = 0;
            foreach(string sum in sums)
            {
                float _sum;
                float.TryParse(sum, out _sum);
                allSum += _sum;
            }
            txtEditor.Text += text;
            txtEditor.Text += "Общая Сумма: " + allSum.ToString();

        }

        /// <summary>
        /// Returns size spaces, or an empty string when size is zero or negative.
        /// </summary>
        private string Spaces(int size)
        {
            string spaces = "";
            for(int i=0;i<size;i++)
            {
                spaces += " ";
            }
            return spaces;
        }

        /// <summary>
        /// Right-pads each string with spaces up to maxSize. Strings already that long or longer
        /// are kept whole, not cut.
        /// </summary>
        private List<string> AddSpaces(List<string> strs, int maxSize)
        {
            List<string> returnStr = new List<string>();
            foreach(string str in strs)
            {
                string padded = "";
                for(int i=0;i<str.Length;i++)
                {
                    padded += str[i].ToString();
                }
                if(str.Length<maxSize)
                {
                    for(int i=str.Length;i<maxSize;i++)
                    {
                        padded += " ";
                    }
                }
                returnStr.Add(padded);
            }
            return returnStr;
        }

        /// <summary>
        /// Returns the length of the longest string, or 0 for an empty list.
        /// </summary>
        private int FindLargestStr(List<string> strs)
        {
            int size = 0;
            for(int i =0;i<strs.Count;i++)
            {
                if(size<strs[i].Length)
                {
                    size = strs[i].Length;
                }
            }
            return size;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

            // Both filter choices write the same plain text; the .doc option only changes the
            // extension.
            dlg.Filter = "Text files (*.txt)|*.txt|Word files (*.doc)|*.doc";
            if (dlg.ShowDialog()==true)
            {
                System.IO.File.WriteAllText(dlg.FileName, txtEditor.Text);
            }
            // The window closes whether or not the user saved.
            Close();
        }
    }
}
