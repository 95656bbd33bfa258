/*
 * Code-behind for a job data-entry screen that hands its named controls to a JobViewModel and
 * forwards button clicks, checkbox changes and key presses to it. It resolves a message box
 * service and a logger at construction and uses them for warnings and for log lines about ID
 * entry. Almost every handler reaches the view model by casting DataContext to JobViewModel, so it
 * relies on the DataContext being that type. Two service checkboxes, green screen and wallets,
 * each pair with a textbox whose text reaches the view model when the box is checked and again
 * when the textbox loses focus. The Velvinex ID box turns Return or Tab into a "new" subject, a
 * loaded subject or nothing, and turns a plus key into a slate.
 */
using System;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelviNex.Business.HardcodedLookups;
using VelviNex.Client.Image;
using VelviNex.Core.Common.Configuration;
using VelviNex.Core.Common.Contracts;
using VelviNex.Entities;
using cropping;
using VelviNex.Client.Core;
using VelviNex.Business.Enums;
using Autofac;
using System.Security.Principal;
using System.Runtime.CompilerServices;

namespace VelviNex.Client.Job
{
    /// <summary>
    /// Interaction logic for JobView.xaml
    /// </summary>
    public partial class JobView : UserControl
    {
        /// <summary>
        /// Used to show information and warnings, including the error paths in ServiceChecked,
        /// ServiceTextLostFocus and VelvinexId_KeyDown.
        /// </summary>
        private readonly IMessageBoxService _messageBoxService;
        /// <summary>
        /// Records each "new" subject and each subject loaded through manual ID entry.
        /// </summary>
        private readonly ILogger _logger;

        public JobView()
        {
            // Moved our service initializations to the top, so they are done right away.
            _messageBoxService = App.Resolve<IMessageBoxService>();
            _logger = App.Resolve<ILogger>();

            // Then initialize the XAML
            InitializeComponent();
        }

