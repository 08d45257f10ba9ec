/*
 * Builds table-like views of jewels, clients, documents and report or statistics rows inside a WPF
 * StackPanel. Each view is a header Grid followed by one fixed-size Grid per item. Every display
 * method first clears the panel, so the most recent call decides what is shown. Rows can carry
 * Change, Delete, Show or Add buttons whose Name joins a letter prefix with the record id. The
 * click handlers read that prefix back, call the matching Data operation or the secondary
 * displayer, then redraw the list. The jewel views also change MainWindow's workMode and refill
 * the sort and search combo boxes, so they touch shared window state as well as the panel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CourseWork_2course_1smstr.ViewModels;
using CourseWork_2course_1smstr.EditingWindows;
using CourseWork_2course_1smstr.Models;

namespace CourseWork_2course_1smstr
{
    /// <summary>
    /// Holds no records of its own beyond a Data instance: it turns lists handed to it into
    /// controls and reacts to the buttons it creates. Callers pick the entry point by list type.
    /// DisplayReportData takes JewelMonthReport lists, DisplayStatisticsData takes the four
    /// statistics types, and DisplayData takes Client, Document and Jewel lists, with an optional
    /// second list that marks search hits.
    /// </summary>
    public class MainGridDisplayer
    {
        /// <summary>
        /// Container for every row Grid. ClearData empties it, and each display method then appends
        /// a header followed by one Grid per item, in list order.
        /// </summary>
        private StackPanel mainPanel;
        /// <summary>
        /// Sort field selector. Only FillSortComboBox writes to it, and that happens only when a
        /// jewel list is shown in "work" mode.
        /// </summary>
        private ComboBox sortComboBox;
        /// <summary>
        /// Search field selector. ShowJewelsInDocument and ShowJewelsInLastDocument refill it with
        /// three items and leave nothing selected afterwards.
        /// </summary>
        private ComboBox findComboBox;
        /// <summary>
        /// Created in the constructor, so each MainGridDisplayer holds its own Data instance. Every
        /// delete, save and reload in the click handlers goes through it.
        /// </summary>
        private Data Data { get; set; }
        /// <summary>
        /// Used to read and set workMode and to write the CurrentWorkSpace and CurrentDocument
        /// labels. The delete handler reads workMode to choose which document type to reload.
        /// </summary>
        private MainWindow MainWindow { get; set; }
        /// <summary>
        /// Receives jewels loaded from a document or added one at a time. This class only calls
        /// into it and never reads anything back from it.
        /// </summary>
        private SecondaryGridDisplayer secondaryGridDisplayer;

        /// <summary>
        /// Stores the supplied controls and window as given, with no checks; a null argument only
        /// surfaces when a method first touches it. The Data instance is created here, so the
        /// handlers can use it from the first click.
        /// </summary>
        public MainGridDisplayer(StackPanel stackPanel, SecondaryGridDisplayer secondaryGridDisplayer, ComboBox comboBoxSort, ComboBox comboBoxFind, MainWindow main)
        {
            this.sortComboBox = comboBoxSort;
            this.findComboBox = comboBoxFind;
            this.MainWindow = main;
            this.mainPanel = stackPanel;
            this.secondaryGridDisplayer = secondaryGridDisplayer;
            this.Data = new Data();
        }
        /// <summary>
        /// Replaces the sort box items with one ListBoxItem per given field, in argument order,
        /// then selects the first. Example: called with "Номер", "Название", "Цена", the box holds
        /// three items and shows "Номер". Clearing first keeps repeated calls from stacking
        /// duplicate items.
        /// </summary>
        private void FillSortComboBox(params string[] fields)
        {
            sortComboBox.Items.Clear();
            foreach (string field in fields)
            {
                ListBoxItem item = new ListBoxItem();
                item.Content = field;
                sortComboBox.Items.Add(item);
            }
            // Setting SelectedIndex raises the combo box's SelectionChanged event when the
            // selection actually changes, so any handler attached to that event runs inside this
            // call.
            sortComboBox.SelectedIndex = 0;
        }
        /// <summary>
        /// Removes every child of the panel, header included. Each display method calls this first,
        /// which is why two display calls in a row leave only the second table visible.
        /// </summary>
        public void ClearData()
        {
            mainPanel.Children.Clear();
        }
        /// <summary>
        /// Shows a per-jewel report with id, name, price, count and a sum computed here as price
        /// times count. The header uses six star columns weighted 1,3,3,2,2,2 and each row uses
        /// seven weighted 1,3,3,2,2,1,1. Both total 13, so with the 1000-pixel width one star is
        /// about 76.9 pixels and the first five columns line up exactly. The header's last 2-star
        /// cell spans the rows' two 1-star columns.
        /// </summary>
        public void DisplayReportData(List<JewelMonthReport> data)
        {
            ClearData();
            // The header grid is sized like the data rows: 1000 wide, 30 high, with a 5-pixel
            // margin on every side. Each entry therefore takes 40 pixels of panel height, so a
            // list of 10 items fills 11 × 40 = 440 pixels.
            Grid headerGrid = new Grid();
            headerGrid.Width = 1000;
            headerGrid.Height = 30;
            headerGrid.Margin = new Thickness(5);

            // Star widths are relative shares of the fixed width, not pixels: a 3-star column gets
            // three times the width of a 1-star one. Example for this header: the name column gets
            // 3/13 of 1000, about 230.8 pixels.
            ColumnDefinition col1 = new ColumnDefinition();
            col1.Width = new GridLength(1, GridUnitType.Star);
            ColumnDefinition col2 = new ColumnDefinition();
            col2.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col3 = new ColumnDefinition();
            col3.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col4 = new ColumnDefinition();
            col4.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col5 = new ColumnDefinition();
            col5.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col6 = new ColumnDefinition();
            col6.Width = new GridLength(2, GridUnitType.Star);

            // A single star row fills the grid's fixed 30-pixel height, and every label below is
            // placed in row 0.
            RowDefinition rowHeader = new RowDefinition();
            rowHeader.Height = new GridLength(1, GridUnitType.Star);

            headerGrid.RowDefinitions.Add(rowHeader);
            headerGrid.ColumnDefinitions.Add(col1);
            headerGrid.ColumnDefinitions.Add(col2);
            headerGrid.ColumnDefinitions.Add(col3);
            headerGrid.ColumnDefinitions.Add(col4);
            headerGrid.ColumnDefinitions.Add(col5);
            headerGrid.ColumnDefinitions.Add(col6);

            Label rowHeaderNumber = new Label();
            Label rowHeaderName = new Label();
            Label rowHeaderPrice = new Label();
            Label rowHeaderCount = new Label();
            Label rowHeaderSum = new Label();
            Label rowHeaderAction = new Label();

            rowHeaderNumber.Content = "№";
            rowHeaderName.Content = "Название";
            rowHeaderPrice.Content = "Цена";
            rowHeaderCount.Content = "Количество";
            rowHeaderSum.Content = "Сумма";
            // The sixth header cell carries an empty string and is centred; report rows put
            // nothing under it.
            rowHeaderAction.Content = "";
            rowHeaderAction.HorizontalAlignment = HorizontalAlignment.Center;

            Grid.SetRow(rowHeaderNumber, 0);
            Grid.SetRow(rowHeaderName, 0);
            Grid.SetRow(rowHeaderPrice, 0);
            Grid.SetRow(rowHeaderCount, 0);
            Grid.SetRow(rowHeaderSum, 0);
            Grid.SetRow(rowHeaderAction, 0);

            // These column indices must follow the order in which the ColumnDefinitions were added
            // above. WPF places an element whose index is past the last column into the last
            // column.
            Grid.SetColumn(rowHeaderNumber, 0);
            Grid.SetColumn(rowHeaderName, 1);
            Grid.SetColumn(rowHeaderPrice, 2);
            Grid.SetColumn(rowHeaderCount, 3);
            Grid.SetColumn(rowHeaderSum, 4);
            Grid.SetColumn(rowHeaderAction, 5);

            headerGrid.Children.Add(rowHeaderNumber);
            headerGrid.Children.Add(rowHeaderName);
            headerGrid.Children.Add(rowHeaderPrice);
            headerGrid.Children.Add(rowHeaderCount);
            headerGrid.Children.Add(rowHeaderSum);
            headerGrid.Children.Add(rowHeaderAction);

            // The header is added before any row, so it is the panel's first child. For an empty
            // list it is the only child.
            this.mainPanel.Children.Add(headerGrid);

            // Rows follow the order of the list passed in; no sorting happens in this class.
            foreach (var jewel in data)
            {
                // Each item gets its own Grid rather than a row in one shared Grid. Column widths
                // therefore come only from the star weights and the fixed width, never from the
                // content of other rows.
                Grid jewelGrid = new Grid();
                jewelGrid.Width = 1000;
                jewelGrid.Height = 30;
                jewelGrid.Margin = new Thickness(5);

                ColumnDefinition colClient1 = new ColumnDefinition();
                colClient1.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient2 = new ColumnDefinition();
                colClient2.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient3 = new ColumnDefinition();
                colClient3.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient4 = new ColumnDefinition();
                colClient4.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient5 = new ColumnDefinition();
                colClient5.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient6 = new ColumnDefinition();
                colClient6.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient7 = new ColumnDefinition();
                colClient7.Width = new GridLength(1, GridUnitType.Star);

                RowDefinition rowClient = new RowDefinition();
                rowClient.Height = new GridLength(1, GridUnitType.Star);

                jewelGrid.RowDefinitions.Add(rowClient);
                jewelGrid.ColumnDefinitions.Add(colClient1);
                jewelGrid.ColumnDefinitions.Add(colClient2);
                jewelGrid.ColumnDefinitions.Add(colClient3);
                jewelGrid.ColumnDefinitions.Add(colClient4);
                jewelGrid.ColumnDefinitions.Add(colClient5);
                jewelGrid.ColumnDefinitions.Add(colClient6);
                jewelGrid.ColumnDefinitions.Add(colClient7);

                Label rowNumber = new Label();
                Label rowName = new Label();
                Label rowPrice = new Label();
                Label rowCount = new Label();
                Label rowSum = new Label();


                // Label.Content accepts any object, and numbers are displayed through ToString, so
                // their formatting follows the current culture.
                rowNumber.Content = jewel.Jewel_id;
                rowName.Content = jewel.Name;
                rowPrice.Content = jewel.Price;
                rowCount.Content = jewel.Counts;
                // Price is turned into text and parsed back as float, both using the current
                // culture, so the round trip matches. If parsing fails, price stays 0 and the sum
                // cell shows 0. Example: Price 1250.5 and Counts 4 give 5002.
                float.TryParse(jewel.Price.ToString(), out float price);
                rowSum.Content = price * jewel.Counts;



                Grid.SetRow(rowNumber, 0);
                Grid.SetRow(rowName, 0);
                Grid.SetRow(rowPrice, 0);
                Grid.SetRow(rowCount, 0);
                Grid.SetRow(rowSum, 0);

                // Only columns 0 to 4 receive labels; the last two 1-star columns of each report
                // row stay empty.
                Grid.SetColumn(rowNumber, 0);
                Grid.SetColumn(rowName, 1);
                Grid.SetColumn(rowPrice, 2);
                Grid.SetColumn(rowCount, 3);
                Grid.SetColumn(rowSum, 4);

                jewelGrid.Children.Add(rowNumber);
                jewelGrid.Children.Add(rowName);
                jewelGrid.Children.Add(rowPrice);
                jewelGrid.Children.Add(rowCount);
                jewelGrid.Children.Add(rowSum);

                // Each finished row is appended after the previous one, so a row's child index in
                // the panel equals its item's list position plus one.
                this.mainPanel.Children.Add(jewelGrid);
            }
        }
        /// <summary>
        /// Lists client–jewel pairs: client id, name, address, jewel name and count, using the same
        /// 13-star split as the report view. No buttons are created, so these rows are display-only
        /// and never reach the click handlers.
        /// </summary>
        public void DisplayStatisticsData(List<ClientWithJewel> data)
        {
            ClearData();
            // The header weights are 1,3,3,2,2,2 again. The count sits in the 2-star column 4,
            // about 153.8 pixels wide at 1000/13 pixels per star.
            Grid headerGrid = new Grid();
            headerGrid.Width = 1000;
            headerGrid.Height = 30;
            headerGrid.Margin = new Thickness(5);

            ColumnDefinition col1 = new ColumnDefinition();
            col1.Width = new GridLength(1, GridUnitType.Star);
            ColumnDefinition col2 = new ColumnDefinition();
            col2.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col3 = new ColumnDefinition();
            col3.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col4 = new ColumnDefinition();
            col4.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col5 = new ColumnDefinition();
            col5.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col6 = new ColumnDefinition();
            col6.Width = new GridLength(2, GridUnitType.Star);

            RowDefinition rowHeader = new RowDefinition();
            rowHeader.Height = new GridLength(1, GridUnitType.Star);

            headerGrid.RowDefinitions.Add(rowHeader);
            headerGrid.ColumnDefinitions.Add(col1);
            headerGrid.ColumnDefinitions.Add(col2);
            headerGrid.ColumnDefinitions.Add(col3);
            headerGrid.ColumnDefinitions.Add(col4);
            headerGrid.ColumnDefinitions.Add(col5);
            headerGrid.ColumnDefinitions.Add(col6);

            Label rowHeaderNumber = new Label();
            Label rowHeaderName = new Label();
            Label rowHeaderAddress = new Label();
            Label rowHeaderJewel = new Label();
            Label rowHeaderCount = new Label();
            Label rowHeaderAction = new Label();

            rowHeaderNumber.Content = "№";
            rowHeaderName.Content = "Имя клиента";
            rowHeaderAddress.Content = "Адрес";
            rowHeaderJewel.Content = "Изделие";
            rowHeaderCount.Content = "Количество";
            rowHeaderAction.Content = "";
            rowHeaderAction.HorizontalAlignment = HorizontalAlignment.Center;

            Grid.SetRow(rowHeaderNumber, 0);
            Grid.SetRow(rowHeaderName, 0);
            Grid.SetRow(rowHeaderAddress, 0);
            Grid.SetRow(rowHeaderJewel, 0);
            Grid.SetRow(rowHeaderCount, 0);
            Grid.SetRow(rowHeaderAction, 0);

            Grid.SetColumn(rowHeaderNumber, 0);
            Grid.SetColumn(rowHeaderName, 1);
            Grid.SetColumn(rowHeaderAddress, 2);
            Grid.SetColumn(rowHeaderJewel, 3);
            Grid.SetColumn(rowHeaderCount, 4);
            Grid.SetColumn(rowHeaderAction, 5);

            headerGrid.Children.Add(rowHeaderNumber);
            headerGrid.Children.Add(rowHeaderName);
            headerGrid.Children.Add(rowHeaderAddress);
            headerGrid.Children.Add(rowHeaderJewel);
            headerGrid.Children.Add(rowHeaderCount);
            headerGrid.Children.Add(rowHeaderAction);

            this.mainPanel.Children.Add(headerGrid);

            // One row per list entry. If the list holds the same client several times, each entry
            // gets its own row with the id, name and address repeated.
            foreach (var client in data)
            {
                // The row grid is built fresh for each entry with the 1,3,3,2,2,1,1 split, so its
                // first five columns align with the header's.
                Grid clientGrid = new Grid();
                clientGrid.Width = 1000;
                clientGrid.Height = 30;
                clientGrid.Margin = new Thickness(5);

                ColumnDefinition colClient1 = new ColumnDefinition();
                colClient1.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient2 = new ColumnDefinition();
                colClient2.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient3 = new ColumnDefinition();
                colClient3.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient4 = new ColumnDefinition();
                colClient4.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient5 = new ColumnDefinition();
                colClient5.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient6 = new ColumnDefinition();
                colClient6.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient7 = new ColumnDefinition();
                colClient7.Width = new GridLength(1, GridUnitType.Star);

                RowDefinition rowClient = new RowDefinition();
                rowClient.Height = new GridLength(1, GridUnitType.Star);

                clientGrid.RowDefinitions.Add(rowClient);
                clientGrid.ColumnDefinitions.Add(colClient1);
                clientGrid.ColumnDefinitions.Add(colClient2);
                clientGrid.ColumnDefinitions.Add(colClient3);
                clientGrid.ColumnDefinitions.Add(colClient4);
                clientGrid.ColumnDefinitions.Add(colClient5);
                clientGrid.ColumnDefinitions.Add(colClient6);
                clientGrid.ColumnDefinitions.Add(colClient7);

                Label rowNumber = new Label();
                Label rowName = new Label();
                Label rowAddress = new Label();
                Label rowJewel = new Label();
                Label rowCount = new Label();


                // Values are copied as they are, with no null checks. WPF shows nothing for null
                // Content, so a missing name or address gives an empty cell.
                rowNumber.Content = client.Client_id;
                rowName.Content = client.Full_name;
                rowAddress.Content = client.Adress;
                rowJewel.Content = client.Name;
                rowCount.Content = client.Count;


                Grid.SetRow(rowNumber, 0);
                Grid.SetRow(rowName, 0);
                Grid.SetRow(rowAddress, 0);
                Grid.SetRow(rowJewel, 0);
                Grid.SetRow(rowCount, 0);

                Grid.SetColumn(rowNumber, 0);
                Grid.SetColumn(rowName, 1);
                Grid.SetColumn(rowAddress, 2);
                Grid.SetColumn(rowJewel, 3);
                Grid.SetColumn(rowCount, 4);

                clientGrid.Children.Add(rowNumber);
                clientGrid.Children.Add(rowName);
                clientGrid.Children.Add(rowAddress);
                clientGrid.Children.Add(rowJewel);
                clientGrid.Children.Add(rowCount);

                this.mainPanel.Children.Add(clientGrid);
            }
        }
        /// <summary>
        /// Shows category id, name and count. Columns 3 and 4 hold labels with no content in both
        /// header and rows, so text appears only in the first three columns, with the count in a
        /// 3-star column.
        /// </summary>
        public void DisplayStatisticsData(List<CategoriesWithCount> data)
        {
            ClearData();
            Grid headerGrid = new Grid();
            headerGrid.Width = 1000;
            headerGrid.Height = 30;
            headerGrid.Margin = new Thickness(5);

            ColumnDefinition col1 = new ColumnDefinition();
            col1.Width = new GridLength(1, GridUnitType.Star);
            ColumnDefinition col2 = new ColumnDefinition();
            col2.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col3 = new ColumnDefinition();
            col3.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col4 = new ColumnDefinition();
            col4.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col5 = new ColumnDefinition();
            col5.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col6 = new ColumnDefinition();
            col6.Width = new GridLength(2, GridUnitType.Star);

            RowDefinition rowHeader = new RowDefinition();
            rowHeader.Height = new GridLength(1, GridUnitType.Star);

            headerGrid.RowDefinitions.Add(rowHeader);
            headerGrid.ColumnDefinitions.Add(col1);
            headerGrid.ColumnDefinitions.Add(col2);
            headerGrid.ColumnDefinitions.Add(col3);
            headerGrid.ColumnDefinitions.Add(col4);
            headerGrid.ColumnDefinitions.Add(col5);
            headerGrid.ColumnDefinitions.Add(col6);

            Label rowHeaderNumber = new Label();
            Label rowHeaderName = new Label();
            Label rowHeaderCount = new Label();
            Label rowHeaderPhone = new Label();
            Label rowHeaderStatus = new Label();
            Label rowHeaderAction = new Label();

            rowHeaderNumber.Content = "№";
            rowHeaderName.Content = "Категория";
            rowHeaderCount.Content = "Количество";
            rowHeaderPhone.Content = "";
            rowHeaderStatus.Content = "";
            rowHeaderAction.Content = "";
            rowHeaderAction.HorizontalAlignment = HorizontalAlignment.Center;

            Grid.SetRow(rowHeaderNumber, 0);
            Grid.SetRow(rowHeaderName, 0);
            Grid.SetRow(rowHeaderCount, 0);
            Grid.SetRow(rowHeaderPhone, 0);
            Grid.SetRow(rowHeaderStatus, 0);
            Grid.SetRow(rowHeaderAction, 0);

            Grid.SetColumn(rowHeaderNumber, 0);
            Grid.SetColumn(rowHeaderName, 1);
            Grid.SetColumn(rowHeaderCount, 2);
            Grid.SetColumn(rowHeaderPhone, 3);
            Grid.SetColumn(rowHeaderStatus, 4);
            Grid.SetColumn(rowHeaderAction, 5);

            headerGrid.Children.Add(rowHeaderNumber);
            headerGrid.Children.Add(rowHeaderName);
            headerGrid.Children.Add(rowHeaderCount);
            headerGrid.Children.Add(rowHeaderPhone);
            headerGrid.Children.Add(rowHeaderStatus);
            headerGrid.Children.Add(rowHeaderAction);

            this.mainPanel.Children.Add(headerGrid);

            // The count comes straight from each item; nothing is summed across categories here.
            foreach (var category in data)
            {
                Grid categoryGrid = new Grid();
                categoryGrid.Width = 1000;
                categoryGrid.Height = 30;
                categoryGrid.Margin = new Thickness(5);

                ColumnDefinition colClient1 = new ColumnDefinition();
                colClient1.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient2 = new ColumnDefinition();
                colClient2.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient3 = new ColumnDefinition();
                colClient3.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient4 = new ColumnDefinition();
                colClient4.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient5 = new ColumnDefinition();
                colClient5.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient6 = new ColumnDefinition();
                colClient6.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient7 = new ColumnDefinition();
                colClient7.Width = new GridLength(1, GridUnitType.Star);

                RowDefinition rowClient = new RowDefinition();
                rowClient.Height = new GridLength(1, GridUnitType.Star);

                categoryGrid.RowDefinitions.Add(rowClient);
                categoryGrid.ColumnDefinitions.Add(colClient1);
                categoryGrid.ColumnDefinitions.Add(colClient2);
                categoryGrid.ColumnDefinitions.Add(colClient3);
                categoryGrid.ColumnDefinitions.Add(colClient4);
                categoryGrid.ColumnDefinitions.Add(colClient5);
                categoryGrid.ColumnDefinitions.Add(colClient6);
                categoryGrid.ColumnDefinitions.Add(colClient7);

                Label rowNumber = new Label();
                Label rowName = new Label();
                Label rowCount = new Label();
                // These two labels are created and placed but given no Content, so they render as
                // blank cells.
                Label rowPhone = new Label();
                Label rowStatus = new Label();
                

                rowNumber.Content = category.Category_id;
                rowName.Content = category.Name;
                rowCount.Content = category.Count;
                


                Grid.SetRow(rowNumber, 0);
                Grid.SetRow(rowName, 0);
                Grid.SetRow(rowCount, 0);
                Grid.SetRow(rowPhone, 0);
                Grid.SetRow(rowStatus, 0);

                Grid.SetColumn(rowNumber, 0);
                Grid.SetColumn(rowName, 1);
                Grid.SetColumn(rowCount, 2);
                Grid.SetColumn(rowPhone, 3);
                Grid.SetColumn(rowStatus, 4);

                categoryGrid.Children.Add(rowNumber);
                categoryGrid.Children.Add(rowName);
                categoryGrid.Children.Add(rowCount);
                categoryGrid.Children.Add(rowPhone);
                categoryGrid.Children.Add(rowStatus);

                this.mainPanel.Children.Add(categoryGrid);
            }
        }
        /// <summary>
        /// Shows client id, name, address, phone and a Sum value read from each item. Unlike
        /// DisplayReportData, no arithmetic happens here: the sum arrives already computed.
        /// </summary>
        public void DisplayStatisticsData(List<ClientsWithSums> data)
        {
            ClearData();
            // Phone and sum take the 2-star columns 3 and 4, about 153.8 pixels each; name and
            // address get about 230.8 pixels each.
            Grid headerGrid = new Grid();
            headerGrid.Width = 1000;
            headerGrid.Height = 30;
            headerGrid.Margin = new Thickness(5);

            ColumnDefinition col1 = new ColumnDefinition();
            col1.Width = new GridLength(1, GridUnitType.Star);
            ColumnDefinition col2 = new ColumnDefinition();
            col2.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col3 = new ColumnDefinition();
            col3.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col4 = new ColumnDefinition();
            col4.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col5 = new ColumnDefinition();
            col5.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col6 = new ColumnDefinition();
            col6.Width = new GridLength(2, GridUnitType.Star);

            RowDefinition rowHeader = new RowDefinition();
            rowHeader.Height = new GridLength(1, GridUnitType.Star);

            headerGrid.RowDefinitions.Add(rowHeader);
            headerGrid.ColumnDefinitions.Add(col1);
            headerGrid.ColumnDefinitions.Add(col2);
            headerGrid.ColumnDefinitions.Add(col3);
            headerGrid.ColumnDefinitions.Add(col4);
            headerGrid.ColumnDefinitions.Add(col5);
            headerGrid.ColumnDefinitions.Add(col6);

            Label rowHeaderNumber = new Label();
            Label rowHeaderName = new Label();
            Label rowHeaderAddress = new Label();
            Label rowHeaderPhone = new Label();
            Label rowHeaderSum = new Label();
            Label rowHeaderAction = new Label();

            rowHeaderNumber.Content = "№";
            rowHeaderName.Content = "Имя клиента";
            rowHeaderAddress.Content = "Адрес";
            rowHeaderPhone.Content = "Номер телефона";
            rowHeaderSum.Content = "Сумма";
            rowHeaderAction.Content = "";
            rowHeaderAction.HorizontalAlignment = HorizontalAlignment.Center;

            Grid.SetRow(rowHeaderNumber, 0);
            Grid.SetRow(rowHeaderName, 0);
            Grid.SetRow(rowHeaderAddress, 0);
            Grid.SetRow(rowHeaderPhone, 0);
            Grid.SetRow(rowHeaderSum, 0);
            Grid.SetRow(rowHeaderAction, 0);

            Grid.SetColumn(rowHeaderNumber, 0);
            Grid.SetColumn(rowHeaderName, 1);
            Grid.SetColumn(rowHeaderAddress, 2);
            Grid.SetColumn(rowHeaderPhone, 3);
            Grid.SetColumn(rowHeaderSum, 4);
            Grid.SetColumn(rowHeaderAction, 5);

            headerGrid.Children.Add(rowHeaderNumber);
            headerGrid.Children.Add(rowHeaderName);
            headerGrid.Children.Add(rowHeaderAddress);
            headerGrid.Children.Add(rowHeaderPhone);
            headerGrid.Children.Add(rowHeaderSum);
            headerGrid.Children.Add(rowHeaderAction);

            this.mainPanel.Children.Add(headerGrid);

            foreach (var client in data)
            {
                // This view has no search highlighting, so rows keep the default empty background.
                Grid clientGrid = new Grid();
                clientGrid.Width = 1000;
                clientGrid.Height = 30;
                clientGrid.Margin = new Thickness(5);

                ColumnDefinition colClient1 = new ColumnDefinition();
                colClient1.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient2 = new ColumnDefinition();
                colClient2.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient3 = new ColumnDefinition();
                colClient3.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient4 = new ColumnDefinition();
                colClient4.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient5 = new ColumnDefinition();
                colClient5.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient6 = new ColumnDefinition();
                colClient6.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient7 = new ColumnDefinition();
                colClient7.Width = new GridLength(1, GridUnitType.Star);

                RowDefinition rowClient = new RowDefinition();
                rowClient.Height = new GridLength(1, GridUnitType.Star);

                clientGrid.RowDefinitions.Add(rowClient);
                clientGrid.ColumnDefinitions.Add(colClient1);
                clientGrid.ColumnDefinitions.Add(colClient2);
                clientGrid.ColumnDefinitions.Add(colClient3);
                clientGrid.ColumnDefinitions.Add(colClient4);
                clientGrid.ColumnDefinitions.Add(colClient5);
                clientGrid.ColumnDefinitions.Add(colClient6);
                clientGrid.ColumnDefinitions.Add(colClient7);

                Label rowNumber = new Label();
                Label rowName = new Label();
                Label rowAddress = new Label();
                Label rowPhone = new Label();
                Label rowSum = new Label();


                rowNumber.Content = client.Client_id;
                rowName.Content = client.Full_name;
                rowAddress.Content = client.Adress;
                rowPhone.Content = client.Phone_number;
                // Sum is shown as given, so its text depends on the member's type and the current
                // culture.
                rowSum.Content = client.Sum;


                Grid.SetRow(rowNumber, 0);
                Grid.SetRow(rowName, 0);
                Grid.SetRow(rowAddress, 0);
                Grid.SetRow(rowPhone, 0);
                Grid.SetRow(rowSum, 0);

                Grid.SetColumn(rowNumber, 0);
                Grid.SetColumn(rowName, 1);
                Grid.SetColumn(rowAddress, 2);
                Grid.SetColumn(rowPhone, 3);
                Grid.SetColumn(rowSum, 4);

                clientGrid.Children.Add(rowNumber);
                clientGrid.Children.Add(rowName);
                clientGrid.Children.Add(rowAddress);
                clientGrid.Children.Add(rowPhone);
                clientGrid.Children.Add(rowSum);

                this.mainPanel.Children.Add(clientGrid);
            }
        }
        /// <summary>
        /// Read-only jewel listing for statistics: id, name, weight, size and price on the 13-star
        /// layout. Unlike the jewel overloads of DisplayData, it leaves workMode and the sort box
        /// alone, adds no buttons, and shows the price without a currency suffix.
        /// </summary>
        public void DisplayStatisticsData(List<Jewel> data)
        {
            ClearData();
            // Weight gets 3 stars, and size and price 2 each, in both header and rows, so all five
            // data columns line up.
            Grid headerGrid = new Grid();
            headerGrid.Width = 1000;
            headerGrid.Height = 30;
            headerGrid.Margin = new Thickness(5);

            ColumnDefinition col1 = new ColumnDefinition();
            col1.Width = new GridLength(1, GridUnitType.Star);
            ColumnDefinition col2 = new ColumnDefinition();
            col2.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col3 = new ColumnDefinition();
            col3.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col4 = new ColumnDefinition();
            col4.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col5 = new ColumnDefinition();
            col5.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col6 = new ColumnDefinition();
            col6.Width = new GridLength(2, GridUnitType.Star);

            RowDefinition rowHeader = new RowDefinition();
            rowHeader.Height = new GridLength(1, GridUnitType.Star);

            headerGrid.RowDefinitions.Add(rowHeader);
            headerGrid.ColumnDefinitions.Add(col1);
            headerGrid.ColumnDefinitions.Add(col2);
            headerGrid.ColumnDefinitions.Add(col3);
            headerGrid.ColumnDefinitions.Add(col4);
            headerGrid.ColumnDefinitions.Add(col5);
            headerGrid.ColumnDefinitions.Add(col6);

            Label rowHeaderNumber = new Label();
            Label rowHeaderName = new Label();
            Label rowHeaderWeight = new Label();
            Label rowHeaderSize = new Label();
            Label rowHeaderPrice = new Label();
            Label rowHeaderAction = new Label();

            rowHeaderNumber.Content = "№";
            rowHeaderName.Content = "Название";
            rowHeaderWeight.Content = "Вес";
            rowHeaderSize.Content = "Размер";
            rowHeaderPrice.Content = "Цена";
            rowHeaderAction.Content = "";
            rowHeaderAction.HorizontalAlignment = HorizontalAlignment.Center;

            Grid.SetRow(rowHeaderNumber, 0);
            Grid.SetRow(rowHeaderName, 0);
            Grid.SetRow(rowHeaderWeight, 0);
            Grid.SetRow(rowHeaderSize, 0);
            Grid.SetRow(rowHeaderPrice, 0);
            Grid.SetRow(rowHeaderAction, 0);

            Grid.SetColumn(rowHeaderNumber, 0);
            Grid.SetColumn(rowHeaderName, 1);
            Grid.SetColumn(rowHeaderWeight, 2);
            Grid.SetColumn(rowHeaderSize, 3);
            Grid.SetColumn(rowHeaderPrice, 4);
            Grid.SetColumn(rowHeaderAction, 5);

            headerGrid.Children.Add(rowHeaderNumber);
            headerGrid.Children.Add(rowHeaderName);
            headerGrid.Children.Add(rowHeaderWeight);
            headerGrid.Children.Add(rowHeaderSize);
            headerGrid.Children.Add(rowHeaderPrice);
            headerGrid.Children.Add(rowHeaderAction);

            this.mainPanel.Children.Add(headerGrid);

            foreach (var jewel in data)
            {
                Grid jewelGrid = new Grid();
                jewelGrid.Width = 1000;
                jewelGrid.Height = 30;
                jewelGrid.Margin = new Thickness(5);

                ColumnDefinition colClient1 = new ColumnDefinition();
                colClient1.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient2 = new ColumnDefinition();
                colClient2.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient3 = new ColumnDefinition();
                colClient3.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient4 = new ColumnDefinition();
                colClient4.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient5 = new ColumnDefinition();
                colClient5.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient6 = new ColumnDefinition();
                colClient6.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient7 = new ColumnDefinition();
                colClient7.Width = new GridLength(1, GridUnitType.Star);

                RowDefinition rowClient = new RowDefinition();
                rowClient.Height = new GridLength(1, GridUnitType.Star);

                jewelGrid.RowDefinitions.Add(rowClient);
                jewelGrid.ColumnDefinitions.Add(colClient1);
                jewelGrid.ColumnDefinitions.Add(colClient2);
                jewelGrid.ColumnDefinitions.Add(colClient3);
                jewelGrid.ColumnDefinitions.Add(colClient4);
                jewelGrid.ColumnDefinitions.Add(colClient5);
                jewelGrid.ColumnDefinitions.Add(colClient6);
                jewelGrid.ColumnDefinitions.Add(colClient7);

                Label rowNumber = new Label();
                Label rowName = new Label();
                Label rowWeight = new Label();
                Label rowSize = new Label();
                Label rowPrice = new Label();


                rowNumber.Content = jewel.Jewel_id;
                rowName.Content = jewel.Name;
                rowWeight.Content = jewel.Weight;
                rowSize.Content = jewel.Size;
                // Price is set as the raw value, whereas the editable jewel list appends " UAH".
                rowPrice.Content = jewel.Price;


                Grid.SetRow(rowNumber, 0);
                Grid.SetRow(rowName, 0);
                Grid.SetRow(rowWeight, 0);
                Grid.SetRow(rowSize, 0);
                Grid.SetRow(rowPrice, 0);

                Grid.SetColumn(rowNumber, 0);
                Grid.SetColumn(rowName, 1);
                Grid.SetColumn(rowWeight, 2);
                Grid.SetColumn(rowSize, 3);
                Grid.SetColumn(rowPrice, 4);

                jewelGrid.Children.Add(rowNumber);
                jewelGrid.Children.Add(rowName);
                jewelGrid.Children.Add(rowWeight);
                jewelGrid.Children.Add(rowSize);
                jewelGrid.Children.Add(rowPrice);

                this.mainPanel.Children.Add(jewelGrid);
            }
        }
        /// <summary>
        /// Editable client list. Each row has Change and Delete buttons named "c1" and "c2"
        /// followed by the client id, which ChangeItemBtn_Click and DeleteItemBtn_Click read back.
        /// Example: client 15 gets buttons named "c115" and "c215", and both handlers take the text
        /// after the first two characters, "15", as the id.
        /// </summary>
        public void DisplayData(List<Client> data)
        {
            ClearData();
            Grid headerGrid = new Grid();
            headerGrid.Width = 1000;
            headerGrid.Height = 30;
            headerGrid.Margin = new Thickness(5);

            ColumnDefinition col1 = new ColumnDefinition();
            col1.Width = new GridLength(1, GridUnitType.Star);
            ColumnDefinition col2 = new ColumnDefinition();
            col2.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col3 = new ColumnDefinition();
            col3.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col4 = new ColumnDefinition();
            col4.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col5 = new ColumnDefinition();
            col5.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col6 = new ColumnDefinition();
            col6.Width = new GridLength(2, GridUnitType.Star);

            RowDefinition rowHeader = new RowDefinition();
            rowHeader.Height = new GridLength(1, GridUnitType.Star);

            headerGrid.RowDefinitions.Add(rowHeader);
            headerGrid.ColumnDefinitions.Add(col1);
            headerGrid.ColumnDefinitions.Add(col2);
            headerGrid.ColumnDefinitions.Add(col3);
            headerGrid.ColumnDefinitions.Add(col4);
            headerGrid.ColumnDefinitions.Add(col5);
            headerGrid.ColumnDefinitions.Add(col6);

            Label rowHeaderNumber = new Label();
            Label rowHeaderName = new Label();
            Label rowHeaderAddress = new Label();
            Label rowHeaderPhone = new Label();
            Label rowHeaderStatus = new Label();
            Label rowHeaderAction = new Label();

            rowHeaderNumber.Content = "№";
            rowHeaderName.Content = "Имя клиента";
            rowHeaderAddress.Content = "Адрес";
            rowHeaderPhone.Content = "Номер телефона";
            rowHeaderStatus.Content = "Статус";
            // The header puts the action label in one 2-star cell while rows split that width into
            // two 1-star columns, so "Действие" sits centred over both buttons.
            rowHeaderAction.Content = "Действие";
            rowHeaderAction.HorizontalAlignment = HorizontalAlignment.Center;

            Grid.SetRow(rowHeaderNumber, 0);
            Grid.SetRow(rowHeaderName, 0);
            Grid.SetRow(rowHeaderAddress, 0);
            Grid.SetRow(rowHeaderPhone, 0);
            Grid.SetRow(rowHeaderStatus, 0);
            Grid.SetRow(rowHeaderAction, 0);

            Grid.SetColumn(rowHeaderNumber, 0);
            Grid.SetColumn(rowHeaderName, 1);
            Grid.SetColumn(rowHeaderAddress, 2);
            Grid.SetColumn(rowHeaderPhone, 3);
            Grid.SetColumn(rowHeaderStatus, 4);
            Grid.SetColumn(rowHeaderAction, 5);

            headerGrid.Children.Add(rowHeaderNumber);
            headerGrid.Children.Add(rowHeaderName);
            headerGrid.Children.Add(rowHeaderAddress);
            headerGrid.Children.Add(rowHeaderPhone);
            headerGrid.Children.Add(rowHeaderStatus);
            headerGrid.Children.Add(rowHeaderAction);

            this.mainPanel.Children.Add(headerGrid);

            foreach (var client in data)
            {
                Grid clientGrid = new Grid();
                clientGrid.Width = 1000;
                clientGrid.Height = 30;
                clientGrid.Margin = new Thickness(5);

                ColumnDefinition colClient1 = new ColumnDefinition();
                colClient1.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient2 = new ColumnDefinition();
                colClient2.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient3 = new ColumnDefinition();
                colClient3.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient4 = new ColumnDefinition();
                colClient4.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient5 = new ColumnDefinition();
                colClient5.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient6 = new ColumnDefinition();
                colClient6.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient7 = new ColumnDefinition();
                colClient7.Width = new GridLength(1, GridUnitType.Star);

                RowDefinition rowClient = new RowDefinition();
                rowClient.Height = new GridLength(1, GridUnitType.Star);

                clientGrid.RowDefinitions.Add(rowClient);
                clientGrid.ColumnDefinitions.Add(colClient1);
                clientGrid.ColumnDefinitions.Add(colClient2);
                clientGrid.ColumnDefinitions.Add(colClient3);
                clientGrid.ColumnDefinitions.Add(colClient4);
                clientGrid.ColumnDefinitions.Add(colClient5);
                clientGrid.ColumnDefinitions.Add(colClient6);
                clientGrid.ColumnDefinitions.Add(colClient7);

                // Status is shown exactly as the model holds it, with no mapping to other display
                // text.
                Label rowNumber = new Label();
                Label rowName = new Label();
                Label rowAddress = new Label();
                Label rowPhone = new Label();
                Label rowStatus = new Label();


                rowNumber.Content = client.Client_id;
                rowName.Content = client.Full_name;
                rowAddress.Content = client.Adress;
                rowPhone.Content = client.Phone_number;
                rowStatus.Content = client.Status;

                // A WPF Name must be a valid identifier, and assigning an invalid one throws. The
                // letter prefix keeps the name from starting with a digit.
                Button changeClientButton = new Button();
                changeClientButton.Content = "Изменить";
                // Within these handlers the second character only tells change names from delete
                // names. Each handler is reached through its own Click subscription and reads just
                // the first letter to pick the entity type.
                changeClientButton.Name = "c1" + client.Client_id.ToString();
                // Handlers are attached each time a list is drawn. The buttons are discarded with
                // their rows on the next ClearData.
                changeClientButton.Click += ChangeItemBtn_Click;

                Button deleteClientButton = new Button();
                deleteClientButton.Content = "Удалить";
                deleteClientButton.Name = "c2" + client.Client_id.ToString();

                deleteClientButton.Click += DeleteItemBtn_Click;

                Grid.SetRow(rowNumber, 0);
                Grid.SetRow(rowName, 0);
                Grid.SetRow(rowAddress, 0);
                Grid.SetRow(rowPhone, 0);
                Grid.SetRow(rowStatus, 0);
                Grid.SetRow(changeClientButton, 0);
                Grid.SetRow(deleteClientButton, 0);

                Grid.SetColumn(rowNumber, 0);
                Grid.SetColumn(rowName, 1);
                Grid.SetColumn(rowAddress, 2);
                Grid.SetColumn(rowPhone, 3);
                Grid.SetColumn(rowStatus, 4);
                Grid.SetColumn(changeClientButton, 5);
                Grid.SetColumn(deleteClientButton, 6);

                clientGrid.Children.Add(rowNumber);
                clientGrid.Children.Add(rowName);
                clientGrid.Children.Add(rowAddress);
                clientGrid.Children.Add(rowPhone);
                clientGrid.Children.Add(rowStatus);
                clientGrid.Children.Add(changeClientButton);
                clientGrid.Children.Add(deleteClientButton);

                this.mainPanel.Children.Add(clientGrid);
            }
        }

        /// <summary>
        /// Same client table, but rows whose Client_id also occurs in searchedData get a yellow
        /// background. Every client in data is still shown, in its own order; searchedData only
        /// marks rows, and its order does not matter.
        /// </summary>
        public void DisplayData(List<Client> data, List<Client> searchedData)
        {
            ClearData();
            Grid headerGrid = new Grid();
            headerGrid.Width = 1000;
            headerGrid.Height = 30;
            headerGrid.Margin = new Thickness(5);

            ColumnDefinition col1 = new ColumnDefinition();
            col1.Width = new GridLength(1, GridUnitType.Star);
            ColumnDefinition col2 = new ColumnDefinition();
            col2.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col3 = new ColumnDefinition();
            col3.Width = new GridLength(3, GridUnitType.Star);
            ColumnDefinition col4 = new ColumnDefinition();
            col4.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col5 = new ColumnDefinition();
            col5.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition col6 = new ColumnDefinition();
            col6.Width = new GridLength(2, GridUnitType.Star);

            RowDefinition rowHeader = new RowDefinition();
            rowHeader.Height = new GridLength(1, GridUnitType.Star);

            headerGrid.RowDefinitions.Add(rowHeader);
            headerGrid.ColumnDefinitions.Add(col1);
            headerGrid.ColumnDefinitions.Add(col2);
            headerGrid.ColumnDefinitions.Add(col3);
            headerGrid.ColumnDefinitions.Add(col4);
            headerGrid.ColumnDefinitions.Add(col5);
            headerGrid.ColumnDefinitions.Add(col6);

            Label rowHeaderNumber = new Label();
            Label rowHeaderName = new Label();
            Label rowHeaderAddress = new Label();
            Label rowHeaderPhone = new Label();
            Label rowHeaderStatus = new Label();
            Label rowHeaderAction = new Label();

            rowHeaderNumber.Content = "№";
            rowHeaderName.Content = "Имя клиента";
            rowHeaderAddress.Content = "Адрес";
            rowHeaderPhone.Content = "Номер телефона";
            rowHeaderStatus.Content = "Статус";
            rowHeaderAction.Content = "Действие";
            rowHeaderAction.HorizontalAlignment = HorizontalAlignment.Center;

            Grid.SetRow(rowHeaderNumber, 0);
            Grid.SetRow(rowHeaderName, 0);
            Grid.SetRow(rowHeaderAddress, 0);
            Grid.SetRow(rowHeaderPhone, 0);
            Grid.SetRow(rowHeaderStatus, 0);
            Grid.SetRow(rowHeaderAction, 0);

            Grid.SetColumn(rowHeaderNumber, 0);
            Grid.SetColumn(rowHeaderName, 1);
            Grid.SetColumn(rowHeaderAddress, 2);
            Grid.SetColumn(rowHeaderPhone, 3);
            Grid.SetColumn(rowHeaderStatus, 4);
            Grid.SetColumn(rowHeaderAction, 5);

            headerGrid.Children.Add(rowHeaderNumber);
            headerGrid.Children.Add(rowHeaderName);
            headerGrid.Children.Add(rowHeaderAddress);
            headerGrid.Children.Add(rowHeaderPhone);
            headerGrid.Children.Add(rowHeaderStatus);
            headerGrid.Children.Add(rowHeaderAction);

            this.mainPanel.Children.Add(headerGrid);

            foreach (var client in data)
            {
                // The flag is reset for every client so that one match does not colour later rows.
                bool isInSearchedList = false;

                // Only ids are compared, so a searched entry with a matching id highlights the row
                // even if its other fields differ. The scan continues after a match, so the cost
                // is data count times searched count: 200 clients against 5 results means 1000
                // comparisons. An empty searchedData leaves every row uncoloured.
                foreach (var searchedClient in searchedData)
                {
                    if (client.Client_id == searchedClient.Client_id)
                    {
                        isInSearchedList = true;
                    }
                }

                // Highlighting goes on the row grid, so the whole 1000-pixel strip turns yellow,
                // button area included; the 5-pixel margin around it stays uncoloured.
                Grid clientGrid = new Grid();
                if (isInSearchedList)
                {
                    // Brushes.Yellow is a shared frozen brush, so assigning it to many grids is
                    // allowed.
                    clientGrid.Background = Brushes.Yellow;
                }
                clientGrid.Width = 1000;
                clientGrid.Height = 30;
                clientGrid.Margin = new Thickness(5);

                ColumnDefinition colClient1 = new ColumnDefinition();
                colClient1.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient2 = new ColumnDefinition();
                colClient2.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient3 = new ColumnDefinition();
                colClient3.Width = new GridLength(3, GridUnitType.Star);
                ColumnDefinition colClient4 = new ColumnDefinition();
                colClient4.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient5 = new ColumnDefinition();
                colClient5.Width = new GridLength(2, GridUnitType.Star);
                ColumnDefinition colClient6 = new ColumnDefinition();
                colClient6.Width = new GridLength(1, GridUnitType.Star);
                ColumnDefinition colClient7 = new ColumnDefinition();
                colClient7.Width = new GridLength(1, GridUnitType.Star);

                RowDefinition rowClient = new RowDefinition();
                rowClient.Height = new GridLength(1, GridUnitType.Star);

                clientGrid.RowDefinitions.Add(rowClient);
                clientGrid.ColumnDefinitions.Add(colClient1);
                clientGrid.ColumnDefinitions.Add(colClient2);
                clientGrid.ColumnDefinitions.Add(colClient3);
                clientGrid.ColumnDefinitions.Add(colClient4);
                clientGrid.ColumnDefinitions.Add(colClient5);
                clientGrid.ColumnDefinitions.Add(colClient6);
                clientGrid.ColumnDefinitions.Add(colClient7);

                Label rowNumber = new Label();
                Label rowName = new Label();
                Label rowAddress = new Label();
                Label rowPhone = new Label();
                Label rowStatus = new Label();


                rowNumber.Content = client.Client_id;
                rowName.Content = client.Full_name;
                rowAddress.Content = client.Adress;
                rowPhone.Content = client.Phone_number;
                rowStatus.Content = client.Status;

                Button changeClientButton = new Button();
                changeClientButton.Content = "Изменить";
                changeClientButton.Name = "c1" + client.Client_id.ToString();
                changeClientButton.Click += ChangeItemBtn_Click;

                Button deleteClientButton = new Button();
                deleteClientButton.Content = "Удалить";
                deleteClientButton.Name = "c2" + client.Client_id.ToString();

                deleteClientButton.Click += DeleteItemBtn_Click;

                Grid.SetRow(rowNumber, 0);
                Grid.SetRow(rowName, 0);
                Grid.SetRow(rowAddress, 0);
                Grid.SetRow(rowPhone, 0);
                Grid.SetRow(rowStatus, 0);
                Grid.SetRow(changeClientButton, 0);
                Grid.SetRow(deleteClientButton, 0);

                Grid.SetColumn(rowNumber, 0);
                Grid.SetColumn(rowName, 1);
                Grid.SetColumn(rowAddress, 2);
                Grid.SetColumn(rowPhone, 3);
                Grid.SetColumn(rowStatus, 4);
                Grid.SetColumn(changeClientButton, 5);
                Grid.SetColumn(deleteClientButton, 6);

                clientGrid.Children.Add(rowNumber);
                clientGrid.Children.Add(rowName);
                clientGrid.Children.Add(rowAddress);
                clientGrid.Children.Add(rowPhone);
                clientGrid.Children.Add(rowStatus);
                clientGrid.Children.Add(changeClientButton);
                clientGrid.Children.Add(deleteClientButton);

                this.mainPanel.Children.Add(clientGrid);
            }
        }

        /// <summary>
        /// Document list with three buttons per row: Show named "b" plus the id, Change "d1" plus
        /// the id, and Delete "d2" plus the id. Header columns total 0.95 stars and row columns
        /// 0.99, so one star is about 1052.6 pixels above and 1010.1 below. The id column is
        /// therefore about 52.6 pixels in the header and 50.5 in rows. The header's 0.2 action
        /// cell, about 210.5 pixels, lies over the three 0.08 button columns of about 80.8 pixels
        /// each.
        /// </summary>
        public void DisplayData(List<Document> data)
        {
            ClearData();
            Grid headerGrid = new Grid();
            headerGrid.Width = 1000;
            headerGrid.Height = 30;
            headerGrid.Margin = new Thickness(5);

            ColumnDefinition col1 = new ColumnDefinition();
            col1.Width = new GridLength(0.05, GridUnitType.Star);
            ColumnDefinition col2 = new ColumnDefinition();
            col2.Width = new GridLength(0.2, GridUnitType.Star);
            ColumnDefinition col3 = new ColumnDefinition();
            col3.Width = new GridLength(0.2, GridUnitType.Star);
            ColumnDefinition col4 = new ColumnDefinition();
            col4.Width = new GridLength(0.3, GridUnitType.Star);
            ColumnDefinition col5 = new ColumnDefinition();
            col5.Width = new GridLength(0.2, GridUnitType.Star);

            RowDefinition rowHeader = new RowDefinition();
            rowHeader.Height = new GridLength(1, GridUnitType.Star);

            headerGrid.RowDefinitions.Add(rowHeader);
            headerGrid.ColumnDefinitions.Add(col1);
            headerGrid.ColumnDefinitions.Add(col2);
            headerGrid.ColumnDefinitions.Add(col3);
            headerGrid.ColumnDefinitions.Add(col4);
            headerGrid.ColumnDefinitions.Add(col5);

            Label rowHeaderNumber = new Label();
            Label rowHeaderType = new Label();
            Label rowHeaderDate = new Label();
            Label rowHeaderClient = new Label();
            Label rowHeaderAction = new Label();

            rowHeaderNumber.Content = "№";
            rowHeaderType.Content = "Тип документа";
            rowHeaderDate.Content = "Дата";
            rowHeaderClient.Content = "Имя клиента";
            rowHeaderAction.Content = "Действие";
            rowHeaderAction.HorizontalAlignment = HorizontalAlignment.Center;

            Grid.SetRow(rowHeaderNumber, 0);
            Grid.SetRow(rowHeaderType, 0);
            Grid.SetRow(rowHeaderDate, 0);
            Grid.SetRow(rowHeaderClient, 0);
            Grid.SetRow(rowHeaderAction, 0);

            Grid.SetColumn(rowHeaderNumber, 0);
            Grid.SetColumn(rowHeaderType, 1);
            Grid.SetColumn(rowHeaderDate, 2);
            Grid.SetColumn(rowHeaderClient, 3);
            Grid.SetColumn(rowHeaderAction, 4);

            headerGrid.Children.Add(rowHeaderNumber);
            headerGrid.Children.Add(rowHeaderType);
            headerGrid.Children.Add(rowHeaderDate);
            headerGrid.Children.Add(rowHeaderClient);
            headerGrid.Children.Add(rowHeaderAction);

            this.mainPanel.Children.Add(headerGrid);

            // One row per document in list order, with Show, Change and Delete in the last three
            // 0.08-star columns.
            foreach (var document in data)
            {
                Grid documentGrid = new Grid();
                documentGrid.Width = 1000;
                documentGrid.Height = 30;
                documentGrid.Margin = new Thickness(5);

                ColumnDefinition colClient1 = new ColumnDefinition();
                colClient1.Width = new GridLength(0.05, GridUnitType.Star);
                ColumnDefinition colClient2 = new ColumnDefinition();
                colClient2.Width = new GridLength(0.2, GridUnitType.Star);
                ColumnDefinition colClient3 = new ColumnDefinition();
                colClient3.Width = new GridLength(0.2, GridUnitType.Star);
                ColumnDefinition colClient4 = new ColumnDefinition();
                colClient4.Width = new GridLength(0.3, GridUnitType.Star);
                ColumnDefinition colClient5 = new ColumnDefinition();
                colClient5.Width = new GridLength(0.08, GridUnitType.Star);
                ColumnDefinition colClient6 = new ColumnDefinition();
                colClient6.Width = new GridLength(0.08, GridUnitType.Star);
                ColumnDefinition colClient7 = new ColumnDefinition();
                colClient7.Width = new GridLength(0.08, GridUnitType.Star);

                RowDefinition rowClient = new RowDefinition();
                rowClient.Height = new GridLength(1, GridUnitType.Star);

                documentGrid.RowDefinitions.Add(rowClient);
                documentGrid.ColumnDefinitions.Add(colClient1);
                documentGrid.ColumnDefinitions.Add(colClient2);
                documentGrid.ColumnDefinitions.Add(colClient3);
                documentGrid.ColumnDefinitions.Add(colClient4);
                documentGrid.ColumnDefinitions.Add(colClient5);
                documentGrid.ColumnDefinitions.Add(colClient6);
                documentGrid.ColumnDefinitions.Add(colClient7);

                Label rowNumber = new Label();
                Label rowName = new Label();
                Label rowAddress = new Label();
                Label rowPhone = new Label();


                rowNumber.Content = document.Document_id;
                rowName.Content = document.Type;
                // ToShortDateString uses the current culture's short date pattern and drops the
                // time part.
                rowAddress.Content = document.Date.ToShortDateString();
                // With the null-conditional access, a document whose Client is null shows an empty
                // name cell instead of throwing.
                rowPhone.Content = document.Client?.Full_name;

                Button button = new Button();
                button.Content = "Показать";
                // The Show button has a one-letter prefix, so ShowJewelsInDocument reads the id
                // from the second character on. Change and delete use two-letter prefixes and are
                // read from the third.
                button.Name = "b" + document.Document_id.ToString();
                button.Click += ShowJewelsInDocument;

                Button changeDocumentButton = new Button();
                changeDocumentButton.Content = "Изменить";
                changeDocumentButton.Name = "d1" + document.Document_id.ToString();
                changeDocumentButton.Click += ChangeItemBtn_Click;

                Button deleteDocumentButton = new Button();
                deleteDocumentButton.Content = "Удалить";
                deleteDocumentButton.Name = "d2" + document.Document_id.ToString();

                deleteDocumentButton.Click += DeleteItemBtn_Click;


                Grid.SetRow(rowNumber, 0);
                Grid.SetRow(rowName, 0);
                Grid.SetRow(rowAddress, 0);
                Grid.SetRow(rowPhone, 0);
                Grid.SetRow(button, 0);
                Grid.SetRow(changeDocumentButton, 0);
                Grid.SetRow(deleteDocumentButton, 0);

                Grid.SetColumn(rowNumber, 0);
                Grid.SetColumn(rowName, 1);
                Grid.SetColumn(rowAddress, 2);
                Grid.SetColumn(rowPhone, 3);
                Grid.SetColumn(button, 4);
                Grid.SetColumn(changeDocumentButton, 5);
                Grid.SetColumn(deleteDocumentButton, 6);

                documentGrid.Children.Add(rowNumber);
                documentGrid.Children.Add(rowName);
                documentGrid.Children.Add(rowAddress);
                documentGrid.Children.Add(rowPhone);
                documentGrid.Children.Add(button);
                documentGrid.Children.Add(changeDocumentButton);
                documentGrid.Children.Add(deleteDocumentButton);

                this.mainPanel.Children.Add(documentGrid);
            }
        }

        /// <summary>
        /// Document list with highlighting: every document in data is shown, and those whose
        /// Document_id occurs in searchedData get a yellow background. Example: data ids 3, 5, 8
        /// with searched id 5 gives three rows with only the middle one yellow.
        /// </summary>
        public void DisplayData(List<Document> data, List<Document> searchedData)
        {
            ClearData();
            Grid headerGrid = new Grid();
            headerGrid.Width = 1000;
            headerGrid.Height = 30;
            headerGrid.Margin = new Thickness(5);

            ColumnDefinition col1 = new ColumnDefinition();
            col1.Width = new GridLength(0.05, GridUnitType.Star);
            ColumnDefinition col2 = new ColumnDefinition();
            col2.Width = new GridLength(0.2, GridUnitType.Star);
            ColumnDefinition col3 = new ColumnDefinition();
            col3.Width = new GridLength(0.2, GridUnitType.Star);
            ColumnDefinition col4 = new ColumnDefinition();
            col4.Width = new GridLength(0.3, GridUnitType.Star);
            ColumnDefinition col5 = new ColumnDefinition();
            col5.Width = new GridLength(0.2, GridUnitType.Star);

            RowDefinition rowHeader = new RowDefinition();
            rowHeader.Height = new GridLength(1, GridUnitType.Star);

            headerGrid.RowDefinitions.Add(rowHeader);
            headerGrid.ColumnDefinitions.Add(col1);
            headerGrid.ColumnDefinitions.Add(col2);
            headerGrid.ColumnDefinitions.Add(col3);
            headerGrid.ColumnDefinitions.Add(col4);
            headerGrid.ColumnDefinitions.Add(col5);

            Label rowHeaderNumber = new Label();
            Label rowHeaderType = new Label();
            Label rowHeaderDate = new Label();
            Label rowHeaderClient = new Label();
            Label rowHeaderAction = new Label();

            rowHeaderNumber.Content = "№";
            rowHeaderType.Content = "Тип документа";
            rowHeaderDate.Content = "Дата";
            rowHeaderClient.Content = "Имя клиента";
            rowHeaderAction.Content = "Действие";
            rowHeaderAction.HorizontalAlignment = HorizontalAlignment.Center;

            Grid.SetRow(rowHeaderNumber, 0);
            Grid.SetRow(rowHeaderType, 0);
            Grid.SetRow(rowHeaderDate, 0);
            Grid.SetRow(rowHeaderClient, 0);
            Grid.SetRow(rowHeaderAction, 0);

            Grid.SetColumn(rowHeaderNumber, 0);
            Grid.SetColumn(rowHeaderType, 1);
            Grid.SetColumn(rowHeaderDate, 2);
            Grid.SetColumn(rowHeaderClient, 3);
            Grid.SetColumn(rowHeaderAction, 4);

            headerGrid.Children.Add(rowHeaderNumber);
            headerGrid.Children.Add(rowHeaderType);
            headerGrid.Children.Add(rowHeaderDate);
            headerGrid.Children.Add(rowHeaderClient);
            headerGrid.Children.Add(rowHeaderAction);

            this.mainPanel.Children.Add(headerGrid);

            foreach (var document in data)
            {
                // Reset for each document and set to true on any id match. It never goes back to
                // false in the inner loop, so duplicates in searchedData change nothing.
                bool isInSearchedList = false;

                foreach (var searchedDocument in searchedData)
                {
                    if (document.Document_id == searchedDocument.Document_id)
                    {
                        isInSearchedList = true;
                    }
                }

                Grid documentGrid = new Grid();

                // Setting the background before size and columns makes no difference, because
                // layout runs only after the grid is added to the panel.
                if (isInSearchedList)
                {
                    documentGrid.Background = Brushes.Yellow;
                }

                documentGrid.Width = 1000;
                documentGrid.Height = 30;
                documentGrid.Margin = new Thickness(5);

                ColumnDefinition colClient1 = new ColumnDefinition();
                colClient1.Width = new GridLength(0.05, GridUnitType.Star);
                ColumnDefinition colClient2 = new ColumnDefinition();
                colClient2.Width = new GridLength(0.2, GridUnitType.Star);
                ColumnDefinition colClient3 = new ColumnDefinition();
                colClient3.Width = new GridLength(0.2, GridUnitType.Star);
                ColumnDefinition colClient4 = new ColumnDefinition();
                colClient4.Width = new GridLength(0.3, GridUnitType.Star);
                ColumnDefinition colClient5 = new ColumnDefinition();
                colClient5.Width = new GridLength(0.08, GridUnitType.Star);
                ColumnDefinition colClient6 = new ColumnDefinition();
                colClient6.Width = new GridLength(0.08, GridUnitType.Star);
                ColumnDefinition colClient7 = new ColumnDefinition();
                colClient7.Width = new GridLength(0.08, GridUnitType.Star);

                RowDefinition rowClient = new RowDefinition();
                rowClient.Height = new GridLength(1, GridUnitType.Star);

                documentGrid.RowDefinitions.Add(rowClient);
                documentGrid.ColumnDefinitions.Add(colClient1);
                documentGrid.ColumnDefinitions.Add(colClient2);
                documentGrid.ColumnDefinitions.Add(colClient3);
                documentGrid.ColumnDefinitions.Add(colClient4);
                documentGrid.ColumnDefinitions.Add(colClient5);
                documentGrid.ColumnDefinitions.Add(colClient6);
                documentGrid.ColumnDefinitions.Add(colClient7);

                Label rowNumber = new Label();
                Label rowName = new Label();
                Label rowAddress = new Label();
                Label rowPhone = new Label();


                rowNumber.Content = document.Document_id;
                rowName.Content = document.Type;
                rowAddress.Content = document.Date.ToShortDateString();
                rowPhone.Content = document.Client?.Full_name;

                Button button = new Button();
                button.Content = "Показать";
                button.Name = "b" + document.Document_id.ToString();
                button.Click += ShowJewelsInDocument;

                Button changeDocumentButton = new Button();
                changeDocumentButton.Content = "Изменить";
                changeDocumentButton.Name = "d1" + document.Document_id.ToString();
                changeDocumentButton.Click += ChangeItemBtn_Click;

                Button deleteDocumentButton = new Button();
                deleteDocumentButton.Content = "Удалить";
                deleteDocumentButton.Name = "d2" + document.Document_id.ToString();

                deleteDocumentButton.Click += DeleteItemBtn_Click;


                Grid.SetRow(rowNumber, 0);
                Grid.SetRow(rowName, 0);
                Grid.SetRow(rowAddress, 0);
                Grid.SetRow(rowPhone, 0);
                Grid.SetRow(button, 0);
                Grid.SetRow(changeDocumentButton, 0);
                Grid.SetRow(deleteDocumentButton, 0);

                Grid.SetColumn(rowNumber, 0);
                Grid.SetColumn(rowName, 1);
                Grid.SetColumn(rowAddress, 2);
                Grid.SetColumn(rowPhone, 3);
                Grid.SetColumn(button, 4);
                Grid.SetColumn(changeDocumentButton, 5);
                Grid.SetColumn(deleteDocumentButton, 6);

                documentGrid.Children.Add(rowNumber);
                documentGrid.Children.Add(rowName);
                documentGrid.Children.Add(rowAddress);
                documentGrid.Children.Add(rowPhone);
                documentGrid.Children.Add(button);
                documentGrid.Children.Add(changeDocumentButton);
                documentGrid.Children.Add(deleteDocumentButton);

                this.mainPanel.Children.Add(documentGrid);
            }
        }

        /// <summary>
        /// Jewel list whose buttons depend on workMode. In "work", it sets MainWindow.workMode to
        /// JewelsWork, refills the sort box, shows only the Add button and hides Change and Delete.
        /// In "editing", it hides and disables Add, keeps Change and Delete visible, and leaves the
        /// window's mode and sort box alone. Any other string takes neither branch, so all three
        /// buttons show.
        /// </summary>
        public void DisplayData(List<Jewel> data, string workMode = "work")
        {
            // This is an exact, case-sensitive comparison; "Work" would count as neither mode.
            if (workMode == "work")
            {
                this.MainWindow.workMode = WorkMode.JewelsWork;
                FillSortComboBox("Номер", "Название", "Цена");
            }
            ClearData();
            Grid headerGrid = new Grid();
            headerGrid.Width = 1000;
            headerGrid.Height = 30;
            headerGrid.Margin = new Thickness(5);

            // Header columns total 0.95 stars and the eight row columns 1.05, so one star is about
            // 1052.6 pixels in the header and 952.4 in rows. The price column (0.2) is about 210.5
            // pixels above and 190.5 below. The header's action cell starts at about 789.5 pixels,
            // while the rows' three 0.1 button columns start at about 714.3.
            ColumnDefinition col1 = new ColumnDefinition();
            col1.Width = new GridLength(0.05, GridUnitType.Star);
            ColumnDefinition col2 = new ColumnDefinition();
            col2.Width = new GridLength(0.3, GridUnitType.Star);
            ColumnDefinition col3 = new ColumnDefinition();
            col3.Width = new GridLength(0.1, GridUnitType.Star);
            ColumnDefinition col4 = new ColumnDefinition();
            col4.Width = new GridLength(0.1, GridUnitType.Star);
            ColumnDefinition col5 = new ColumnDefinition();
            col5.Width = new GridLength(0.2, GridUnitType.Star);
            ColumnDefinition col6 = new ColumnDefinition();
            col6.Width = new GridLength(0.2, GridUnitType.Star);

            RowDefinition rowHeader = new RowDefinition();
            rowHeader.Height = new GridLength(1, GridUnitType.Star);

            headerGrid.RowDefinitions.Add(rowHeader);
            headerGrid.ColumnDefinitions.Add(col1);
            headerGrid.ColumnDefinitions.Add(col2);
            headerGrid.ColumnDefinitions.Add(col3);
            headerGrid.ColumnDefinitions.Add(col4);
            headerGrid.ColumnDefinitions.Add(col5);
            headerGrid.ColumnDefinitions.Add(col6);

            Label rowHeaderNumber = new Label();
            Label rowHeaderName = new Label();
            Label rowHeaderWeight = new Label();
            Label rowHeaderSize = new Label();
            Label rowHeaderPrice = new Label();
            Label rowHeaderAction = new Label();

            rowHeaderNumber.Content = "№";
            rowHeaderName.Content = "Название";
            rowHeaderWeight.Content = "Вес";
            rowHeaderSize.Content = "Размер";
            rowHeaderPrice.Content = "Цена";
            // Unlike the other tables, this action label keeps the default left alignment.
            rowHeaderAction.Content = "Действие";

            Grid.SetRow(rowHeaderNumber, 0);
            Grid.SetRow(rowHeaderName, 0);
            Grid.SetRow(rowHeaderWeight, 0);
            Grid.SetRow(rowHeaderSize, 0);
            Grid.SetRow(rowHeaderPrice, 0);
            Grid.SetRow(rowHeaderAction, 0);

            Grid.SetColumn(rowHeaderNumber, 0);
            Grid.SetColumn(rowHeaderName, 1);
            Grid.SetColumn(rowHeaderWeight, 2);
            Grid.SetColumn(rowHeaderSize, 3);
            Grid.SetColumn(rowHeaderPrice, 4);
            Grid.SetColumn(rowHeaderAction, 5);

            headerGrid.Children.Add(rowHeaderNumber);
            headerGrid.Children.Add(rowHeaderName);
            headerGrid.Children.Add(rowHeaderWeight);
            headerGrid.Children.Add(rowHeaderSize);
            headerGrid.Children.Add(rowHeaderPrice);
            headerGrid.Children.Add(rowHeaderAction);

            this.mainPanel.Children.Add(headerGrid);

            // Rows are built the same way in every mode; only which buttons are visible or enabled
            // differs.
            foreach (var jewel in data)
            {
                Grid jewelGrid = new Grid();
                jewelGrid.Width = 1000;
                jewelGrid.Height = 30;
                jewelGrid.Margin = new Thickness(5);

                ColumnDefinition colClient1 = new ColumnDefinition();
                colClient1.Width = new GridLength(0.05, GridUnitType.Star);
                ColumnDefinition colClient2 = new ColumnDefinition();
                colClient2.Width = new GridLength(0.3, GridUnitType.Star);
                ColumnDefinition colClient3 = new ColumnDefinition();
                colClient3.Width = new GridLength(0.1, GridUnitType.Star);
                ColumnDefinition colClient4 = new ColumnDefinition();
                colClient4.Width = new GridLength(0.1, GridUnitType.Star);
                ColumnDefinition colClient5 = new ColumnDefinition();
                colClient5.Width = new GridLength(0.2, GridUnitType.Star);
                ColumnDefinition colClient6 = new ColumnDefinition();
                colClient6.Width = new GridLength(0.1, GridUnitType.Star);
                ColumnDefinition colClient7 = new ColumnDefinition();
                colClient7.Width = new GridLength(0.1, GridUnitType.Star);
                ColumnDefinition colClient8 = new ColumnDefinition();
                colClient8.Width = new GridLength(0.1, GridUnitType.Star);
                RowDefinition rowClient = new RowDefinition();
                rowClient.Height = new GridLength(1, GridUnitType.Star);
                jewelGrid.RowDefinitions.Add(rowClient);
                jewelGrid.ColumnDefinitions.Add(colClient1);
                jewelGrid.ColumnDefinitions.Add(colClient2);
                jewelGrid.ColumnDefinitions.Add(colClient3);
                jewelGrid.ColumnDefinitions.Add(colClient4);
                jewelGrid.ColumnDefinitions.Add(colClient5);
                jewelGrid.ColumnDefinitions.Add(colClient6);
                jewelGrid.ColumnDefinitions.Add(colClient7);
                jewelGrid.ColumnDefinitions.Add(colClient8);

                Label rowNumber = new Label();
                Label rowName = new Label();
                Label rowWeight = new Label();
                Label rowSize = new Label();
                Label rowPrice = new Label();

                rowNumber.Content = jewel.Jewel_id;
                rowName.Content = jewel.Name;
                rowWeight.Content = jewel.Weight;
                rowSize.Content = jewel.Size;
                // The price becomes a string with the " UAH" suffix, so a price of 1200 shows as
                // "1200 UAH".
                rowPrice.Content = jewel.Price + " UAH";

                Button addToSelectedJewelsButton = new Button();
                addToSelectedJewelsButton.Content = "Добавить";
                // The Add button uses the single-letter prefix "b", which AddToSelectedJewels
                // reads back from the second character on. The document Show button also uses "b",
                // but each button is wired to its own handler, so the two never meet in one
                // handler.
                addToSelectedJewelsButton.Name = "b" + jewel.Jewel_id.ToString();
                addToSelectedJewelsButton.Click += AddToSelectedJewels;
                // Hidden still reserves the button's cell, so the column widths stay the same;
                // disabling it as well keeps it from reacting.
                if (workMode == "editing")
                {
                    addToSelectedJewelsButton.IsEnabled = false;
                    addToSelectedJewelsButton.Visibility = Visibility.Hidden;
                }


                Button changeJewelButton = new Button();
                changeJewelButton.Content = "Изменить";
                changeJewelButton.Name = "j1" + jewel.Jewel_id.ToString();
                changeJewelButton.Click += ChangeItemBtn_Click;

                Button deleteJewelButton = new Button();
                deleteJewelButton.Content = "Удалить";
                deleteJewelButton.Name = "j2" + jewel.Jewel_id.ToString();
                deleteJewelButton.Click += DeleteItemBtn_Click;

                // In "work" mode, Change and Delete are hidden but not disabled. Hidden elements
                // take no mouse input, so their handlers cannot be reached from these rows.
                if (workMode == "work")
                {
                    changeJewelButton.Visibility = Visibility.Hidden;
                    deleteJewelButton.Visibility = Visibility.Hidden;
                }

                Grid.SetRow(rowNumber, 0);
                Grid.SetRow(rowName, 0);
                Grid.SetRow(rowWeight, 0);
                Grid.SetRow(rowSize, 0);
                Grid.SetRow(rowPrice, 0);
                Grid.SetRow(addToSelectedJewelsButton, 0);
                Grid.SetRow(changeJewelButton, 0);
                Grid.SetRow(deleteJewelButton, 0);

                Grid.SetColumn(rowNumber, 0);
                Grid.SetColumn(rowName, 1);
                Grid.SetColumn(rowWeight, 2);
                Grid.SetColumn(rowSize, 3);
                Grid.SetColumn(rowPrice, 4);
                // Columns are assigned as delete 5, change 6 and add 7, independently of the order
                // in which the buttons are added as children. Child order would matter only if two
                // elements shared a cell.
                Grid.SetColumn(deleteJewelButton, 5);
                Grid.SetColumn(changeJewelButton, 6);
                Grid.SetColumn(addToSelectedJewelsButton, 7);

                jewelGrid.Children.Add(rowNumber);
                jewelGrid.Children.Add(rowName);
                jewelGrid.Children.Add(rowWeight);
                jewelGrid.Children.Add(rowSize);
                jewelGrid.Children.Add(rowPrice);
                jewelGrid.Children.Add(addToSelectedJewelsButton);
                jewelGrid.Children.Add(changeJewelButton);
                jewelGrid.Children.Add(deleteJewelButton);

                this.mainPanel.Children.Add(jewelGrid);
            }
        }

        /// <summary>
        /// Combines the workMode handling of the previous overload with search highlighting. All
        /// jewels in data are drawn, and those whose Jewel_id appears in searchedData turn yellow.
        /// The mode and sort box changes happen even when searchedData is empty.
        /// </summary>
        public void DisplayData(List<Jewel> data, List<Jewel> searchedData, string workMode = "work")
        {
            if (workMode == "work")
            {
                this.MainWindow.workMode = WorkMode.JewelsWork;
                FillSortComboBox("Номер", "Название", "Цена");
            }
            ClearData();
            Grid headerGrid = new Grid();
            headerGrid.Width = 1000;
            headerGrid.Height = 30;
            headerGrid.Margin = new Thickness(5);

            ColumnDefinition col1 = new ColumnDefinition();
            col1.Width = new GridLength(0.05, GridUnitType.Star);
            ColumnDefinition col2 = new ColumnDefinition();
            col2.Width = new GridLength(0.3, GridUnitType.Star);
            ColumnDefinition col3 = new ColumnDefinition();
            col3.Width = new GridLength(0.1, GridUnitType.Star);
            ColumnDefinition col4 = new ColumnDefinition();
            col4.Width = new GridLength(0.1, GridUnitType.Star);
            ColumnDefinition col5 = new ColumnDefinition();
            col5.Width = new GridLength(0.2, GridUnitType.Star);
            ColumnDefinition col6 = new ColumnDefinition();
            col6.Width = new GridLength(0.2, GridUnitType.Star);

            RowDefinition rowHeader = new RowDefinition();
            rowHeader.Height = new GridLength(1, GridUnitType.Star);

            headerGrid.RowDefinitions.Add(rowHeader);
            headerGrid.ColumnDefinitions.Add(col1);
            headerGrid.ColumnDefinitions.Add(col2);
            headerGrid.ColumnDefinitions.Add(col3);
            headerGrid.ColumnDefinitions.Add(col4);
            headerGrid.ColumnDefinitions.Add(col5);
            headerGrid.ColumnDefinitions.Add(col6);

            Label rowHeaderNumber = new Label();
            Label rowHeaderName = new Label();
            Label rowHeaderWeight = new Label();
            Label rowHeaderSize = new Label();
            Label rowHeaderPrice = new Label();
            Label rowHeaderAction = new Label();

            rowHeaderNumber.Content = "№";
            rowHeaderName.Content = "Название";
            rowHeaderWeight.Content = "Вес";
            rowHeaderSize.Content = "Размер";
            rowHeaderPrice.Content = "Цена";
            rowHeaderAction.Content = "Действие";

            Grid.SetRow(rowHeaderNumber, 0);
            Grid.SetRow(rowHeaderName, 0);
            Grid.SetRow(rowHeaderWeight, 0);
            Grid.SetRow(rowHeaderSize, 0);
            Grid.SetRow(rowHeaderPrice, 0);
            Grid.SetRow(rowHeaderAction, 0);

            Grid.SetColumn(rowHeaderNumber, 0);
            Grid.SetColumn(rowHeaderName, 1);
            Grid.SetColumn(rowHeaderWeight, 2);
            Grid.SetColumn(rowHeaderSize, 3);
            Grid.SetColumn(rowHeaderPrice, 4);
            Grid.SetColumn(rowHeaderAction, 5);

            headerGrid.Children.Add(rowHeaderNumber);
            headerGrid.Children.Add(rowHeaderName);
            headerGrid.Children.Add(rowHeaderWeight);
            headerGrid.Children.Add(rowHeaderSize);
            headerGrid.Children.Add(rowHeaderPrice);
            headerGrid.Children.Add(rowHeaderAction);

            this.mainPanel.Children.Add(headerGrid);

            foreach (var jewel in data)
            {
                bool isInSearchedList = false;

                // Matching relies only on Jewel_id equality, so results from a different Data
                // query still line up as long as the ids agree.
                foreach (var searchedJewel in searchedData)
                {
                    if (jewel.Jewel_id == searchedJewel.Jewel_id)
                    {
                        isInSearchedList = true;
                    }
                }

                Grid jewelGrid = new Grid();

                if (isInSearchedList)
                {
                    jewelGrid.Background = Brushes.Yellow;
                }

                jewelGrid.Width = 1000;
                jewelGrid.Height = 30;
                jewelGrid.Margin = new Thickness(5);

                ColumnDefinition colClient1 = new ColumnDefinition();
                colClient1.Width = new GridLength(0.05, GridUnitType.Star);
                ColumnDefinition colClient2 = new ColumnDefinition();
                colClient2.Width = new GridLength(0.3, GridUnitType.Star);
                ColumnDefinition colClient3 = new ColumnDefinition();
                colClient3.Width = new GridLength(0.1, GridUnitType.Star);
                ColumnDefinition colClient4 = new ColumnDefinition();
                colClient4.Width = new GridLength(0.1, GridUnitType.Star);
                ColumnDefinition colClient5 = new ColumnDefinition();
                colClient5.Width = new GridLength(0.2, GridUnitType.Star);
                ColumnDefinition colClient6 = new ColumnDefinition();
                colClient6.Width = new GridLength(0.1, GridUnitType.Star);
                ColumnDefinition colClient7 = new ColumnDefinition();
                colClient7.Width = new GridLength(0.1, GridUnitType.Star);
                ColumnDefinition colClient8 = new ColumnDefinition();
                colClient8.Width = new GridLength(0.1, GridUnitType.Star);
                RowDefinition rowClient = new RowDefinition();
                rowClient.Height = new GridLength(1, GridUnitType.Star);
                jewelGrid.RowDefinitions.Add(rowClient);
                jewelGrid.ColumnDefinitions.Add(colClient1);
                jewelGrid.ColumnDefinitions.Add(colClient2);
                jewelGrid.ColumnDefinitions.Add(colClient3);
                jewelGrid.ColumnDefinitions.Add(colClient4);
                jewelGrid.ColumnDefinitions.Add(colClient5);
                jewelGrid.ColumnDefinitions.Add(colClient6);
                jewelGrid.ColumnDefinitions.Add(colClient7);
                jewelGrid.ColumnDefinitions.Add(colClient8);

                Label rowNumber = new Label();
                Label rowName = new Label();
                Label rowWeight = new Label();
                Label rowSize = new Label();
                Label rowPrice = new Label();

                // Ids, names and button prefixes are the same as in the non-search overload, so
                // the click handlers behave identically for highlighted and plain rows.
                rowNumber.Content = jewel.Jewel_id;
                rowName.Content = jewel.Name;
                rowWeight.Content = jewel.Weight;
                rowSize.Content = jewel.Size;
                rowPrice.Content = jewel.Price + " UAH";

                Button addToSelectedJewelsButton = new Button();
                addToSelectedJewelsButton.Content = "Добавить";
                addToSelectedJewelsButton.Name = "b" + jewel.Jewel_id.ToString();
                addToSelectedJewelsButton.Click += AddToSelectedJewels;
                if (workMode == "editing")
                {
                    addToSelectedJewelsButton.IsEnabled = false;
                    addToSelectedJewelsButton.Visibility = Visibility.Hidden;
                }


                Button changeJewelButton = new Button();
                changeJewelButton.Content = "Изменить";
                changeJewelButton.Name = "j1" + jewel.Jewel_id.ToString();
                changeJewelButton.Click += ChangeItemBtn_Click;

                Button deleteJewelButton = new Button();
                deleteJewelButton.Content = "Удалить";
                deleteJewelButton.Name = "j2" + jewel.Jewel_id.ToString();
                deleteJewelButton.Click += DeleteItemBtn_Click;

                if (workMode == "work")
                {
                    changeJewelButton.Visibility = Visibility.Hidden;
                    deleteJewelButton.Visibility = Visibility.Hidden;
                }

                Grid.SetRow(rowNumber, 0);
                Grid.SetRow(rowName, 0);
                Grid.SetRow(rowWeight, 0);
                Grid.SetRow(rowSize, 0);
                Grid.SetRow(rowPrice, 0);
                Grid.SetRow(addToSelectedJewelsButton, 0);
                Grid.SetRow(changeJewelButton, 0);
                Grid.SetRow(deleteJewelButton, 0);

                Grid.SetColumn(rowNumber, 0);
                Grid.SetColumn(rowName, 1);
                Grid.SetColumn(rowWeight, 2);
                Grid.SetColumn(rowSize, 3);
                Grid.SetColumn(rowPrice, 4);
                Grid.SetColumn(deleteJewelButton, 5);
                Grid.SetColumn(changeJewelButton, 6);
                Grid.SetColumn(addToSelectedJewelsButton, 7);

                jewelGrid.Children.Add(rowNumber);
                jewelGrid.Children.Add(rowName);
                jewelGrid.Children.Add(rowWeight);
                jewelGrid.Children.Add(rowSize);
                jewelGrid.Children.Add(rowPrice);
                jewelGrid.Children.Add(addToSelectedJewelsButton);
                jewelGrid.Children.Add(changeJewelButton);
                jewelGrid.Children.Add(deleteJewelButton);

                this.mainPanel.Children.Add(jewelGrid);
            }
        }

        /// <summary>
        /// Asks for confirmation, then decodes the sender's Name: the first letter picks the entity
        /// ("d" document, "c" client, "j" jewel) and the text after two characters is the id. After
        /// deleting through Data, it reloads that entity's list sorted "asc" by "Номер" and redraws
        /// it. Redrawing drops any search highlighting, and jewels come back in "editing" mode.
        /// </summary>
        public void DeleteItemBtn_Click(object sender, RoutedEventArgs e)
        {
            // Only a No answer returns early; any other result goes on to the delete.
            if (MessageBox.Show("Вы уверены, что хотите удалить эту запись и все данные, связанные с ней?", "Удаление записи", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }

            // The pattern match means a sender that is not a Button makes the handler do nothing
            // after the confirmation.
            if (sender is Button wasClicked)
            {

                // Substring(0, 1) throws on an empty Name. Every button this class wires to the
                // handler has a name of at least three characters.
                string wasPressed = wasClicked.Name.Substring(0, 1);
                if (wasPressed == "d")
                {
                    // TryParse leaves id at 0 when the remainder is not a number, and 0 is then
                    // passed to the delete call. Example: "d27" gives prefix "d" and id 27.
                    int.TryParse(wasClicked.Name.Substring(2), out int id);
                    this.Data.DeleteDocument(id);
                    // The reload type comes from the window's mode: WorkMode.Buy lists "закупка"
                    // documents, and any other mode lists "продажа".
                    DisplayData(this.Data.GetDocuments(MainWindow.workMode == WorkMode.Buy ? "закупка" : "продажа", "asc", "Номер"));
                }
                else if (wasPressed == "c")
                {
                    int.TryParse(wasClicked.Name.Substring(2), out int id);
                    this.Data.DeleteClient(id);
                    // The client list is redrawn through the plain overload, so the window's sort
                    // box and mode stay as they were.
                    DisplayData(this.Data.GetClients("asc", "Номер"));
                }
                else if (wasPressed == "j")
                {
                    int.TryParse(wasClicked.Name.Substring(2), out int id);
                    this.Data.DeleteJewel(id);
                    // Passing "editing" keeps Change and Delete visible and leaves workMode and
                    // the sort box untouched.
                    DisplayData(this.Data.GetJewels("asc", "Номер"), "editing");
                }

            }
        }

        /// <summary>
        /// Opens the edit dialog for the entity named by the button prefix, loaded fresh from Data
        /// by id. It saves the edited object only when the dialog returns true, and redraws the
        /// list whether or not anything was saved.
        /// </summary>
        public void ChangeItemBtn_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button wasClicked)
            {
                string wasPressed = wasClicked.Name.Substring(0, 1);
                if (wasPressed == "d")
                {
                    int.TryParse(wasClicked.Name.Substring(2), out int id);


                    // The document is read from the window before ShowDialog, so after a cancel
                    // the reload still knows its Type. ShowDialog blocks until the dialog closes.
                    DocumentEditWindow changeDocument = new DocumentEditWindow(this.Data.GetDocument(id));
                    Document document = changeDocument.Document;
                    if (changeDocument.ShowDialog() == true)
                    {
                        // After confirmation, the window's Document is read again to pick up the
                        // edited values, and its id, type, date and client id go to SaveDocument.
                        document = changeDocument.Document;
                        this.Data.SaveDocument(document.Document_id, document.Type, document.Date, document.Client_id);
                    }
                    // Reloads only documents of the edited type, falling back to "продажа" when
                    // Type is null.
                    DisplayData(this.Data.GetDocuments(document.Type ?? "продажа", "asc", "Номер"));

                }
                else if (wasPressed == "c")
                {
                    int.TryParse(wasClicked.Name.Substring(2), out int id);
                    ClientEditWindow changeClient = new ClientEditWindow(this.Data.GetClient(id));
                    Client client = new Client();
                    // SaveClient receives each field separately. Nothing is written when the
                    // dialog is cancelled or closed, since ShowDialog then does not return true.
                    if (changeClient.ShowDialog() == true)
                    {
                        client = changeClient.Client;
                        this.Data.SaveClient(client.Client_id, client.Full_name,
                           client.Adress, client.Phone_number, client.Status);
                    }
                    // The client list reloads ascending by "Номер", regardless of the sort chosen
                    // before.
                    DisplayData(this.Data.GetClients("asc", "Номер"));

                }
                else if (wasPressed == "j")
                {
                    int.TryParse(wasClicked.Name.Substring(2), out int id);
                    JewelEditWindow changeJewel = new JewelEditWindow(this.Data.GetJewel(id));
                    Jewel jewel = new Jewel();
                    if (changeJewel.ShowDialog() == true)
                    {
                        jewel = changeJewel.Jewel;
                        // SaveJewel takes id, Articul, name, weight, size, price and category id
                        // by position, so reordering the arguments here would shift values into
                        // the wrong parameters.
                        this.Data.SaveJewel(jewel.Jewel_id, jewel.Articul, jewel.Name, jewel.Weight,
                            jewel.Size, jewel.Price,
                            (int)jewel.Category_id);
                    }
                    // Redrawn in "editing" mode, as the delete handler does, so the edit buttons
                    // stay available.
                    DisplayData(this.Data.GetJewels("asc", "Номер"), "editing");
                }
            }
        }
        /// <summary>
        /// Handles a document's Show button. It takes the id from the name after "b" and has the
        /// secondary displayer load that document's jewels. It then switches the main panel to the
        /// full jewel list in "work" mode and sets the window labels and search box for adding
        /// jewels.
        /// </summary>
        public void ShowJewelsInDocument(object sender, RoutedEventArgs e)
        {
            if (sender is Button wasClicked)
            {
                // The raw text after "b" is kept as documentId for the label, while the parsed id
                // goes to the secondary displayer; for "b12" both read 12.
                string documentId = wasClicked.Name.Substring(1);
                int.TryParse(documentId, out int id);

                // Selected jewels are loaded first; DisplayData then rebuilds only the main panel
                // and leaves the secondary one as filled.
                secondaryGridDisplayer.AddSelectedJewelsFromDocument(id);
                // Calling with "work" also refills the sort box with three fields and selects the
                // first.
                this.DisplayData(Data.GetJewels("asc", "Номер"), "work");
                MainWindow.workMode = WorkMode.JewelsWork;

                this.MainWindow.CurrentWorkSpace.Content = "Ювелирные изделия (добавление)";
                // The label shows the id text exactly as it came from the button, for example
                // "Товары: Документ № 12".
                this.MainWindow.CurrentDocument.Content = $"Товары: Документ № {documentId}";

                // The search box is cleared and refilled with the same three fields each time. No
                // SelectedIndex is set, so it shows no selection until the user picks one.
                this.findComboBox.Items.Clear();
                ListBoxItem search1 = new ListBoxItem();
                search1.Content = "Номер";
                this.findComboBox.Items.Add(search1);

                ListBoxItem search2 = new ListBoxItem();
                search2.Content = "Название";
                this.findComboBox.Items.Add(search2);

                ListBoxItem search3 = new ListBoxItem();
                search3.Content = "Категория";
                this.findComboBox.Items.Add(search3);


            }
        }



        /// <summary>
        /// Does the same switch as ShowJewelsInDocument, but for the last sales document in the
        /// ascending "Номер" list rather than one chosen by a button.
        /// </summary>
        public void ShowJewelsInLastDocument()
        {
            // Last() throws InvalidOperationException when there are no "продажа" documents, so at
            // least one must exist. With documents 1, 4, 9 in ascending order, it picks 9.
            int id = Data.GetDocuments("продажа", "asc", "Номер").Last().Document_id;

            secondaryGridDisplayer.AddSelectedJewelsFromDocument(id);
            this.DisplayData(Data.GetJewels("asc", "Номер"), "work");
            MainWindow.workMode = WorkMode.JewelsWork;

            // Unlike the button path, no CurrentDocument text is set, so that label keeps whatever
            // it showed before.
            this.MainWindow.CurrentWorkSpace.Content = "Ювелирные изделия (добавление)";

            this.findComboBox.Items.Clear();
            ListBoxItem search1 = new ListBoxItem();
            search1.Content = "Номер";
            this.findComboBox.Items.Add(search1);

            ListBoxItem search2 = new ListBoxItem();
            search2.Content = "Название";
            this.findComboBox.Items.Add(search2);

            ListBoxItem search3 = new ListBoxItem();
            search3.Content = "Категория";
            this.findComboBox.Items.Add(search3);


        }
        /// <summary>
        /// Adds one unit of the clicked jewel to the secondary displayer, taking the id from the
        /// name after "b": "b30" gives 30. Each click makes another call with quantity 1, and the
        /// main panel is not redrawn.
        /// </summary>
        public void AddToSelectedJewels(object sender, RoutedEventArgs e)
        {
            if (sender is Button wasClicked)
            {
                int.TryParse(wasClicked.Name.Substring(1), out int id);
                // Quantity is fixed at 1, and an id of 0 from a failed parse is passed on
                // unchanged.
                secondaryGridDisplayer.AddToSelectedJewels(id, 1);
            }
        }
    }
}
