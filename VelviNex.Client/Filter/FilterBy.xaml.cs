/*
 * Dialog for picking one order filter type. The constructor checks the radio button that matches
 * the given value, and each button's Checked handler writes its type into SortTypes. OK and Cancel
 * set DialogResult and close, and SortTypes holds the choice to read after a true result.
 */
using System.Windows;
using VelviNex.Business.Enums;

namespace VelviNex.Client.Filter
{
    /// <summary>
    /// Interaction logic for FilterBy.xaml
    /// </summary>
    public partial class FilterBy
    {
        /// <summary>
        /// Only the Checked handlers below assign this; the constructor argument is never copied
        /// into it directly.
        /// </summary>
        public OrderFilterTypes SortTypes;
        public FilterBy(OrderFilterTypes sortTypes)
        {
            InitializeComponent();

            switch (sortTypes)
            {
                case OrderFilterTypes.Nothing:
                    Nothing.IsChecked = true;
                    break;
                case OrderFilterTypes.SameRecord:
                    SameRecord.IsChecked = true;
                    break;
                case OrderFilterTypes.Slate:
                    Slate.IsChecked = true;
                    break;
                // The button names differ from the enum names. UniqueNameNumberWithScans maps to
                // SameName and PackageExistWithoutScans to NoPackage, and their handlers map back
                // the same way.
                case OrderFilterTypes.UniqueNameNumberWithScans:
                    SameName.IsChecked = true;
                    break;
                case OrderFilterTypes.PackageExistWithoutScans:
                    NoPackage.IsChecked = true;
                    break;
                // Any other enum value falls back to the Nothing button.
                default:
                    Nothing.IsChecked = true;
                    break;
            }
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // This value is what ShowDialog returns, so true tells the caller to use SortTypes and
            // Cancel's false tells it to ignore SortTypes.
            DialogResult = true;
            Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void Nothing_Checked(object sender, RoutedEventArgs e)
        {
            SortTypes = OrderFilterTypes.Nothing;
        }

        private void SameRecord_Checked(object sender, RoutedEventArgs e)
        {
            SortTypes = OrderFilterTypes.SameRecord;
        }

        private void Slate_Checked(object sender, RoutedEventArgs e)
        {
            SortTypes = OrderFilterTypes.Slate;
        }

        private void SameName_Checked(object sender, RoutedEventArgs e)
        {
            SortTypes = OrderFilterTypes.UniqueNameNumberWithScans;
        }

        private void NoPackage_Checked(object sender, RoutedEventArgs e)
        {
            SortTypes = OrderFilterTypes.PackageExistWithoutScans;
        }
    }
}
