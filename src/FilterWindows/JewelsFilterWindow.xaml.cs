/*
 * Dialog that collects price and weight bounds for filtering jewels. Existing bounds passed as
 * nullable values prefill the text boxes. On confirmation, all four boxes are checked before any
 * is parsed, so a bad entry changes none of the properties. The caller reads the four properties
 * after DialogResult true.
 */
using System.Windows;
using System.Windows.Controls;

namespace CourseWork_2course_1smstr.FilterWindows
{
    /// <summary>
    /// Логика взаимодействия для JewelsFilterWindow.xaml
    /// </summary>
    public partial class JewelsFilterWindow : Window
    {
        public double PriceFrom { get; set; }
        public double PriceTo { get; set; }
        public double WeightFrom { get; set; }
        public double WeightTo { get; set; }

        /// <summary>
        /// Only bounds that have a value are shown. Null leaves its box empty, which on
        /// confirmation means no limit.
        /// </summary>
        public JewelsFilterWindow(double? priceFrom, double? priceTo, double? weightFrom, double? weightTo)
        {
            InitializeComponent();
            if(priceFrom.HasValue)
            {
                PriceFromTB.Text = priceFrom.ToString();
            }
            if(priceTo.HasValue)
            {
                PriceToTB.Text = priceTo.ToString();
            }
            if(weightFrom.HasValue)
            {
                WeightFromTB.Text = weightFrom.ToString();
            }
            if(weightTo.HasValue)
            {
                WeightToTB.Text = weightTo.ToString();
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Every box is validated first. An empty box counts as valid, a number in the current
            // culture's format passes, and text such as "abc" shows the message and returns with
            // the dialog still open.
            foreach (TextBox textBox in new[] { PriceFromTB, PriceToTB, WeightFromTB, WeightToTB })
            {
                if (textBox.Text != "" && !double.TryParse(textBox.Text, out _))
                {
                    MessageBox.Show("Цена и вес — числа; пустое поле не ограничивает выбор.");
                    return;
                }
            }
            // An empty box leaves its property at 0, the default double. Both an unset lower bound
            // and an unset upper bound therefore read as 0 to the caller.
            if (PriceFromTB.Text!="")
            {
                PriceFrom = double.Parse(PriceFromTB.Text);
            }
            if(PriceToTB.Text!="")
            {
                PriceTo = double.Parse(PriceToTB.Text);
            }
            if(WeightFromTB.Text!="")
            {
                WeightFrom = double.Parse(WeightFromTB.Text);
            }
            if(WeightToTB.Text!="")
            {
                WeightTo = double.Parse(WeightToTB.Text);
            }

            DialogResult = true;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
