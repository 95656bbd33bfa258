/*
 * Saves a program's description and event type from the program window, creating a new program or
 * editing the selected one. LinkDataContext must be called first, because Save reads the view's
 * grid and calls its Add or Update.
 */
namespace VelviNex.Client.Program
{
    public class ProgramSetupViewModel : BindableBase
    {
        private ProgramView _programView;

        public ProgramSetupViewModel()
        {
        }

        internal void LinkDataContext(Program.ProgramView programview)
        {
            this._programView = programview;
        }

        internal void Save(string text, int programType)
        {
            ProgramWrapper wrapped;
            // With no row selected a new program is created; otherwise the selected program is
            // edited in place and saved.
            if (_programView.datagrid1.SelectedItem == null)
            {
                wrapped = new ProgramWrapper(new Entities.Program() { EventTypeId = programType, ProgramDesc = text });
                _programView.Add(wrapped);
                return;
            }

            // The wrapped entity is changed in place before Update, so the grid row shows the new
            // values.
            var selected = _programView.datagrid1.SelectedItem as ProgramWrapper;
            selected.Program.ProgramDesc = text;
            selected.Program.EventTypeId = programType;
            _programView.Update(selected);
        }
    }
}
