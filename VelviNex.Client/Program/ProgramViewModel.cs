/*
 * Loads the account's programs from the proxy and exposes them two ways: as raw entities in
 * Programs and wrapped in ObservePrograms for the grid. RowEditEnded refreshes a wrapper's type
 * label, saves its program and reloads both lists from the proxy. Programs is watched for changes:
 * items removed from it are deleted through the proxy, and items added to it trigger a reload.
 */
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Entities;
using System.Collections.ObjectModel;

namespace VelviNex.Client.Program
{
    public class ProgramViewModel : BindableBase
    {
        #region Properties

        private ObservableCollection<Entities.Program> _allPrograms;

        public ObservableCollection<Entities.Program> Programs
        {
            get
            {
                return this._allPrograms;
            }
            set
            {
                SetProperty(ref this._allPrograms, value);
            }
        }

        private ObservableCollection<ProgramWrapper> _observePrograms;

        public ObservableCollection<ProgramWrapper> ObservePrograms
        {
            get
            {
                return this._observePrograms;
            }
            set
            {
                SetProperty(ref this._observePrograms, value);
            }
        }

        #endregion

        private readonly IProgramProxyContract _programProxy;
        private readonly IMessageBoxService _messageBoxService;

        public ProgramViewModel(IProgramProxyContract programProxy, IMessageBoxService messageBoxService)
        {
            this._programProxy = programProxy;
            _messageBoxService = messageBoxService;
            this.reloadPrograms();

            Programs = _allPrograms;

            // Removals from the collection held at this point are sent to the proxy as deletes.
            this.Programs.CollectionChanged += this.Programs_CollectionChanged;
        }

        private void reloadPrograms()
        {
            // The entity list is written straight to the field. The wrapped list is published
            // through its setter below, so bindings to ObservePrograms see the new rows.
            _allPrograms = new ObservableCollection<Entities.Program>(this._programProxy.GetForAccount());
            _observePrograms = new ObservableCollection<ProgramWrapper>();

            foreach (var prog in _allPrograms)
            {
                _observePrograms.Add(new ProgramWrapper(prog));
            }
            ObservePrograms = _observePrograms;

        }

        internal void RowEditEnded(object item)
        {
            var prog = item as ProgramWrapper;
            if (prog == null)
            {
                _messageBoxService.Show(string.Format("wait what? Got row edit ended event, but the row item isn't a programwrapper. O_o. it's {0}.", item));
                return;
            }
            // The label is recomputed from the current EventTypeId so the grid's text matches the
            // saved type. Ids outside 1 to 3 give null.
            prog.EventType = prog.GetEventTypeForInt(prog.Program.EventTypeId);
            _programProxy.Save(prog.Program);
            // Both lists are rebuilt from the proxy after the save, so the wrapper passed in is no
            // longer an item of ObservePrograms.
            this.reloadPrograms();
        }

        private void Programs_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                // The reload runs once for each added item, so adding two items reloads twice.
                foreach (var item in e.NewItems)
                {
                    reloadPrograms();
                }
            }

            if (e.OldItems != null && e.OldItems.Count > 0)
            {
                foreach (var item in e.OldItems)
                {
                    // An item that is not a Program is passed to Delete as null.
                    this._programProxy.Delete(item as Entities.Program);
                }
            }
        }
    }
}
