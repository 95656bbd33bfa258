/*
 * A window for printing blank cards. When it loads, it asks its view model to fetch schools, then
 * fills the school list with name-showing wrapper items and the card stock list with the view
 * model's stocks. OK requires a school and passes the raw count text, the school and the selected
 * stock to the view model's Print.
 */
using VelviNex.Entities;
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace VelviNex.Client.Print
{
    using School = VelviNex.Entities.School;

    /// <summary>
    /// Interaction logic for BlankCards.xaml
    /// </summary>
    public partial class BlankCards : Window
    {
        private BlankCardsViewModel _dataContext;

        public BlankCards()
        {
            InitializeComponent();
            // This cast reads whatever DataContext InitializeComponent left in place, so it must
            // follow that call; if the context is not a BlankCardsViewModel, the field stays null.
            this._dataContext = this.DataContext as BlankCardsViewModel;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this._dataContext.Load();

            foreach (School school in _dataContext.Schools)
            {
                this.Schools.Items.Add(new ListboxItemSchool(school));
            }

            foreach (var cardstock in _dataContext.CardStocks)
            {
                this.CardStock.Items.Add(cardstock);
            }
        }

        private void CancelClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void OKClick(object sender, EventArgs e)
        {
            if (this.Schools.SelectedItem == null)
            {
                App.Resolve<IMessageBoxService>().Show("Please select a school.");
                return;
            }
            School school = (this.Schools.SelectedItem as ListboxItemSchool).School;

            // The count goes through as unparsed text because the view model validates it, and the
            // stock is null if none is selected. The window stays open after printing.
            this._dataContext.Print(this.Count.Text, school, this.CardStock.SelectedItem as CardStock.CardStock);
        }
    }
}
