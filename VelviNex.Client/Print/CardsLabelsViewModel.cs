/*
 * Supplies the lists that the card and label print window binds to: the account's schools, three
 * fixed card stocks and six sort orders. The constructor fills the fixed lists, but Schools stays
 * empty until Load is called. Print then hands the user's three choices to a new Printer's
 * PrintAll.
 */
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Entities;
using System.Collections.ObjectModel;

namespace VelviNex.Client.Print
{
    using School = VelviNex.Entities.School;

    public class CardsLabelsViewModel : BindableBase
    {
        #region Properties

        private ObservableCollection<School> _schools;

        /// <summary>
        /// Replacing this collection raises a change notification through SetProperty; Load does
        /// not replace it but adds to it.
        /// </summary>
        public ObservableCollection<School> Schools
        {
            get
            {
                return _schools;
            }

            set
            {
                SetProperty(ref this._schools, value);
            }
        }

        private ObservableCollection<CardStock.CardStock> _cardStocks;

        public ObservableCollection<CardStock.CardStock> CardStocks
        {
            get
            {
                return this._cardStocks;
            }

            set
            {
                SetProperty(ref this._cardStocks, value);
            }
        }

        private ObservableCollection<SortOrder.SortOrder> _sortOrders;

        public ObservableCollection<SortOrder.SortOrder> SortOrders
        {
            get
            {
                return this._sortOrders;
            }

            set
            {
                SetProperty(ref this._sortOrders, value);
            }
        }

        #endregion

        private readonly ISchoolProxyContract _schoolProxy;

        public CardsLabelsViewModel()
        {
            this._schoolProxy = App.Resolve<ISchoolProxyContract>();
            Schools = new ObservableCollection<Entities.School>();

            CardStocks = new ObservableCollection<CardStock.CardStock>();
            CardStocks.Add(new CardStock.CardStockA10Up());
            CardStocks.Add(new CardStock.CardStockA30Up());
            CardStocks.Add(new CardStock.CardStockMulti8Up());

            // The order added here is the order the sort choices appear in the window.
            SortOrders = new ObservableCollection<SortOrder.SortOrder>();
            SortOrders.Add(new SortOrder.SortOrderGrade());
            SortOrders.Add(new SortOrder.SortOrderHomeroom());
            SortOrders.Add(new SortOrder.SortOrderTeacher());
            SortOrders.Add(new SortOrder.SortOrderLastName());
            SortOrders.Add(new SortOrder.SortOrderCustom1());
            SortOrders.Add(new SortOrder.SortOrderTeam());
        }

        /// <summary>
        /// Schools are appended to the collection made in the constructor, so the bound list
        /// updates in place. Calling Load again lists every school a second time. Schools keep the
        /// order the proxy returns them in; they are not sorted by name here.
        /// </summary>
        internal void Load()
        {
            var schools = this._schoolProxy.GetForAccount(false);

            foreach (School school in schools)
            {
                this.Schools.Add(school);
            }
        }

        /// <summary>
        /// The three selections go unchanged to PrintAll; unlike the blank card print, no card
        /// count is read or checked.
        /// </summary>
        internal void Print(School school, CardStock.CardStock cardStock, SortOrder.SortOrder sortOrder)
        {
            // Services are resolved again on each print rather than kept from construction.
            Printer printer = new Printer(App.Resolve<ISubjectDataProxyContract>(), App.Resolve<IMessageBoxService>());
            printer.PrintAll(school, cardStock, sortOrder);
        }

    }
}
