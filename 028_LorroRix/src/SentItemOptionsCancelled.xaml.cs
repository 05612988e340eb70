/*
 * Code-behind for a choice window that exposes Cancelled and ReadAndUnderstood as read-only
 * results once it closes. Cancelled starts true and only the OK button clears it, so closing the
 * window any other way reports a cancel.
 */
using System.Windows;
using System.Windows.Controls;

namespace LorroRix
{
    public partial class SentItemOptionsWindow : Window
    {
        private bool mbReadAndUnderstood = false;
        /// <summary>
        /// Starts true so that any close which skips btnOk_Click still counts as a cancel.
        /// </summary>
        private bool mbCancelled = true;

        public SentItemOptionsWindow()
        {
            this.Loaded += new RoutedEventHandler(this.MainMailItemDeselected_Loaded);

            this.InitializeComponent();
        }

        public bool Cancelled
        {
            get
            {
                return mbCancelled;
            }
        }

        public bool ReadAndUnderstood
        {
            get
            {
                return mbReadAndUnderstood;
            }
        }

        private void MainMailItemDeselected_Loaded(object sender, RoutedEventArgs e)
        {
            Globals.DisableSysMenu(this);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            mbCancelled = false;
            // The flag is set before the window closes. GetWindow on a Window returns that same
            // window, so this closes the dialog itself.
            Window.GetWindow(this).Close();
        }

        private void chkReadAndUnderstood_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, and .Value needs it to hold a value.
            mbReadAndUnderstood = chkReadAndUnderstood.IsChecked.Value;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            mbCancelled = true;
            Window.GetWindow(this).Close();
        }
    }
}
