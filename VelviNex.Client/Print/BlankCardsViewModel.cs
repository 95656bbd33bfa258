/*
 * Holds the school and card stock choices for the blank-card window and starts the print. The
 * constructor resolves its services from App, starts with an empty school list and fills a fixed
 * list of stocks. Load must run before the window reads Schools. It appends the proxy's schools
 * and then swaps in a copy sorted by name. Print checks the count text before building a Printer.
 */
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Entities;
using System.Collections.ObjectModel;
using System.Linq;

namespace VelviNex.Client.Print
{
    using School = VelviNex.Entities.School;

    public class BlankCardsViewModel : BindableBase
    {
        #region Properties

        private ObservableCollection<School> _schools;

        public ObservableCollection<School> Schools
        {
            get
            {
                return _schools;
            }
            set
            {
                SetProperty(ref _schools, value);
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

        #endregion

        private readonly ISchoolProxyContract _schoolProxy;
        private readonly ISubjectDataProxyContract _subjectDataProxy;
        private readonly IMessageBoxService _messageBoxService;

        public BlankCardsViewModel()
        {
            this._schoolProxy = App.Resolve<ISchoolProxyContract>();
            this._subjectDataProxy = App.Resolve<ISubjectDataProxyContract>();
            this._messageBoxService = App.Resolve<IMessageBoxService>();
            Schools = new ObservableCollection<Entities.School>();

            // These three stocks are the only choices, and they appear in the window in this
            // order.
            CardStocks = new ObservableCollection<CardStock.CardStock>();
            CardStocks.Add(new CardStock.CardStockA10Up());
            CardStocks.Add(new CardStock.CardStockA30Up());
            CardStocks.Add(new CardStock.CardStockMulti8Up());
        }

        internal void Print(string text, School school, CardStock.CardStock cardStock)
        {
            int cardCount = 0;
            // For example, "12" prints 12 cards and "0" is passed on as 0, while "-3" and "abc"
            // both show the message and print nothing.
            if (!int.TryParse(text, out cardCount) || cardCount < 0)
            {
                _messageBoxService.Show("Please enter a valid integer for the number of cards to print.");
                return;
            }

            // A new Printer is built for every print request.
            Printer printer = new Printer(App.Resolve<ISubjectDataProxyContract>(), _messageBoxService);
            printer.PrintBlank(school, cardStock, cardCount);
        }

        internal void Load()
        {
            var schools = this._schoolProxy.GetForAccount(false);

            foreach (School school in schools)
            {
                this.Schools.Add(school);
            }
            // The sorted copy is published through the setter, so the property raises its change
            // through SetProperty. For example, schools named "Pine" and "Oak" end up as "Oak",
            // "Pine".
            this.Schools = new ObservableCollection<Entities.School>(this.Schools.OrderBy(s => s.SchoolName));
        }
    }
}
