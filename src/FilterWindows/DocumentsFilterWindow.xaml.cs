/*
 * Dialog that collects a date range for filtering documents. The caller passes the current bounds,
 * which prefill the date pickers, and reads DateFrom and DateTo after DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CourseWork_2course_1smstr.FilterWindows
{
    /// <summary>
    /// Логика взаимодействия для DocumentsFilterWindow.xaml
    /// </summary>
    public partial class DocumentsFilterWindow : Window
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }

        public DocumentsFilterWindow(DateTime? dateFrom, DateTime? dateTo)
        {
            InitializeComponent();
            if(dateFrom.HasValue)
            {
                DateFromDP.SelectedDate = dateFrom;
            }
            if(dateTo.HasValue)
            {
                DateToDP.SelectedDate = dateTo;
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // A picker without a date leaves its property unset. For DateTime that is
            // DateTime.MinValue, which the caller receives as the bound.
            if (DateFromDP.SelectedDate.HasValue)
            {
                DateFrom = DateFromDP.SelectedDate.Value;
            }
            if(DateToDP.SelectedDate.HasValue)
            {
                DateTo = DateToDP.SelectedDate.Value;
            }
            DialogResult = true;
        }

        /// <summary>
        /// Cancelling returns false and leaves both properties at their defaults.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
