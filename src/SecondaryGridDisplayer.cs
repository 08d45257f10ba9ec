/*
 * Keeps a list of row grids for the jewels of one document and shows them in the StackPanel it was
 * given. AddSelectedJewelsFromDocument sets the active document and rebuilds every row from Data.
 * AddToSelectedJewels and the three button handlers first change the document's jewels through
 * Data, then append or rebuild rows. Each handler finds its jewel by reading the id back out of
 * the clicked button's Name, so the name prefixes set in AddToGridDisplay must match the Substring
 * offsets in the handlers. activeDocumentId is shared by all of these and stays -1 until a
 * document is loaded.
 */
using CourseWork_2course_1smstr.Models;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CourseWork_2course_1smstr
{
    public class SecondaryGridDisplayer
    {
        private StackPanel secondaryPanel;
        private Data Data { get; set; }
        /// <summary>
        /// Row grids built by AddToGridDisplay; they only appear on screen once
        /// DisplaySelectedJewels adds them to the panel.
        /// </summary>
        private List<Grid> selectedJewels = new List<Grid>();
        /// <summary>
        /// The document that AddToSelectedJewels and the button handlers pass to Data.
        /// </summary>
        private int activeDocumentId = -1;

        public SecondaryGridDisplayer(StackPanel panel)
        {
            this.secondaryPanel = panel;
            this.Data = new Data();
        }

        public void DisplaySelectedJewels()
        {
            ClearData();
            foreach (var j in selectedJewels)
            {
                // The panel was just cleared, so this check only skips a grid that is in the list
                // twice; WPF throws if one element is added to the same panel twice.
                if (!this.secondaryPanel.Children.Contains(j))
                {
                    this.secondaryPanel.Children.Add(j);
                }
            }
        }

        public void ClearData()
        {
            this.secondaryPanel.Children.Clear();
        }

        /// <summary>
        /// Rebuilds from scratch: the panel and the list are emptied, then one row is built for
        /// each entry Data returns, so the shown counts always come from Data and not from the old
        /// labels.
        /// </summary>
        public void AddSelectedJewelsFromDocument(int id)
        {
            ClearData();
            selectedJewels.Clear();
             activeDocumentId = id;
            foreach (var j in this.Data.GetDocumentJewels(id))
            {
                    AddToGridDisplay(j.Jewel, j.Count);

            }
            DisplaySelectedJewels();
        }

        /// <summary>
        /// Builds one 450-pixel row and appends it to selectedJewels without showing it; the caller
        /// must follow with DisplaySelectedJewels.
        /// </summary>
        public void AddToGridDisplay(Jewel item, int count)
        {

            Grid grid = new Grid();
            grid.Width = 450;
            grid.Height = 30;
            grid.Margin = new Thickness(5);
            // The star widths 1:10:2:2:1:1:1 sum to 18, so each star is 450 / 18 = 25 pixels: id
            // 25, name 250, count 50, price 50 and each button 25.
            ColumnDefinition c1 = new ColumnDefinition();
            c1.Width = new GridLength(1, GridUnitType.Star);
            ColumnDefinition c2 = new ColumnDefinition();
            c2.Width = new GridLength(10, GridUnitType.Star);
            ColumnDefinition c3 = new ColumnDefinition();
            c3.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition c4 = new ColumnDefinition();
            c4.Width = new GridLength(2, GridUnitType.Star);
            ColumnDefinition c5 = new ColumnDefinition();
            c5.Width = new GridLength(1, GridUnitType.Star);
            ColumnDefinition c6 = new ColumnDefinition();
            c6.Width = new GridLength(1, GridUnitType.Star);
            ColumnDefinition c7 = new ColumnDefinition();
            c7.Width = new GridLength(1, GridUnitType.Star);
            RowDefinition r = new RowDefinition();
            r.Height = new GridLength(1, GridUnitType.Star);
            grid.RowDefinitions.Add(r);
            grid.ColumnDefinitions.Add(c1);
            grid.ColumnDefinitions.Add(c2);
            grid.ColumnDefinitions.Add(c3);
            grid.ColumnDefinitions.Add(c4);
            grid.ColumnDefinitions.Add(c5);
            grid.ColumnDefinitions.Add(c6);
            grid.ColumnDefinitions.Add(c7);

            Label idLabel = new Label();
            Label nameLabel = new Label();
            Label countLabel = new Label();
            Label priceLabel = new Label();
            idLabel.Content = item.Jewel_id;
            nameLabel.Content = item.Name;
            countLabel.Content = count.ToString();
            priceLabel.Content = item.Price;

            Button plusButton = new Button();
            plusButton.Content = "+";
            // The prefixes 'plus' and 'minu' are both four letters and 'x' is one, matching
            // Substring(4) and Substring(1) in the handlers; for jewel 17 the button names are
            // plus17, minu17 and x17.
            plusButton.Name = "plus" + item.Jewel_id.ToString();
            plusButton.Click += this.AddQuantityBtn_Click;
            Button minusButton = new Button();
            minusButton.Content = "-";
            minusButton.Name = "minu" + item.Jewel_id.ToString();
            minusButton.Click += ReduceQuantityBtn_Click;
            Button deleteButton = new Button();
            deleteButton.Content = "x";
            deleteButton.Name = "x" + item.Jewel_id;
            deleteButton.Click += DeleteItemFromListBtn_Click;


            Grid.SetRow(idLabel, 0);
            Grid.SetRow(nameLabel, 0);
            Grid.SetRow(countLabel, 0);
            Grid.SetRow(priceLabel, 0);
            Grid.SetRow(deleteButton, 0);
            Grid.SetRow(plusButton, 0);
            Grid.SetRow(minusButton, 0);
            Grid.SetColumn(idLabel, 0);
            Grid.SetColumn(nameLabel, 1);
            Grid.SetColumn(countLabel, 2);
            Grid.SetColumn(priceLabel, 3);
            Grid.SetColumn(plusButton, 4);
            Grid.SetColumn(minusButton, 5);
            Grid.SetColumn(deleteButton, 6);
            grid.Children.Add(idLabel);
            grid.Children.Add(nameLabel);
            grid.Children.Add(countLabel);
            grid.Children.Add(priceLabel);
            grid.Children.Add(plusButton);
            grid.Children.Add(minusButton);
            grid.Children.Add(deleteButton);
            selectedJewels.Add(grid);
        }

        /// <summary>
        /// A jewel not yet in the active document is saved with the given count and gets one new
        /// row. A jewel already there has its quantity changed, and the whole list is rebuilt,
        /// which replaces its old row.
        /// </summary>
        public void AddToSelectedJewels(int id,int count=1)
        {
            if (this.Data.GetDocumentJewel(activeDocumentId, id) == null)
            {
                this.Data.SaveJewelsInDocument(activeDocumentId, id,count);
                AddToGridDisplay(this.Data.GetJewel(id),count);
            }
            else
            {
                this.Data.ChangeJewelInDocumentQuantity(activeDocumentId, id, 1,count);
                AddSelectedJewelsFromDocument(activeDocumentId);
            }
            DisplaySelectedJewels();
        }

        public void AddQuantityBtn_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {

                int jewelId;
                // For a button named plus17, Substring(4) gives 17; if parsing fails, jewelId
                // stays 0.
                int.TryParse(button.Name.Substring(4), out jewelId);
                this.Data.ChangeJewelInDocumentQuantity(this.activeDocumentId, jewelId, 1, 1);
                AddSelectedJewelsFromDocument(activeDocumentId);
            }
        }

        public void ReduceQuantityBtn_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {

                int jewelId;
                int.TryParse(button.Name.Substring(4), out jewelId);
                // Works like the plus handler but passes -1; the rebuild then shows whatever
                // quantity Data now holds.
                this.Data.ChangeJewelInDocumentQuantity(this.activeDocumentId, jewelId, -1, 1);
                AddSelectedJewelsFromDocument(activeDocumentId);
            }
        }

        public void DeleteItemFromListBtn_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {

                int jewelId;
                // The delete prefix is one character long, so Substring(1) turns x17 into 17.
                int.TryParse(button.Name.Substring(1), out jewelId);
                this.Data.DeleteJewelFromDocument(this.activeDocumentId, jewelId);
                AddSelectedJewelsFromDocument(activeDocumentId);
            }
        }
    }
}
