using System.Windows;

namespace VelviNex.Client
{
    /// <summary>
    /// Shown while a background worker runs; the text and the bar are set by its caller.
    /// </summary>
    public partial class ProgressWindow : Window
    {
        public ProgressWindow()
        {
            InitializeComponent();
        }
    }
}
