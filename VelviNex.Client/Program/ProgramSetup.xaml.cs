/*
 * A window for editing programs. It hosts a ProgramView bound to a resolved ProgramViewModel and
 * links that view to its own ProgramSetupViewModel. Selecting a grid row copies the program's
 * description and type into the form. Save turns the checked type box into a number from 0 to 3,
 * saves through the view model and clears the form. These numbers must match the ones PopulateData
 * reads and ProgramWrapper.GetEventTypeForInt maps.
 */
using VelviNex.Entities;
using System;
using System.Collections.Generic;
using System.Windows;

namespace VelviNex.Client.Program
{
    public partial class ProgramSetup : Window
    {
        private readonly ProgramSetupViewModel _dataContext;

        public ProgramSetup()
        {
            InitializeComponent();
            this.programview.DataContext = App.Resolve<ProgramViewModel>();
            this._dataContext = this.DataContext as ProgramSetupViewModel;
            // The null-conditional call skips linking when the window's DataContext is not a
            // ProgramSetupViewModel.
            this._dataContext?.LinkDataContext(this.programview);
            this.programview.datagrid1.SelectionChanged += this.Datagrid1_SelectionChanged;
        }

        private void Datagrid1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.PopulateData(this.programview.datagrid1.SelectedItem as ProgramWrapper);
        }

        private void Button_Click(object sender, EventArgs e)
        {
            // The boxes are tested in the order Underclass, Event, Sport, and the first checked
            // one wins. If none is checked, 0 is saved.
            int programType = 0;
            if (this.Underclass.IsChecked.GetValueOrDefault())
            {
                programType = 1;
            }
            else if (Event.IsChecked.GetValueOrDefault())
            {
                programType = 2;
            }
            else if (Sport.IsChecked.GetValueOrDefault())
            {
                programType = 3;
            }

            this._dataContext.Save(Description.Text, programType);
            // Clearing the form after a save leaves no stale values for the next entry.
            this.PopulateData(null);
        }

        private void PopulateData(ProgramWrapper wrapped)
        {
            // All three boxes are reset first so the previous row's type is never left showing. An
            // EventTypeId outside 1 to 3 leaves every box unchecked but still shows the
            // description.
            this.Underclass.IsChecked = false;
            this.Event.IsChecked = false;
            this.Sport.IsChecked = false;

            if (wrapped == null)
            {
                this.Description.Text = "";
                return;
            }

            var program = wrapped.Program;
            if (program == null)
            {
                this.Description.Text = "";
                return;
            }

            if (program.EventTypeId == 1)
            {
                Underclass.IsChecked = true;
            }
            else if (program.EventTypeId == 2)
            {
                Event.IsChecked = true;
            }
            else if (program.EventTypeId == 3)
            {
                Sport.IsChecked = true;
            }

            this.Description.Text = program.ProgramDesc;
        }
    }
}
