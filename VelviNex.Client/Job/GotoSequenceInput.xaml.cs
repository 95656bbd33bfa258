/*
 * A small modal dialog that asks for an order sequence number. It focuses and selects the input on
 * load and closes with a true or false DialogResult from OK or Cancel, and the caller reads the
 * typed text as an integer afterwards.
 */
namespace VelviNex.Client.Job
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for GotoSequenceInput.xaml
    /// </summary>
    public partial class GotoSequenceInput
    {        
        public GotoSequenceInput()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the order sequence number.
        /// </summary>
        /// <value>The order sequence number.</value>
        public int OrderSequenceNumber
        {
            get
            {
                // Empty text or text that is not a whole number, such as "12a" or "1.5", yields 0,
                // the same value as a typed 0.
                var result = 0;
                if (int.TryParse(SequenceNumber.Text, out result))
                {
                    return result;
                }

                return 0;
            }
        }

        private void OkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void CancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Selecting all lets the user replace a prefilled number just by typing.
            SequenceNumber.Focus();
            SequenceNumber.SelectAll();
        }
    }
}
