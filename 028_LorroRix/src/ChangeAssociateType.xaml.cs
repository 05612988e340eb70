/*
 * Dialog that lists oTypes and lets the user choose one, writing its TypeCode into
 * Suggestion.Type. The caller must set oTypes and a non-null Suggestion before the window loads,
 * because Loaded binds the list and preselects the entry whose code matches Suggestion.Type. OK
 * and double-click both go through ProcessSelectedItem; double-click runs it after a 200 ms timer.
 * On close, the time since construction is measured, and if it is over two minutes
 * Globals.DoAskToLog is called.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace LorroRix
{
    public partial class ChangeAssociateType : System.Windows.Window
    {
        /// <summary>
        /// One-shot timer for a double-click; it is torn down before each new one is made and when
        /// it fires.
        /// </summary>
        private System.Windows.Forms.Timer oProc;
        public CaseAssociateSuggestion Suggestion;
        public System.Collections.Generic.List<AssociateType> oTypes;
        private long mnDialogLoaded;

        public int ColWidth
        {
            get
            {
                Window ooWindow = null;
                try
                {
                    ooWindow = Window.GetWindow(this);
                }
                catch (Exception)
                {
                }
                if (object.ReferenceEquals(ooWindow, null))
                {
                    // With no hosting window, a fixed width of 255 is returned; the setter ignores
                    // assigned values.
                    return 255;
                }
                else
                {
                    // Window width minus 45, rounded; a width of 400 gives 355, and 300.6 gives
                    // 256.
                    return checked((int)Math.Round(ooWindow.Width - 45d));
                }
            }
            set
            {
            }
        }

        public ChangeAssociateType(string sAssociateLabel)
        {
            Closed += ChangeAssociateType_Closed;
            Loaded += ChangeAssociateType_Loaded;
            Suggestion = null;
            // Taken at construction, not on Loaded, so the open time also counts the time before
            // the window is shown.
            mnDialogLoaded = DateTime.Now.Ticks;
            InitializeComponent();
            // Runs after InitializeComponent, so it replaces every "Associate" in whatever title
            // that call set.
            Title = Title.Replace("Associate", sAssociateLabel);
        }
        private void ChangeAssociateType_Closed(object sender, EventArgs e)
        {
            long nDialogClosed = DateTime.Now.Ticks;
            TimeSpan oOpenTime = new TimeSpan(checked(nDialogClosed - mnDialogLoaded));
            // Ticks are 100 ns units; a dialog open for 3 minutes has TotalMinutes 3, which
            // exceeds 2 and is logged.
            if (oOpenTime.TotalMinutes > 2d)
            {
                Globals.DoAskToLog(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(this), "Dialog ignored for " + oOpenTime.TotalMinutes.ToString() + " minutes", null);
            }
        }
        private void ChangeAssociateType_Loaded(object sender, RoutedEventArgs e)
        {
            int i;

            lvAssociateTypes.ItemsSource = oTypes;
            int loopTo = checked(oTypes.Count - 1);
            for (i = 0; i <= loopTo; i = checked(i + 1))
            {
                AssociateType oAssociateType;
                oAssociateType = oTypes[i];
                // Codes are compared after trimming and lower-casing both sides, so "ab " matches
                // "AB"; the first match is selected, and no match leaves nothing selected.
                if (string.CompareOrdinal(oAssociateType.TypeCode.Trim().ToLower(), Suggestion.Type.Trim().ToLower()) == 0)
                {
                    lvAssociateTypes.SelectedIndex = i;
                    return;
                }
            }
        }
        private void ProcessSelectedItem()
        {
            if (lvAssociateTypes is null)
            {
                return;
            }
            if (lvAssociateTypes.SelectedItems is null)
            {
                return;
            }
            // Only exactly one selection is acted on; zero or several leave Suggestion unchanged
            // and the dialog open.
            if (lvAssociateTypes.SelectedItems.Count != 1)
            {
                return;
            }
            AssociateType oAssociateType;
            oAssociateType = lvAssociateTypes.SelectedItems[0] as AssociateType;
            if (oAssociateType is null)
            {
                return;
            }
            if (Suggestion is null)
            {
                return;
            }
            Suggestion.Type = oAssociateType.TypeCode;
            // Closing happens only after a valid write-back; Cancel closes without touching
            // Suggestion.
            Window.GetWindow(this).Close();
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            ProcessSelectedItem();
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }

        private void lvAssociateTypes_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Repeated double-clicks replace any pending timer, so a burst leads to a single
            // ProcessSelectedItem 200 ms after the last one.
            if (oProc != null)
            {
                oProc.Stop();
                oProc.Enabled = false;
                oProc.Tick -= oProc_Tick;
                oProc = null;
            }
            oProc = new System.Windows.Forms.Timer();
            oProc.Tick += oProc_Tick;
            oProc.Interval = 200;
            oProc.Enabled = true;
            oProc.Start();
        }
        private void oProc_Tick(object sender, EventArgs e)
        {
            // The timer stops itself before processing, so each timer fires at most once.
            if (oProc != null)
            {
                oProc.Stop();
                oProc.Enabled = false;
                oProc.Tick -= oProc_Tick;
                oProc = null;
            }
            ProcessSelectedItem();
        }
    }
}
