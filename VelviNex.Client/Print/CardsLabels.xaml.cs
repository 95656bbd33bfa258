/*
 * A window for printing card labels. When it loads, it asks its view model to load, then fills the
 * school list in name order and adds the view model's card stocks and sort orders unchanged. OK
 * requires a school, hands the school, the stock and the sort order to the view model's Print, and
 * closes once Print returns.
 */
using VelviNex.Client.Contracts;
using VelviNex.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace VelviNex.Client.Print
{
    using School = VelviNex.Entities.School;

    /// <summary>
    /// Interaction logic for CardsLabels.xaml
    /// </summary>
    public partial class CardsLabels : Window
    {
        private CardsLabelsViewModel _dataContext;

        public CardsLabels()
        {
            InitializeComponent();
            this._dataContext = this.DataContext as CardsLabelsViewModel;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this._dataContext.Load();

            List<ListboxItemSchool> schools = new List<ListboxItemSchool>();

            foreach (School school in _dataContext.Schools)
            {
                schools.Add(new ListboxItemSchool(school));
            }
            // Names are compared with string.CompareTo, which is culture-sensitive. A school with
            // a null SchoolName on the left side of a comparison would throw here.
            schools.Sort((lhs, rhs) => lhs.School.SchoolName.CompareTo(rhs.School.SchoolName));

            // The sorted wrappers are added in one call, so the list shows them in the order
            // produced above.
            this.Schools.Items.AddRange(schools.ToArray());
            foreach (var cardstock in _dataContext.CardStocks)
            {
                this.CardStock.Items.Add(cardstock);
            }

            foreach (var sortOrder in _dataContext.SortOrders)
            {
                this.SortOrder.Items.Add(sortOrder);
            }
        }

        private void OKClick(object sender, EventArgs e)
        {
            // A missing school is asked for here; a missing card stock or sort order is passed on
            // as null.
            if (this.Schools.SelectedItem == null)
            {
                App.Resolve<IMessageBoxService>().Show("Please select a school.");
                return;
            }
            School school = (this.Schools.SelectedItem as ListboxItemSchool).School;

            this._dataContext.Print(
                school,
                this.CardStock.SelectedItem as CardStock.CardStock,
                this.SortOrder.SelectedItem as SortOrder.SortOrder);
            // The window closes only after a school has been chosen and Print has returned. An
            // early return leaves it open for another try.
            this.Close();
        }

        private void CancelClick(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
