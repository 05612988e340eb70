/*
 * Dialog that shows where an error happened and keeps the error text out of sight. The OK button
 * only closes it, while Copy puts that text on the clipboard first. Both buttons close the window.
 * Whenever the window closes, the time since it was built is checked, and a log prompt is raised
 * if the user left it open too long.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.VisualBasic;

namespace LorroRix
{
    public partial class OtherCopyError : Window
    {
        /// <summary>
        /// Time the dialog was built, in ticks; the Closed handler subtracts it to find how long
        /// the dialog stayed open.
        /// </summary>
        private long mnDialogLoaded;

        private string msError;

        public OtherCopyError(string sLocation, string sError)
        {
            this.Closed += this.OtherCopyError_Closed;
            this.msError = string.Empty;
            // Taken before the layout loads, so the measured time includes building the window.
            this.mnDialogLoaded = System.DateTime.Now.Ticks;
            this.InitializeComponent();
            this.rLocation.Text = sLocation;
            this.msError = sError;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Clipboard.SetText(this.msError);
            Window.GetWindow(this).Close();
        }

        private void OtherCopyError_Closed(object sender, System.EventArgs e)
        {
            long lTicks = System.DateTime.Now.Ticks;
            // checked makes a tick difference that overflows a long throw instead of wrapping
            // round to a wrong span.
            System.TimeSpan dfTime = new System.TimeSpan(checked(lTicks - this.mnDialogLoaded));
            // Only more than two minutes counts: at 180 seconds TotalMinutes is 3 and the prompt
            // is raised, while at exactly 2 minutes it is not.
            if (dfTime.TotalMinutes > 2d)
            {
                LorroRix.Globals.DoAskToLog(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(this),
                    "Dialog ignored for " + dfTime.TotalMinutes.ToString() + " minutes", null);
            }
        }
    }
}
