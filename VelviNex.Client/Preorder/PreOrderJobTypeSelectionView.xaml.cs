/*
 * A dialog for choosing one preorder job type from four options. Next stores the choice in
 * SelectedJobType and closes the window. Cancel sets Cancel to true and closes it. Whoever opens
 * the window reads both members after it closes.
 */
namespace VelviNex.Client.Preorder
{
    using System.Windows;
    using System.Windows.Controls;
    using Business.Enums;

    public partial class PreOrderJobTypeSelectionView : Window
    {
        /// <summary>
        /// Starts as Invalid so the check at the end of Next_OnClick can tell that no option was
        /// chosen.
        /// </summary>
        public PreOrderJobTypes SelectedJobType = PreOrderJobTypes.Invalid;

        public bool Cancel
        {
            get; set;
        }
        public PreOrderJobTypeSelectionView()
        {
            InitializeComponent();
        }

        private void Next_OnClick(object sender, RoutedEventArgs e)
        {
            // Reset to false so that a caller can tell a Next close apart from a Cancel close.
            this.Cancel = false;
            if (this.UnderclassOption.IsChecked.HasValue && this.UnderclassOption.IsChecked.Value)
            {
                this.SelectedJobType = PreOrderJobTypes.Underclass;
                this.Close();
            }

            if (this.UnderClassWithoutDatabaseOption.IsChecked.HasValue && this.UnderClassWithoutDatabaseOption.IsChecked.Value)
            {
                this.SelectedJobType = PreOrderJobTypes.UnderClassWithoutDatabase;
                this.Close();
            }

            if (this.YouthSportsWithOutOption.IsChecked.HasValue && this.YouthSportsWithOutOption.IsChecked.Value)
            {
                this.SelectedJobType = PreOrderJobTypes.YouthSports;
                this.Close();
            }

            if (this.YouthSportsWithDatabaseOption.IsChecked.HasValue && this.YouthSportsWithDatabaseOption.IsChecked.Value)
            {
                this.SelectedJobType = PreOrderJobTypes.YouthSportsWithDatabase;
                this.Close();
            }

            // If no option is checked, the value is still Invalid, so the window stays open and
            // the message asks for a choice.
            if (this.SelectedJobType == PreOrderJobTypes.Invalid)
            {
                MessageBox.Show("Please select a value.");
            }
        }

        private void Cancel_OnClick(object sender, RoutedEventArgs e)
        {
            // Set before Close so the flag is already true when the caller resumes after the
            // window closes.
            this.Cancel = true;
            this.Close();
        }
    }
}
