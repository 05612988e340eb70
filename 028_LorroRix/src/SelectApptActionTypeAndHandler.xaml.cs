/*
 * A dialog that lets the user pick an appointment action type, stored as a one-letter code (P, R,
 * O or C), and a handler from a list filtered by typed text. The constructor fills the handler
 * list, keeps the full list for filtering, and preselects the type from a registry default.
 * Choosing a handler or pressing OK sets Cancelled to false and closes; OK can also save the
 * chosen type as the new default. Callers read SelectedActionType and SelectedHandler once the
 * dialog has closed, and each way of closing detaches the search handler.
 */
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using KHWPFMatSearch;
using static KHWPFMatSearch.HandlerListview;

namespace LorroRix
{
    /// <summary>
    /// Interaction logic for SelectApptActionTypeAndHandler.xaml
    /// </summary>
    public partial class SelectApptActionTypeAndHandler : Window

    {

        /// <summary>
        /// Full, unfiltered handler list captured right after the list is filled; each search
        /// filters this list, so clearing the search brings every handler back.
        /// </summary>
        private List<HandlerListItem> moHandlerList;

        /// <summary>
        /// Set to true (default) if user cancels or closes the window with X button
        /// </summary>
        public bool Cancelled { get; set; } = true;


        public string SelectedActionType
        {
            get
            {
                return msActionType;
            }
        }

        /// <summary>
        /// Falls back in order: the selected item's trimmed Code, then the handler passed to the
        /// constructor, then "ADM". For example, with no selection and a null current handler the
        /// result is "ADM".
        /// </summary>
        public string SelectedHandler
        {
            get
            {
                string sRet = string.Empty;
                if (string.IsNullOrEmpty(msCurrentHandler))
                    sRet = "ADM";
                else
                {
                    sRet = msCurrentHandler;
                }

                if (hlHandlerSelector == null)
                    return sRet;
                if (hlHandlerSelector.MyListView == null)
                    return sRet;
                if (hlHandlerSelector.MyListView.SelectedItem == null)
                    return sRet;
                if (!(hlHandlerSelector.MyListView.SelectedItem is HandlerListItem))
                    return sRet;
                try
                {
                    sRet = ((HandlerListItem)hlHandlerSelector.MyListView.SelectedItem).Code.Trim();
                }
                catch (Exception ex)
                {
                }

                // A selected item whose Code is blank or whitespace falls back the same way as
                // having no selection.
                if (string.IsNullOrEmpty(sRet))
                    if (string.IsNullOrEmpty(msCurrentHandler))
                        sRet = "ADM";
                    else
                    {
                        sRet = msCurrentHandler;
                    }



                return sRet;
            }
        }

        public SelectApptActionTypeAndHandler(string sCurrentHandler)
        {
            // Subscribed first so the search handler is detached even when the window is closed
            // with the X button.
            this.Closing += SelectApptActionTypeAndHandler_Closing;
            // Gives the field a value before InitializeComponent, which may raise radType_Checked
            // while radio fields are still null.
            msActionType = "P";
            Cancelled = true;
            InitializeComponent();
            msCurrentHandler = sCurrentHandler;
            hlHandlerSelector.FillHandlerlist(sCurrentHandler);
            moHandlerList = hlHandlerSelector.MyListView.ItemsSource as List<HandlerListItem>;

            try
            {
                tbSearch.TextChanged += tbSearch_TextChanged;
            }
            catch (Exception ex)
            {
            }

            RegistryKey oReg = Globals.GetKHOUTLRegistryKey();
            // "Appointment" is used when the registry value is missing.
            string sVal = Conversions.ToString(oReg.GetValue("DefaultAppointmentActionType", "Appointment"));
            var oRet = true;
            // CompareString with false does a binary, case-sensitive match, so "Reminder" gives R
            // but "reminder" falls through to P. CourtDate gives O and Critical gives C.
            if (oRet == (Operators.CompareString(sVal, "Reminder", false) == 0))
            {
                radTypeReminder.IsChecked = true;
                msActionType = "R";
            }
            else if (oRet == (Operators.CompareString(sVal, "CourtDate", false) == 0))
            {
                radTypeCourtDate.IsChecked = true;
                msActionType = "O";
            }
            else if (oRet == (Operators.CompareString(sVal, "Critical", false) == 0))
            {
                radTypeCritical.IsChecked = true;
                msActionType = "C";
            }
            else
                msActionType = "P";
        }


