/*
 * Acknowledgement dialog whose ReadAndUnderstood result is false until the checkbox's handler
 * copies its checked state. The OK button closes the window, and the Loaded handler disables the
 * system menu.
 */
using Microsoft.VisualBasic;
using System.Windows;
using System.Windows.Controls;

namespace LorroRix
{
    public partial class ReadAndUnderstoodDialog : Window
    {
        public ReadAndUnderstoodDialog()
        {
            this.Loaded += new RoutedEventHandler(MainMailItemDeselected_Loaded);
            // Set before InitializeComponent so the result reads false if the box is never ticked.
            mbReadAndUnderstood = false;
            InitializeComponent();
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

        private bool mbReadAndUnderstood;

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Closes the hosting window, which for this Window is itself.
            Window mywin = Window.GetWindow(this);
            mywin.Close();
        }

        private void chkReadAndUnderstood_Checked(object sender, RoutedEventArgs e)
        {
            mbReadAndUnderstood = chkReadAndUnderstood.IsChecked.Value;
        }
    }
}
