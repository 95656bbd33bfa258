/*
 * A grid of ProgramWrapper rows whose saving is delegated to ProgramViewModel. Add numbers a new
 * program one above the highest existing number, then saves and rebinds. Update saves and rebinds.
 * Each committed inline row edit is saved as well. Both Add and Update copy the current rows into
 * a new collection and assign it as the grid's source.
 */
using VelviNex.Entities;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace VelviNex.Client.Program
{
    public partial class ProgramView : UserControl
    {
        public ProgramView()
        {
            InitializeComponent();
        }

        internal void Add(ProgramWrapper wrapped)
        {
            ProgramViewModel model = DataContext as ProgramViewModel;
            // Starting at 1 gives the first program the number 1. Numbers "3" and "7" yield 8, and
            // a number that does not parse counts as 0, which contributes 1.
            int highest = 1;
            ObservableCollection<ProgramWrapper> newCollection = new ObservableCollection<ProgramWrapper>();
            foreach (var innerProg in this.datagrid1.ItemsSource)
            {
                ProgramWrapper progwr = innerProg as ProgramWrapper;
                newCollection.Add(progwr);
                int programNO;
                int.TryParse(progwr.Program.ProgramNumber, out programNO);
                highest = Math.Max(highest, programNO + 1);
            }
            // The number is set before the save, so it is stored with the program.
            wrapped.Program.ProgramNumber = highest.ToString();
            newCollection.Add(wrapped);
            model.RowEditEnded(wrapped);
            this.datagrid1.ItemsSource = newCollection;
        }

        internal void Update(ProgramWrapper wrapped)
        {
            var model = DataContext as ProgramViewModel;
            // The save runs before the rows are copied into the rebound collection.
            model.RowEditEnded(wrapped);
            ObservableCollection<ProgramWrapper> newCollection = new ObservableCollection<ProgramWrapper>();
            foreach (var innerProg in this.datagrid1.ItemsSource)
            {
                newCollection.Add(innerProg as ProgramWrapper);
            }
            this.datagrid1.ItemsSource = newCollection;
            // Clearing the selection raises the grid's SelectionChanged, which the setup window
            // answers by clearing its form.
            this.datagrid1.SelectedItem = null;
        }
        private void datagrid1_RowEditEnding(object sender, System.Windows.Controls.DataGridRowEditEndingEventArgs e)
        {
            var model = DataContext as ProgramViewModel;
            // Every committed inline edit of a description is saved at once; a cancelled one is not.
            if (e.EditAction == DataGridEditAction.Cancel)
                return;
            model.RowEditEnded(e.Row.Item);
        }

        private void datagrid1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

    }
}
