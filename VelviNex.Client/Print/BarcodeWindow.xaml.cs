using System.Windows;
using System.Windows.Controls;

namespace VelviNex.Client.Print 
{
    /// <summary>
    /// Interaction logic for BarcodeWindow.xaml
    /// </summary>
    public partial class BarcodeWindow : Window
    {
        //this is a barcode window class
        public BarcodeWindow()
        {
            // Loads the DocumentViewer named PrintBarcodeViewer declared in the markup; it must
            // run before that field is used.
            InitializeComponent();
        }
    }
}