        /// <summary>
        /// Gives the view model direct references to the named XAML controls so it can read and set
        /// them itself. This runs on every Loaded event, so the view model receives the same
        /// controls again each time.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).GiveControls(FieldsPanel,
                                                       PreviewBack3, PreviewBack2, PreviewBack1,
                                                       PreviewCurrent,
                                                       PreviewForward1, PreviewForward2, PreviewForward3,
                                                       P1, P2, P3, P4, P5, P6, Q1, Q2, Q3, Q4, Q5, Q6,
                                                       ThisCropper,
                                                       VelvinexId,
                                                       WalletName,
                                                       Wallets,
                                                       WalletsStackPanel,
                                                       GreenScreenText);
        }

        private void NameNotInDBButtonClick(object sender, RoutedEventArgs e)
        {
            // Describes the path handled in VelvinexId_KeyDown, where "new" followed by Return or
            // Tab creates a subject.
            _messageBoxService.Show("To enter a new person that is not in the database, you must type the word 'new' in the Velvinex ID field, then press the enter button.");
        }

        private void NavigationButtons_GoToStart(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).GoToStart();
        }

        private void NavigationButtons_GoBackPage(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).GoBackPage();
        }

        private void NavigationButtons_GoBack1(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).GoBack1();
        }

        private void NavigationButtons_Find(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).Find();
        }

        private void NavigationButtons_Lookup(object sender, RoutedEventArgs e)
        {
            JobViewModel viewModel = DataContext as JobViewModel;
            // Lookup runs only when the view model allows it. Focus then moves to P1 so entry can
            // continue in the first package box.
            if (viewModel.LookupEnabled)
            {
                viewModel.Lookup();
                P1.Focus();
            }
        }

        private void NavigationButtons_GoForward1(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).GoForward1();
        }

        private void NavigationButtons_GoForwardPage(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).GoForwardPage();
        }

        private void NavigationButtons_GoToEnd(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).GoToEnd();
        }

        private void InsertInfoClick(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).InsertInfoWindow();
        }

        private void DeleteInfoClick(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).DeleteInfo();
        }

        private void Slate_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).SlateCurrent();
        }

        private void CopyLastID_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).CopyLast();
        }

        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).EnableEdit();
        }

        private void Edit_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // When focus reaches the Edit control from a textbox that the view model treats as an
            // edit box, focus moves on to P1.
            if ((DataContext as JobViewModel).IsEditTextbox(e.OldFocus))
                P1.Focus();
        }

        private void P1_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void P2_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void P3_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void P4_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void P5_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void P6_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void Q1_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void Q2_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void Q3_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void Q4_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void Q5_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void Q6_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void JobDetailsClick(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).JobDetails();
        }

        private void ServiceChecked(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as JobViewModel;
            // Returns quietly if the DataContext is not a JobViewModel.
            if (viewModel == null)
            {
                return;
            }
            // While the view model sets this flag, check changes are ignored and nothing is sent
            // to it.
            if (viewModel.ServiceCheckedLockout)
                return;
            CheckBox cb = sender as CheckBox;
            if (cb == null)
            {
                _messageBoxService.Warning("Error selecting service!");
                return;
            }
            // Stays null for every service except green screen and wallets, and for those two when
            // they are unchecked.
            string text = null;
            if (cb == GreenScreen)
            {
                // Checking green screen sends the current textbox text with it. Unchecking clears
                // the textbox and sends null.
                if (cb.IsChecked.GetValueOrDefault())
                {
                    text = GreenScreenText.Text;
                }
                else
                {
                    GreenScreenText.Text = string.Empty;
                }
            }
            else if (cb == Wallets)
            {
                if (cb.IsChecked.GetValueOrDefault())
                {
                    // An empty wallet name is filled from the active order's first name before it
                    // is sent. A name typed earlier is kept.
                    if (WalletName.Text == "")
                        WalletName.Text = viewModel.GetActiveOrderFirstName();
                    text = WalletName.Text;
                }
                else
                {
                    WalletName.Text = "";
                }
            }
            // Identifies the service by the checkbox caption. If Content is not a string, null is
            // passed as the name.
            viewModel.CheckedService(cb.Content as string, cb.IsChecked.GetValueOrDefault(), text);
        }

        private void ServiceTextLostFocus(object sender, RoutedEventArgs e)
        {
            if (sender == GreenScreenText)
            {
                // Text is pushed only while the matching checkbox is checked. Edits made while it
                // is unchecked are not sent.
                if (GreenScreen.IsChecked.GetValueOrDefault())
                {
                    (DataContext as JobViewModel).GreenScreenText(GreenScreenText.Text);
                    return;
                }
            }
            else if (sender == WalletName)
            {
                if (Wallets.IsChecked.GetValueOrDefault())
                {
                    (DataContext as JobViewModel).WalletsText(WalletName.Text);
                    return;
                }
            }
            else
            {
                // Reached only if this handler is attached to a control other than the two service
                // textboxes.
                _messageBoxService.Show(string.Format("Error! an unknown textbox ({0}) sent ServiceTextLostFocus!", sender));
            }
        }

        private void filterClick(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).FilterWindow();
        }

        private void nextFilterset_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).FilterIndexUp();
        }

        /// <summary>
        /// Takes Windows Forms key arguments, so the ID box is a Forms control hosted in WPF.
        /// </summary>
        private void VelvinexId_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Return and Tab both commit the ID. Every path inside this block returns, so these
            // keys never reach the plus check below.
            if (e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                string text = string.Empty;

                if (!string.IsNullOrWhiteSpace(VelvinexId.Text))
                {
                    // The text is normalised only for comparison. For example, " New " becomes
                    // "new".
                    text = VelvinexId.Text.ToLower().Trim();
                }

                if (text == "new")
                {
                    // Replaces the typed "new" with the identifier from MakeNewSubject, then moves
                    // to the first visible textbox.
                    VelvinexId.Text = (DataContext as JobViewModel).MakeNewSubject();
                    (DataContext as JobViewModel).FirstVisibleTextbox();
                    _logger.Info("processed new command for velvinex id " + VelvinexId.Text);
                    return;
                }
                else
                {
                    // An empty box or the word "slate" ends handling with no warning.
                    if (text == "" || text == "slate")
                        return;

                    int velvinexId = -1;
                    // Parses the untrimmed text. With default parsing, " 42 " passes, while "abc",
                    // "0" and "-5" all raise the warning.
                    if (!int.TryParse(VelvinexId.Text, out velvinexId) || velvinexId <= 0)
                    {
                        _messageBoxService.Warning("That's not a valid Velvinex ID Number");
                        return;
                    }

                    // If LoadSubject returns false, nothing more happens and focus stays in the ID
                    // box.
                    if ((DataContext as JobViewModel).LoadSubject(velvinexId))
                    {
                        P1.Focus();
                        _logger.Info("processed manual data entry command for velvinex id " + VelvinexId.Text);
                        return;
                    }
                }

                return;
            }

            // Both the numpad plus and the main plus key slate the current item.
            // VelvinexId_TextChanged clears the "+" that the keystroke leaves in the box.
            if (e.KeyCode == System.Windows.Forms.Keys.Add || e.KeyCode == System.Windows.Forms.Keys.Oemplus)
            {
                (DataContext as JobViewModel).SlateCurrent();
            }
        }

        private void WindowsFormsHost_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marks Tab handled during the WPF preview so WPF's own handling does not act on it
            // inside the hosted control, where the ID box treats Tab as commit.
            if (e.Key == Key.Tab)
                e.Handled = true;
        }

        private void PackageboxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var viewModel = DataContext as JobViewModel;
                // Typing "SL" in P1 and pressing Return slates the current item instead of
                // advancing.
                if (P1.Text == "SL")
                {
                    viewModel.SlateCurrent();
                    return;
                }

                // Otherwise Return moves to the next item and sends focus back to the ID box for
                // the next entry.
                viewModel.GoForward1();
                VelvinexId.Focus();
            }
        }

        private void gotoSequence_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as JobViewModel).GoTo();
        }

        private void ThisCropper_CropChangedSlow()
        {
            // Reads the cropper's current crop. A null crop sends nothing to the view model.
            var c = ThisCropper.thisCrop;
            if (c == null)
                return;
            (DataContext as JobViewModel).CropChanged(c.X, c.Y, c.W, c.H);
        }

        private void VelvinexId_TextChanged(object sender, EventArgs e)
        {
            // Clears a lone "+" so the slate key leaves no text behind. A plus typed alongside
            // other characters is kept.
            if (VelvinexId.Text == "+")
            {
                VelvinexId.Text = "";
            }
        }
    }
}
