/*
 * Shows the given location text in a dialog, and when it closes, times how long it stayed open. If
 * over two minutes, Globals.DoAskToLog receives this type's name and the minutes elapsed.
 */
using Microsoft.VisualBasic;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LorroRix
{
    public partial class NoAccessWarning : Window
    {
        private long mnDialogLoaded;

        public NoAccessWarning(string sLocation)
        {
            Closed += new EventHandler(NoAccessWarning_Closed);
            // Timing starts at construction, before the window is shown.
            mnDialogLoaded = DateTime.Now.Ticks;

            InitializeComponent();
            rLocation.Text = sLocation;
        }


        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Window mwin = Window.GetWindow(this);
            mwin.Close();
        }

        private void NoAccessWarning_Closed(object sender, EventArgs e)
        {
            long lNow = DateTime.Now.Ticks;
            // Ticks are 100 ns, so 1,500,000,000 ticks is 2.5 minutes; checked makes an
            // overflowing difference throw OverflowException.
            TimeSpan ts = new TimeSpan(checked(lNow - mnDialogLoaded));
            // For that 2.5-minute span the message is "Dialog ignored for 2.5 minutes"; exactly 2
            // minutes is not logged.
            if (ts.TotalMinutes > 2)
                Globals.DoAskToLog(Information.TypeName(this), "Dialog ignored for " + ts.TotalMinutes.ToString() + " minutes", null);
        }
    }
}
