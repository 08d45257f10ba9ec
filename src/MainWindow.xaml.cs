/*
 * Runs the main window that lists sale and purchase documents, clients and jewels in one main
 * grid, switching between them through the workMode value that the navigation handlers set. Each
 * handler reads rows from Data and passes them to MainGridDisplayer, and tab switches clear
 * SecondaryGridDisplayer. Later sort, search, filter and cancel actions reuse window-level state:
 * the sortType direction string, the field picked in SortFieldCB and six nullable filter bounds. A
 * tab handler has to set workMode first, because the other handlers branch on it and do nothing
 * for a mode they have no branch for. Reports either show statistics in the same grid or open
 * separate report windows, and the parse action imports entries into Data, then reopens the jewel
 * tab.
 */
using CourseWork_2course_1smstr.EditingWindows;
using CourseWork_2course_1smstr.FilterWindows;
using CourseWork_2course_1smstr.Models;
using CourseWork_2course_1smstr.Reports;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace CourseWork_2course_1smstr
{
	/// <summary>
	/// Логика взаимодействия для MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Lower date bound for the document filter. It stays null until the filter dialog returns
		/// a value, and it is passed back into that dialog as the starting value, so the last
		/// choice is kept between openings.
		/// </summary>
		private Nullable<DateTime> DateFromFilter { get; set; } 
		private Nullable<DateTime> DateToFilter { get; set; } 
		/// <summary>
		/// The price and weight bounds for the jewel filter work the same way as the date bounds:
		/// they are kept here, offered to JewelsFilterWindow as defaults, and overwritten only when
		/// that dialog is accepted.
		/// </summary>
		private Nullable<double> PriceFromFilter { get; set; } 
		private Nullable<double> PriceToFilter { get; set; } 
		private Nullable<double> WeightFromFilter { get; set; }
		private Nullable<double> WeightToFilter { get; set; }
		/// <summary>
		/// Tracks the SortAsc toggle, where true goes with sortType "asc". It starts true in the
		/// constructor, matching sortType's initial "asc". sortType is the direction string passed
		/// to every sorting Data query, and only "asc" and "desc" are ever assigned to it.
		/// </summary>
		private bool IsSortedAsc { get; set; }
        /// <summary>
        /// Only SortDesc_Click reads and sets this flag; SortAsc_Click leaves it as it is.
        /// </summary>
        private bool IsSortedDesc { get; set; }
        /// <summary>
        /// True while the parameters button is in its applied state. ParametrsFilterBtn_Click flips
        /// it on each click to choose between applying and cancelling the filter.
        /// </summary>
        private bool IsFiltered { get; set; }
        /// <summary>
        /// Current tab of the window. Every add, search, sort and filter handler branches on it,
        /// and ChangeActiveTab uses its integer value as a list index.
        /// </summary>
        public WorkMode workMode { get; set; }
		private Data Data { get; set; }
		private ToListConverter ToListConverter { get; set; }
		private MainGridDisplayer MainGridDisplayer { get; set; }
		private SecondaryGridDisplayer SecondaryGridDisplayer { get; set; }
		/// <summary>
		/// SortFieldCB_SelectionChanged sets this to whether the drop-down was open when the
		/// selection changed. SortFieldCB_DropDownClosed reads it to decide whether to reload the
		/// grid.
		/// </summary>
		private bool isHandle;
		
		// поля для сортировки
		string sortType = "asc";
		/// <summary>
		/// Buttons whose background ChangeActiveTab repaints; their positions have to line up with
		/// the integer values of WorkMode.
		/// </summary>
		private List<Button> menuButtons = new List<Button>();
		private Dictionary<string, string> queries = new Dictionary<string, string>();
		public MainWindow()
		{
			// The XAML controls exist only after InitializeComponent, so it has to run before
			// ListStackPanel, DataList and the combo boxes are handed to the displayers.
			InitializeComponent();
			Data = new Data();
			// SecondaryGridDisplayer is built first because MainGridDisplayer receives it,
			// together with both combo boxes and this window.
			SecondaryGridDisplayer = new SecondaryGridDisplayer(ListStackPanel);
			MainGridDisplayer = new MainGridDisplayer(DataList, SecondaryGridDisplayer,SortFieldCB, SearchFieldsComboBox, this);
			ToListConverter = new ToListConverter();
			// Fills the sort field list and selects its first entry, so Window_Loaded can cast
			// SortFieldCB.SelectedItem without a null check.
			FillSortComboBox("Номер", "Дата");
			
			// All filter bounds start empty and the sort starts ascending.
			DateFromFilter = null;
			DateToFilter = null;
			PriceFromFilter = null;
			PriceToFilter = null;
			WeightFromFilter = null;
			WeightToFilter = null;
			IsSortedAsc = true;
			IsSortedDesc = false;

		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
			// On first load the grid shows sale documents, sorted by the field preselected in the
			// constructor ("Номер") in the initial "asc" direction.
			MainGridDisplayer.DisplayData(Data.GetDocuments("продажа",sortType,comboBoxItem.Content.ToString()));
			// Document search fields in index order: 0 is the number, 1 the date, 2 the client.
			// SearchBtn_Click depends on this order.
			SearchFieldsComboBox.Items.Clear();
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Номер" });
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Дата" });
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Клиент" });

		}
		/// <summary>
		/// Replaces the sort field choices with the given captions and selects index 0. Later
		/// handlers send the selected caption text to Data as the sort field.
		/// </summary>
		private void FillSortComboBox(params string[] fields)
		{
			SortFieldCB.Items.Clear();
			foreach (var field in fields)
			{
				SortFieldCB.Items.Add(new ListBoxItem { Content = field });
			}
			// Setting the index raises SelectionChanged while the drop-down is closed, which
			// leaves isHandle false until the next drop-down close.
			SortFieldCB.SelectedIndex = 0;
		}

		#region Нижняя панель навигации 

		/// <summary>
		/// Switches to the sale tab. It clears the secondary grid, sets workMode before any later
		/// handler reads it, shows the add button and reloads sale documents with the current
		/// sortType and the first sort field.
		/// </summary>
		private void SellBtn_Click(object sender, RoutedEventArgs e)
		{
			SecondaryGridDisplayer.ClearData();
			workMode = WorkMode.Sell;
			CurrentWorkSpace.Content = ConvertWorkMode(workMode);
			NewSellBtn.Visibility = Visibility.Hidden;
			BtnAddToList.Visibility = Visibility.Visible;
			FillSortComboBox("Номер", "Дата");
			var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
			MainGridDisplayer.DisplayData(Data.GetDocuments("продажа",sortType,comboBoxItem.Content.ToString()));
			SearchFieldsComboBox.Items.Clear();
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Номер" });
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Дата" });
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Клиент" });
		}
		/// <summary>
		/// Same steps as SellBtn_Click but for purchase documents; only the type string passed to
		/// GetDocuments differs.
		/// </summary>
		private void BuysBtn_Click(object sender, RoutedEventArgs e)
		{
			SecondaryGridDisplayer.ClearData();
			workMode = WorkMode.Buy;
			CurrentWorkSpace.Content = ConvertWorkMode(workMode);
			NewSellBtn.Visibility = Visibility.Hidden;
			BtnAddToList.Visibility = Visibility.Visible;
			FillSortComboBox("Номер", "Дата");
			var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
			MainGridDisplayer.DisplayData(Data.GetDocuments("закупка",sortType,comboBoxItem.Content.ToString()));
			SearchFieldsComboBox.Items.Clear();
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Номер" });
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Дата" });
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Клиент" });
		}
		/// <summary>
		/// Opens the edit dialog that fits workMode and saves the new record only when the dialog
		/// returns true. In both cases it then reloads the grid with the current sort.
		/// </summary>
		private void BtnAddToList_Click(object sender, RoutedEventArgs e)
		{
			switch (workMode)
			{
				case WorkMode.Buy:
				case WorkMode.Sell:
				{
					var dialog = new DocumentEditWindow();
					// Starts as an empty Document, so the reload below still has an object to read
					// when the dialog is cancelled.
					var document = new Document();
					if (dialog.ShowDialog() == true)
					{
						document = dialog.Document;
						Data.CreateDocument(document.Type, document.Date, document.Client_id);
					}
					var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
					// When Type is null, the type falls back to the tab: Buy gives "закупка" and
					// Sell gives "продажа".
					MainGridDisplayer.DisplayData(Data.GetDocuments(document.Type ?? (workMode == WorkMode.Buy ? "закупка" : "продажа"), 
						sortType,comboBoxItem.Content.ToString()));
					break;
				}
				case WorkMode.Clients:
				{
					var dialog = new ClientEditWindow();
					var client = new Client();
					if (dialog.ShowDialog() == true)
					{
						client = dialog.Client;
						Data.CreateClient(client.Full_name, client.Adress, client.Phone_number, client.Status);
					}
					var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
					MainGridDisplayer.DisplayData(Data.GetClients(sortType, comboBoxItem.Content.ToString()));
					break;
				}
				case WorkMode.Jewels:
				{
					var dialog = new JewelEditWindow();
					var jewel = new Jewel();
					if (dialog.ShowDialog() == true)
					{
						jewel = dialog.Jewel;
						// Category_id is nullable and read through Value, so the accepted jewel
						// needs a category or the Value access throws.
						Data.CreateJewel(jewel.Name, jewel.Articul, jewel.Weight, jewel.Size, jewel.Price,
							jewel.Category_id.Value);
					}
					var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
					// The editable jewel tab passes "editing", while the JewelsWork mode passes
					// "work".
					MainGridDisplayer.DisplayData(Data.GetJewels(sortType, comboBoxItem.Content.ToString()),"editing");
					break;
				}
			}
		}
		/// <summary>
		/// Maps a mode to the caption shown in CurrentWorkSpace. JewelsWork falls to the default
		/// and gets an empty string, so NewSellBtn_Click sets that caption itself.
		/// </summary>
		private string ConvertWorkMode(WorkMode workMode)
		{
			switch (workMode)
			{
				case WorkMode.Sell: return "Продажи";
				case WorkMode.Buy: return "Закупки";
				case WorkMode.Clients: return "Клиенты";
				case WorkMode.Jewels: return "Ювелирные изделия (редактирование)";
				default: return "";
			}
		}
		/// <summary>
		/// Paints every menu button light gray, then paints the one at the index equal to
		/// workMode's integer value. An index outside menuButtons makes the list indexer throw.
		/// </summary>
		private void ChangeActiveTab()
		{
			foreach (var item in menuButtons)
			{
				item.Background = Brushes.LightGray;
			}
			menuButtons[(int)workMode].Background = Brushes.Azure;
		}
		#endregion
		#region События во время сохранения добавления новых записей в главном дата гриде
		private void DataList_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
		{
        }
		#endregion

		/// <summary>
		/// Reloads sale documents ascending by number, whatever the current tab or sort settings
		/// are.
		/// </summary>
		private void BtnSave_Click(object sender, RoutedEventArgs e)
		{
			MainGridDisplayer.DisplayData(Data.GetDocuments("продажа","asc","Номер"));
		}

		#region Сохранения добавления новых записей в документах и во вкладке добавления 
		/// <summary>
		/// Leaves the jewel selection view. It clears both grids, shows the new-sale button, hides
		/// the add button and returns to the sale tab with a fixed ascending sort by number.
		/// </summary>
		private void SaveSelectedJewelsBtn_Click(object sender, RoutedEventArgs e)
		{
			SecondaryGridDisplayer.ClearData();
			MainGridDisplayer.ClearData();
			NewSellBtn.Visibility = Visibility.Visible;
			BtnAddToList.Visibility = Visibility.Hidden;
			workMode = WorkMode.Sell;
			CurrentWorkSpace.Content = ConvertWorkMode(workMode);
			MainGridDisplayer.DisplayData(Data.GetDocuments("продажа", "asc", "Номер"));
		}
		#endregion
		/// <summary>
		/// Switches to the client tab. The sort fields are number and name, and the search fields
		/// are number, name and status, in the index order SearchBtn_Click expects.
		/// </summary>
		private void ClientsDisplayBtn_Click(object sender, RoutedEventArgs e)
		{
			SecondaryGridDisplayer.ClearData();
			workMode = WorkMode.Clients;
			CurrentWorkSpace.Content = ConvertWorkMode(workMode);
			NewSellBtn.Visibility = Visibility.Hidden;
			BtnAddToList.Visibility = Visibility.Visible;
			FillSortComboBox("Номер", "Имя");
			var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
			MainGridDisplayer.DisplayData(Data.GetClients(sortType, comboBoxItem.Content.ToString()));
			SearchFieldsComboBox.Items.Clear();
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Номер" });
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Имя" });
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Статус" });
		}
		#region Переход на вкладку с ювелирными изделиями
		/// <summary>
		/// Switches to the editable jewel tab. The sort fields are number, name and price, and the
		/// search fields are number, name and category.
		/// </summary>
		private void JewelsDisplayBtn_Click(object sender, RoutedEventArgs e)
		{
			SecondaryGridDisplayer.ClearData();
			workMode = WorkMode.Jewels;
			CurrentWorkSpace.Content = ConvertWorkMode(workMode);
			NewSellBtn.Visibility = Visibility.Hidden;
			BtnAddToList.Visibility = Visibility.Visible;
			FillSortComboBox("Номер", "Название", "Цена");
			var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
			MainGridDisplayer.DisplayData(Data.GetJewels(sortType, comboBoxItem.Content.ToString()),"editing");
			SearchFieldsComboBox.Items.Clear();
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Номер" });
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Название" });
			SearchFieldsComboBox.Items.Add(new ListBoxItem { Content = "Категория" });
		}
		#endregion
		private void ProvidersDisplayBtn_Click(object sender, RoutedEventArgs e)
		{
			
		}

		/// <summary>
		/// Searches on the field picked in SearchFieldsComboBox, branching first on workMode and
		/// then on the field index. An index of -1 (nothing selected) matches no case, so the grid
		/// stays as it is.
		/// </summary>
		private void SearchBtn_Click(object sender, RoutedEventArgs e)
		{
			switch (workMode)
			{
				case WorkMode.Sell:
				{
					var fieldIndex = SearchFieldsComboBox.SelectedIndex;
					switch (fieldIndex)
					{
						case 0:
						{
							// TryParse leaves val at 0 when the text is not a number, so text such
							// as "abc" searches for id 0.
							int.TryParse(SearchText.Text, out var val);
							// For sales, the full list sorted ascending by number is passed
							// together with the search result through the two-list overload of
							// DisplayData. The id search also receives sortType.
							MainGridDisplayer.DisplayData(Data.GetDocuments("продажа","asc","Номер"),
								Data.SearchDocumentsById(val,sortType));
							break;
						}
						case 1:
						{
							// An unparsable date leaves val at DateTime.MinValue, and that value
							// is what gets searched for.
							DateTime.TryParse(SearchText.Text, out var val);
							MainGridDisplayer.DisplayData(Data.GetDocuments("продажа", "asc", "Номер"),
								Data.SearchDocumentsByDate(val));
							break;
						}
						case 2:
						{
							MainGridDisplayer.DisplayData(Data.GetDocuments("продажа", "asc", "Номер"),
								Data.SearchDocumentsByClient(SearchText.Text));
							break;
						}
					}

					break;
				}
				case WorkMode.Buy:
				{
					var fieldIndex = SearchFieldsComboBox.SelectedIndex;
					switch (fieldIndex)
					{
						case 0:
						{
							int.TryParse(SearchText.Text, out var val);
							// Purchases use the single-list overload, so the grid shows only the
							// search result.
							MainGridDisplayer.DisplayData(Data.SearchDocumentsById(val,sortType));
							break;
						}
						case 1:
						{
							DateTime.TryParse(SearchText.Text, out var val);
							MainGridDisplayer.DisplayData(Data.SearchDocumentsByDate(val));
							break;
						}
						case 2:
						{
							MainGridDisplayer.DisplayData(Data.SearchDocumentsByClient(SearchText.Text));
							break;
						}
					}

					break;
				}
				case WorkMode.Clients:
				{
					var fieldIndex = SearchFieldsComboBox.SelectedIndex;
					switch (fieldIndex)
					{
						case 0:
						{
							int.TryParse(SearchText.Text, out var val);
							// Clients follow the sale pattern: the full list ascending by number
							// plus the list of matches.
							MainGridDisplayer.DisplayData(Data.GetClients("asc","Номер"),
								Data.SearchClientsById(val));
							break;
						}
						case 1:
						{
							MainGridDisplayer.DisplayData(Data.GetClients("asc","Номер"),
								Data.SearchClientsByName(SearchText.Text));
							break;
						}
						case 2:
						{
							MainGridDisplayer.DisplayData(Data.GetClients("asc","Номер"), Data.SearchClientsByStatus(SearchText.Text));
							break;
						}
					}

					break;
				}
				case WorkMode.Jewels:
				{
					var fieldIndex = SearchFieldsComboBox.SelectedIndex;
					switch (fieldIndex)
					{
						case 0:
						{
							int.TryParse(SearchText.Text, out var val);
							// Jewel searches pass "editing" here and "work" in JewelsWork mode, so
							// the grid keeps the layout of the current tab.
							MainGridDisplayer.DisplayData(Data.GetJewels("asc", "Номер"), Data.SearchJewelsById(val), "editing");
							break;
						}

						case 1:
						{
							MainGridDisplayer.DisplayData(Data.GetJewels("asc", "Номер"),
								Data.SearchJewelsByName(SearchText.Text), "editing");
							break;
						}

						case 2:
						{
							MainGridDisplayer.DisplayData(Data.GetJewels("asc","Номер"), Data.SearchJewelsByCategory(SearchText.Text), "editing");
							break;
						}
					}

					break;
				}
				case WorkMode.JewelsWork:
				{
					var fieldIndex = SearchFieldsComboBox.SelectedIndex;
					switch (fieldIndex)
					{
						case 0:
						{
							int.TryParse(SearchText.Text, out var val);
							MainGridDisplayer.DisplayData(Data.GetJewels("asc", "Номер"), Data.SearchJewelsById(val), "work");
							break;
						}

						case 1:
						{
							MainGridDisplayer.DisplayData(Data.GetJewels("asc", "Номер"),
								Data.SearchJewelsByName(SearchText.Text), "work");
							break;
						}

						case 2:
						{
							MainGridDisplayer.DisplayData(Data.GetJewels("asc","Номер"), Data.SearchJewelsByCategory(SearchText.Text), "work");
							break;
						}
					}

					break;
				}
			}
		}

		#region Отчеты

		private void SellingJewels_Click(object sender, RoutedEventArgs e)
		{
			// Statistics replace the main grid contents and the caption. workMode does not change,
			// so later search or sort actions still act on the previous tab.
			MainGridDisplayer.DisplayStatisticsData(Data.TopSellingJewels());
			CurrentWorkSpace.Content = "Топ-10 проданных изделий";
		}

		private void SellingCategories_Click(object sender, RoutedEventArgs e)
		{
			MainGridDisplayer.DisplayStatisticsData(Data.TopSellingCategories());
			CurrentWorkSpace.Content = "Топ-10 проданных категорий изделий";
		}

		private void SellingClients_Click(object sender, RoutedEventArgs e)
		{
			MainGridDisplayer.DisplayStatisticsData(Data.TopSellingJewelByClient());
			CurrentWorkSpace.Content = "Топ-10 проданных изделий";
		}

		private void SellingSums_Click(object sender, RoutedEventArgs e)
		{
			MainGridDisplayer.DisplayStatisticsData(Data.TopSellingDocuments());
			CurrentWorkSpace.Content = "Топ-5 клиентов";
		}

		private void JewelsMonthReport_Click(object sender, RoutedEventArgs e)
		{
			// Opens a non-modal window with the monthly income data; setting Owner ties it to this
			// window.
			MonthReport newReport = new MonthReport(Data.IncomeReport());
			newReport.Show();
			newReport.Owner = this;
		}

		private void JewelsYearReport_Click(object sender, RoutedEventArgs e)
		{
			// The yearly report reuses the MonthReport window, filled from IncomeYearReport.
			MonthReport newReport = new MonthReport(Data.IncomeYearReport());
			newReport.Show();
			newReport.Owner = this;
		}
		#endregion

		private void BtnParse_Click(object sender, RoutedEventArgs e)
		{
			// Imports the parser's entries into Data and shows the count that ParserSaver returns.
			// It then calls the jewel tab handler so the grid lists the imported rows.
			WebSiteParser webSiteParser = new WebSiteParser();
			int addedEntries = Data.ParserSaver(webSiteParser.Parser());
			MessageBox.Show($"Добавлено {addedEntries} записей.","Добавление записей");
			JewelsDisplayBtn_Click(sender, e);
		}

		/// <summary>
		/// Applies the stored filter bounds for the current tab: date bounds for either document
		/// tab, price and weight bounds for both jewel modes. The client tab has no branch, so
		/// nothing happens there.
		/// </summary>
		private void UseFilterBtn_Click(object sender, RoutedEventArgs e)
		{

			if (workMode == WorkMode.Buy || workMode == WorkMode.Sell)
			{

				MainGridDisplayer.DisplayData(Data.FilterDocumentsByDates(DateFromFilter, DateToFilter));
				return;
			}
			else if (workMode == WorkMode.Jewels)
			{
				MainGridDisplayer.DisplayData(Data.FilterJewelsByPriceAndWeight(PriceFromFilter, PriceToFilter, WeightFromFilter, WeightToFilter), "editing");
				return;
			}
			else if (workMode == WorkMode.JewelsWork)
			{
				MainGridDisplayer.DisplayData(Data.FilterJewelsByPriceAndWeight(PriceFromFilter, PriceToFilter, WeightFromFilter, WeightToFilter), "work");
				return;
			}
		}
		/// <summary>
		/// Parameterless twin of the click handler. ParametrsFilterBtn_Click calls it after its
		/// dialog closes.
		/// </summary>
		private void UseFilterBtn_Click()
		{
			if (workMode == WorkMode.Buy || workMode == WorkMode.Sell)
			{
				MainGridDisplayer.DisplayData(Data.FilterDocumentsByDates(DateFromFilter, DateToFilter));
				return;
			}
			else if (workMode == WorkMode.Jewels)
			{
				MainGridDisplayer.DisplayData(Data.FilterJewelsByPriceAndWeight(PriceFromFilter, PriceToFilter, WeightFromFilter, WeightToFilter), "editing");
				return;
			}
			else if (workMode == WorkMode.JewelsWork)
			{
				MainGridDisplayer.DisplayData(Data.FilterJewelsByPriceAndWeight(PriceFromFilter, PriceToFilter, WeightFromFilter, WeightToFilter), "work");
			}
		}
		/// <summary>
		/// Toggles between applying and cancelling a filter. In the off state it opens the dialog
		/// for the tab, seeded with the stored bounds, keeps the new bounds only on OK, then
		/// filters with whatever bounds are stored. In the on state it reloads the unfiltered list.
		/// The flag and the button's foreground colour change on every click.
		/// </summary>
		private void ParametrsFilterBtn_Click(object sender, RoutedEventArgs e)
		{
			
			if (!IsFiltered)
			{
				if (workMode == WorkMode.Buy || workMode == WorkMode.Sell)
				{
					DocumentsFilterWindow filterWindow = new DocumentsFilterWindow(DateFromFilter, DateToFilter);
					if (filterWindow.ShowDialog() == true)
					{
						DateFromFilter = filterWindow.DateFrom;
						DateToFilter = filterWindow.DateTo;
					}
					// Runs even when the dialog is cancelled, so the previously stored bounds are
					// applied, and the filter is still called when all of them are null.
					UseFilterBtn_Click();
				}
				else if (workMode == WorkMode.Jewels)
				{
					JewelsFilterWindow filterWindow = new JewelsFilterWindow(PriceFromFilter, PriceToFilter, WeightFromFilter, WeightToFilter);
					if (filterWindow.ShowDialog() == true)
					{
						PriceFromFilter = filterWindow.PriceFrom;
						PriceToFilter = filterWindow.PriceTo;
						WeightFromFilter = filterWindow.WeightFrom;
						WeightToFilter = filterWindow.WeightTo;
					}
					UseFilterBtn_Click();
				}
				else if (workMode == WorkMode.JewelsWork)
				{

					JewelsFilterWindow filterWindow = new JewelsFilterWindow(PriceFromFilter, PriceToFilter, WeightFromFilter, WeightToFilter);
					if (filterWindow.ShowDialog() == true)
					{
						PriceFromFilter = filterWindow.PriceFrom;
						PriceToFilter = filterWindow.PriceTo;
						WeightFromFilter = filterWindow.WeightFrom;
						WeightToFilter = filterWindow.WeightTo;
					}
					UseFilterBtn_Click();
				}
				// From here the next click takes the cancel path below.
				IsFiltered = true;
				UseFilterBtn.Foreground = new SolidColorBrush(Color.FromArgb(255, 253, 255, 0));
				
			}
			else
			{
				CancelFilterBtn_Click();
				IsFiltered = false;
				UseFilterBtn.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
				
			}
			
			
		}

		/// <summary>
		/// Reloads the unfiltered list for the current tab with the current sortType and selected
		/// sort field. The stored bounds are kept, so reopening the filter dialog shows them again.
		/// </summary>
		private void CancelFilterBtn_Click()
		{
			if (workMode == WorkMode.Buy || workMode == WorkMode.Sell)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				MainGridDisplayer.DisplayData(Data.GetDocuments(workMode == WorkMode.Buy ? "закупка" : "продажа",sortType,comboBoxItem.Content.ToString()));
				return;
			}
			else if (workMode == WorkMode.Jewels)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				MainGridDisplayer.DisplayData(Data.GetJewels(sortType, comboBoxItem.Content.ToString()), "editing");
				return;
			}
			else if (workMode == WorkMode.JewelsWork)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				MainGridDisplayer.DisplayData(Data.GetJewels(sortType, comboBoxItem.Content.ToString()), "work");
				return;
			}
		}
		/// <summary>
		/// Click-handler form with the same body as the parameterless version above.
		/// </summary>
		private void CancelFilterBtn_Click(object sender, RoutedEventArgs e)
		{
			if (workMode == WorkMode.Buy || workMode == WorkMode.Sell)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				MainGridDisplayer.DisplayData(Data.GetDocuments(workMode == WorkMode.Buy ? "закупка" : "продажа", sortType, comboBoxItem.Content.ToString()));
				return;
			}
			else if (workMode == WorkMode.Jewels)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				MainGridDisplayer.DisplayData(Data.GetJewels(sortType, comboBoxItem.Content.ToString()), "editing");
				return;
			}
			else if (workMode == WorkMode.JewelsWork)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				MainGridDisplayer.DisplayData(Data.GetJewels(sortType, comboBoxItem.Content.ToString()), "work");
				return;
			}
		}

		/// <summary>
		/// Flips the direction. From ascending, as at startup, the first click sets "desc" and
		/// labels the button for descending; the next click goes back to "asc". The grid is then
		/// reloaded for the current tab with the new direction.
		/// </summary>
		private void SortAsc_Click(object sender, RoutedEventArgs e)
		{
			if (IsSortedAsc)
            {
				sortType = "desc";
				IsSortedAsc = false;
				SortAsc.Content = "Убывание";
			}
			else
			{
				sortType = "asc";
				IsSortedAsc = true;
				SortAsc.Content = "Возрастание";

			}
			if (workMode == WorkMode.Buy || workMode == WorkMode.Sell)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				MainGridDisplayer.DisplayData(Data.GetDocuments(workMode == WorkMode.Buy ? "закупка" : "продажа",sortType,comboBoxItem.Content.ToString()));
				return;
			}
			else if (workMode == WorkMode.Clients)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				// When SortFieldCB has no selected item, the reload is skipped and only the
				// direction changes.
				if (comboBoxItem != null)
				{
					MainGridDisplayer.DisplayData(Data.GetClients(sortType, comboBoxItem.Content.ToString()));
					return;
				}
                else
				{
					return;
				}
				
				
			}
			else if (workMode == WorkMode.Jewels)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				if (comboBoxItem != null)
				{
					MainGridDisplayer.DisplayData(Data.GetJewels(sortType, comboBoxItem.Content.ToString()), "editing");
					return;
				}
				else
				{
					return;
				}
			}
			else if (workMode == WorkMode.JewelsWork)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				if (comboBoxItem != null)
				{
					MainGridDisplayer.DisplayData(Data.GetJewels(sortType, comboBoxItem.Content.ToString()), "work");
					return;
				}
			}
		}

		/// <summary>
		/// Turns descending on or off, keeps SortAsc's flag and label in step, then reloads through
		/// Handle. Example: from startup, IsSortedDesc is false, so a click sets sortType to
		/// "desc", paints this button light blue and relabels SortAsc as descending. A second click
		/// restores "asc".
		/// </summary>
		private void SortDesc_Click(object sender, RoutedEventArgs e)
		{
            if (IsSortedDesc)
            {
				sortType = "asc";
				IsSortedDesc = false;
				SortDesc.Background = Brushes.LightGray;
				IsSortedAsc = true;
				SortAsc.Content = "Возрастание";

			}
            else
            {
				sortType = "desc";
				IsSortedDesc = true;
				SortDesc.Background = Brushes.LightBlue;
				IsSortedAsc = false;
				SortAsc.Background = Brushes.LightGray;
				SortAsc.Content = "Убывание";



			}
			Handle();
		}

        private void SortFieldCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{

			// Get the ComboBox that triggered the event
			ComboBox comboBox = sender as ComboBox;
			// Records whether the user changed the field from the open list. A selection set from
			// code, as in FillSortComboBox, happens with the list closed and sets isHandle to
			// false.
			isHandle = comboBox.IsDropDownOpen;
			
		}
		private void SortFieldCB_DropDownClosed(object sender, EventArgs e)
		{
			// Reloads on close if the last selection change came from the open list, or if no
			// change happened since the previous close, because isHandle is reset to true below.
			// After a tab switch, the first close without picking a new field reloads nothing.
			if(isHandle)
            {
				Handle();
			}
			isHandle = true;
		}

		/// <summary>
		/// Reloads the grid for the current tab with the current sortType and selected sort field.
		/// SortDesc_Click and the drop-down close both use it, and each branch skips the reload
		/// when no sort field is selected.
		/// </summary>
		private void Handle()
		{
			if (workMode == WorkMode.Sell || workMode == WorkMode.Buy)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				if (comboBoxItem != null)
				{
					string fieldValue = comboBoxItem.Content.ToString();
					MainGridDisplayer.DisplayData(Data.GetDocuments(workMode == WorkMode.Buy ? "закупка" : "продажа", sortType,fieldValue ));
					return;
                }
                else
                {
					return;
                }
				
			}
			else if (workMode == WorkMode.Clients)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				if (comboBoxItem != null)
				{
					MainGridDisplayer.DisplayData(Data.GetClients(sortType, comboBoxItem.Content.ToString()));
					return;
                }
                else
                {
					return;
                }
				
			}
			else if (workMode == WorkMode.Jewels)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				if (comboBoxItem != null)
				{
					MainGridDisplayer.DisplayData(Data.GetJewels(sortType, comboBoxItem.Content.ToString()), "editing");
					return;
                }
                else
                {
					return;
                }
				
			}
			else if (workMode == WorkMode.JewelsWork)
			{
				var comboBoxItem = (ListBoxItem)SortFieldCB.SelectedItem;
				if (comboBoxItem != null)
				{
					MainGridDisplayer.DisplayData(Data.GetJewels(sortType, comboBoxItem.Content.ToString()), "work");
				}
			}
		}

		/// <summary>
		/// Starts a new sale by creating a sale document dated now. It then asks the displayer for
		/// the jewels of the last document, which depends on the creation happening first. The
		/// jewel list appears in the "work" layout, and workMode becomes JewelsWork, which the
		/// search, filter and sort handlers branch on.
		/// </summary>
		private void NewSellBtn_Click(object sender, RoutedEventArgs e)
		{
			NewSellBtn.Visibility = Visibility.Hidden;
			BtnAddToList.Visibility = Visibility.Hidden;
			Data.CreateDocument("продажа",DateTime.Now);
			MainGridDisplayer.ShowJewelsInLastDocument();
			MainGridDisplayer.DisplayData(Data.GetJewels("asc","Номер"),"work");
			workMode = WorkMode.JewelsWork;
			CurrentWorkSpace.Content = "Ювелирные изделия (добавление)";
		}

		/// <summary>
		/// Only resets button visibility: it hides the add button and shows the new-sale button,
		/// leaving the grid and workMode as they are.
		/// </summary>
		private void BtnMain_Click(object sender, RoutedEventArgs e)
		{
			BtnAddToList.Visibility = Visibility.Hidden;
			NewSellBtn.Visibility = Visibility.Visible;
		}
	}
}