        private string msCurrentHandler;
        private string msActionType;


        /// <summary>
        /// Select and close dialog
        /// </summary>
        /// <param name="oItem"></param>
        private void hlHandlerSelector_HandlerSelected(HandlerListItem oItem)
        {
            try
            {
                tbSearch.TextChanged -= tbSearch_TextChanged;
            }
            catch (Exception ex)
            {
            }

            // Unlike OK, this path does not save the type as a registry default, even when the
            // retain box is checked.
            Cancelled = false;
            Close();
        }


        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                tbSearch.TextChanged -= tbSearch_TextChanged;
            }
            catch (Exception ex)
            {
            }


            // IsChecked is a nullable bool, so an indeterminate box (null) counts as unchecked.
            if (cbRetainSelection.IsChecked == true)
            {
                RegistryKey oReg = Globals.GetKHOUTLRegistryKey();
                string sVal = "Appointment";
                var oRet = true;
                // Comparing true with a nullable IsChecked is false for null. When none of
                // CourtDate, Critical or Reminder is checked, "Appointment" is saved.
                if (oRet == radTypeCourtDate.IsChecked)
                    sVal = "CourtDate";
                else
                {
                    oRet = true;
                    if (oRet == radTypeCritical.IsChecked)
                        sVal = "Critical";
                    else
                    {
                        oRet = true;
                        if (oRet == radTypeReminder.IsChecked)
                            sVal = "Reminder";
                    }
                }

                oReg.SetValue("DefaultAppointmentActionType", sVal);
            }

            Cancelled = false;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                tbSearch.TextChanged -= tbSearch_TextChanged;
            }
            catch (Exception ex)
            {
            }

            Close();
        }

        private void tbSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty or whitespace search resets to the full list, but the method then carries
            // on filtering. IndexOf("") returns 0, so every item matches and the list ends as a
            // full copy.
            if (string.IsNullOrEmpty(tbSearch.Text))
            {
                try
                {
                    hlHandlerSelector.MyListView.ItemsSource = null;
                    hlHandlerSelector.MyListView.ItemsSource = moHandlerList;
                }

                catch (Exception ex)
                {
                }
            }

            if (string.IsNullOrEmpty(tbSearch.Text.Trim()))
            {
                try
                {
                    hlHandlerSelector.MyListView.ItemsSource = null;
                    hlHandlerSelector.MyListView.ItemsSource = moHandlerList;
                }

                catch (Exception ex)
                {
                }
            }

            var oList = new List<HandlerListItem>();
            foreach (var oItem in moHandlerList)
            {
                // Case-insensitive substring match on Description only, not Code. For example,
                // "bar" matches "Crossbar".
                if (oItem.Description.ToLower().IndexOf(tbSearch.Text.Trim().ToLower()) > -1)
                    oList.Add(oItem);
            }

            // remove it
            hlHandlerSelector.MyListView.ItemsSource = null;
            // add it back
            hlHandlerSelector.MyListView.ItemsSource = oList;
        }

        /// <summary>
        /// Cancelled stays true on this path unless OK or a handler selection already set it.
        /// </summary>
        private void SelectApptActionTypeAndHandler_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                tbSearch.TextChanged -= tbSearch_TextChanged;
            }
            catch (Exception ex)
            {
            }
        }

        private void radType_Checked(object sender, RoutedEventArgs e)
        {
            var oRet = true;
            // Falls back to P while any radio field is still null. Otherwise CourtDate, Critical
            // and Reminder are checked in that order, and Appointment or no selection gives P.
            if (oRet == radTypeCourtDate is null | oRet == radTypeCritical is null | oRet == radTypeReminder is null | oRet == radTypeAppointment is null)
                msActionType = "P";
            else if (oRet == radTypeCourtDate.IsChecked)
                msActionType = "O";
            else if (oRet == radTypeCritical.IsChecked)
                msActionType = "C";
            else if (oRet == radTypeReminder.IsChecked)
                msActionType = "R";
            else
                msActionType = "P";
        }
    }

}
