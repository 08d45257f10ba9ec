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
        private List<Grid> selectedJewels = new List<Grid>();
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

        public void AddToGridDisplay(Jewel item, int count)
        {

            Grid grid = new Grid();
            grid.Width = 450;
            grid.Height = 30;
            grid.Margin = new Thickness(5);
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
            c6.Width = new GridLength(1, GridUnitType.Star);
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

            Label countLabel = new Label();
            Label label1 = new Label();
            Label label2 = new Label();
            Label label3 = new Label();
            countLabel.Content = item.Jewel_id;
            label1.Content = item.Name;
            label2.Content = count.ToString();
            label3.Content = item.Price;

            Button button1 = new Button();
            button1.Content = "+";
            button1.Name = "plus" + item.Jewel_id.ToString();
            button1.Click += this.AddQuantityBtn_Click;
            Button button2 = new Button();
            button2.Content = "-";
            button2.Name = "minu" + item.Jewel_id.ToString();
            button2.Click += ReduceQuantityBtn_Click;
            Button button3 = new Button();
            button3.Content = "x";
            button3.Name = "x" + item.Jewel_id;
            button3.Click += DeleteItemFromListBtn_Click;


            Grid.SetRow(countLabel, 0);
            Grid.SetRow(label1, 0);
            Grid.SetRow(label2, 0);
            Grid.SetRow(label3, 0);
            Grid.SetRow(button3, 0);
            Grid.SetRow(button1, 0);
            Grid.SetRow(button2, 0);
            Grid.SetColumn(countLabel, 0);
            Grid.SetColumn(label1, 1);
            Grid.SetColumn(label2, 2);
            Grid.SetColumn(label3, 3);
            Grid.SetColumn(button1, 4);
            Grid.SetColumn(button2, 5);
            Grid.SetColumn(button3, 6);
            grid.Children.Add(countLabel);
            grid.Children.Add(label1);
            grid.Children.Add(label2);
            grid.Children.Add(label3);
            grid.Children.Add(button1);
            grid.Children.Add(button2);
            grid.Children.Add(button3);
            selectedJewels.Add(grid);
        }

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

                int res;
                int.TryParse(button.Name.Substring(4), out res);
                this.Data.ChangeJewelInDocumentQuantity(this.activeDocumentId, res, 1, 1);
                AddSelectedJewelsFromDocument(activeDocumentId);
            }
        }

        public void ReduceQuantityBtn_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {

                int res;
                int.TryParse(button.Name.Substring(4), out res);
                this.Data.ChangeJewelInDocumentQuantity(this.activeDocumentId, res, -1, 1);
                AddSelectedJewelsFromDocument(activeDocumentId);
            }
        }

        public void DeleteItemFromListBtn_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {

                int res;
                int.TryParse(button.Name.Substring(1), out res);
                this.Data.DeleteJewelFromDocument(this.activeDocumentId, res);
                AddSelectedJewelsFromDocument(activeDocumentId);
            }
        }
    }
}
