/*
 * Modal WPF dialog in which the user picks which attachments to file against a case, sets the
 * diary text, date and option checkboxes, and previews each document. The caller sets the public
 * properties and colAttachments, constructs the window with the for-send flag and shows it. Loaded
 * copies those values into the controls, and DoOKClick copies the control values back and trims
 * colAttachments to the entries marked Selected. A cancel, or any close while Cancelled is still
 * true, resets the properties and empties the list. Four WinForms timers handle the preview delay,
 * folder-tree loading, the main-mail-deselect prompt and an idle auto-confirm, and KillMyTimers
 * tears all four down. Window state, PDF zoom and disclaimer acknowledgements are kept in the
 * registry key returned by Globals.GetKHOUTLRegistryKey.
 */
#pragma warning disable CA1416
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Win32;

/// <summary>
/// This dialog box allows the user to select documents to save to the Outlook
/// Diary entry and the associated Case Documents.  The dialog box also lets them
/// enter diary description text and if they want to use the email (via
/// 'UseFileDate's value) or now to establish the Document Date.
/// </summary>
namespace LorroRix
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmSelectDocumentsToAssign
    {
        // Public Events
        public event WorkTypeChangedEventHandler WorkTypeChanged;
        /// <summary>
        /// Raised by ChangedWorktype after the entry's ActionWorkType has been set, before the
        /// action combobox is refreshed, so a handler can rebuild colTemplateActions for the new
        /// work type.
        /// </summary>
        public delegate void WorkTypeChangedEventHandler(AttachmentEntry oAttachmentEntry);
        public event GetDocFolderTreeEventHandler GetDocFolderTree;
        /// <summary>
        /// Raised once from Loaded when UseDocFolders is true; the handler fills the DataSet by ref
        /// into moDocFolders, which stays null if no handler is attached.
        /// </summary>
        public delegate void GetDocFolderTreeEventHandler(string sMatter, ref System.Data.DataSet oDS);

        // Private Variables
        private long mnDialogLoaded;
        /// <summary>
        /// Tick count of the last left-button press on the window, used by the MouseDown handler to
        /// tell a double click from a drag.
        /// </summary>
        private long mnLastHeaderLeftButtonUp = 0;
        /// <summary>
        /// Set true only when a press lands within 0.2 seconds of the previous one, and reset on
        /// every mouse down.
        /// </summary>
        private bool gbHeaderDoubleClicked = false;
        private string _CaseCode;
        private bool _Cancelled = true;
        private List<AttachmentEntry> _colAttachments = null;
        private string _CaseDesc;
        private string _DiaryDescription;
        private DateTime _SelectedDate;
        private bool _SetComplete = false;
        private bool _SetGenerated = false;
        private bool _SingleAction = false;
        private bool _StripEmailChain = false;
        private bool _ApplyEmailDateToAllAttachments = false;
        private bool _DeleteMailAfterSaving = false;
        private bool _RetainSelection = false;
        private bool _UseFileDate;
        private AssignToCaseQuestion _oQ = null;

        // Private Variables
        private string msPreviewDoc = "";
        private System.Windows.Forms.Timer _tmrSelectionChanged = null;
        /// <summary>
        /// Each timer property hooks the timer's Tick when it is assigned, so code elsewhere only
        /// needs to assign a new timer and start it. Assigning null unhooks the handler from the
        /// old timer.
        /// </summary>
        private System.Windows.Forms.Timer tmrSelectionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _tmrSelectionChanged;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A fresh delegate removes the earlier subscription because delegates to the same
                // method on the same instance compare equal.
                System.EventHandler oTickHandler = new System.EventHandler(tmrSelectionChanged_Tick);
                if (_tmrSelectionChanged != null)
                    _tmrSelectionChanged.Tick -= oTickHandler;
                _tmrSelectionChanged = value;
                if (_tmrSelectionChanged != null)
                    _tmrSelectionChanged.Tick += oTickHandler;
            }
        }

        // Private Variables
        private System.Windows.Forms.Timer _tmrLoadDocFolders = null;
        private bool mbUseDocFolders = false;
        /// <summary>
        /// Folder tree supplied through GetDocFolderTree in Loaded and handed to dfControl by
        /// dfControl_GetTreeView.
        /// </summary>
        private System.Data.DataSet moDocFolders = null;
        /// <summary>
        /// Folder selection last reported by dfControl_MultiSelectChanged, exposed read-only as
        /// MultiSelectDocFolders.
        /// </summary>
        private System.Xml.XmlDocument moMultiSelectDocFolders = null;
        private Dictionary<int, Process> moPreviouslyLoadedAdobes = new Dictionary<int, Process>();
        private System.Windows.Forms.Timer tmrLoadDocFolders
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _tmrLoadDocFolders;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler oTickHandler = new System.EventHandler(tmrLoadDocFolders_Tick);
                if (_tmrLoadDocFolders != null)
                    _tmrLoadDocFolders.Tick -= oTickHandler;
                _tmrLoadDocFolders = value;
                if (_tmrLoadDocFolders != null)
                    _tmrLoadDocFolders.Tick += oTickHandler;
            }
        }

        // Private Variables
        private System.Windows.Forms.Timer _mtIdleDialog = null;
        /// <summary>
        /// Set from the constructor argument. When true, the system menu is disabled, and both
        /// cancelling and unticking the main mail file can bring up a disclaimer.
        /// </summary>
        private bool mbForSend = false;
        private System.Windows.Forms.Timer _mtMainMailItemDeselected = null;
        private System.Windows.Forms.Timer mtIdleDialog
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _mtIdleDialog;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler oTickHandler = new System.EventHandler(mtIdleDialog_Tick);
                if (_mtIdleDialog != null)
                    _mtIdleDialog.Tick -= oTickHandler;
                _mtIdleDialog = value;
                if (_mtIdleDialog != null)
                    _mtIdleDialog.Tick += oTickHandler;
            }
        }

        private System.Windows.Forms.Timer mtMainMailItemDeselected
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _mtMainMailItemDeselected;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler oTickHandler = new System.EventHandler(mtMainMailItemDeselected_Tick);
                if (_mtMainMailItemDeselected != null)
                    _mtMainMailItemDeselected.Tick -= oTickHandler;
                _mtMainMailItemDeselected = value;
                if (_mtMainMailItemDeselected != null)
                    _mtMainMailItemDeselected.Tick += oTickHandler;
            }
        }

        // PUBLIC FUNCTIONS.
        #region PUBLIC


        #region Public Properties
        public string CaseCode
        {
            get
            {
                return _CaseCode;
            }

            set
            {
                _CaseCode = value;
            }
        }

        public string CaseDesc
        {
            get
            {
                return _CaseDesc;
            }

            set
            {
                _CaseDesc = value;
            }
        }

        /// <summary>
        /// Starts true and becomes false only in DoOKClick, so callers read false as the user
        /// having confirmed, either by OK or by the idle timer.
        /// </summary>
        public bool Cancelled
        {
            get
            {
                return _Cancelled;
            }

            set
            {
                _Cancelled = value;
            }
        }

        /// <summary>
        /// Supplied by the caller before showing and displayed in Loaded. After closing it holds
        /// only the entries left Selected on confirm, in list order, or nothing on cancel.
        /// </summary>
        public List<AttachmentEntry> colAttachments
        {
            get
            {
                return _colAttachments;
            }

            set
            {
                _colAttachments = value;
            }
        }

        public bool UseFileDate
        {
            get
            {
                return _UseFileDate;
            }

            set
            {
                _UseFileDate = value;
            }
        }

        public DateTime SelectedDate
        {
            get
            {
                return _SelectedDate;
            }

            set
            {
                _SelectedDate = value;
            }
        }

        public string DiaryDescription
        {
            get
            {
                return _DiaryDescription;
            }

            set
            {
                _DiaryDescription = value;
            }
        }

        public bool SingleAction
        {
            get
            {
                return _SingleAction;
            }

            set
            {
                _SingleAction = value;
            }
        }


        ///<summary>
        ///  Close the diary entry when you save
        ///</summary>
        public bool SetComplete
        {
            get
            {
                return _SetComplete;
            }

            set
            {
                _SetComplete = value;
            }
        }

        ///<summary>
        ///  Flag to mark the document as generated
        ///</summary>
        public bool SetGenerated
        {
            get
            {
                return _SetGenerated;
            }

            set
            {
                _SetGenerated = value;
            }
        }

        ///<summary>
        ///  Flag to whether or not we should delete the mail item after saving it.
        ///</summary>
        public bool DeleteMailAfterSaving
        {
            get
            {
                return _DeleteMailAfterSaving;
            }

            set
            {
                _DeleteMailAfterSaving = value;
            }
        }

        ///<summary>
        ///  Flag to whether or not we should retain the selection after saving.
        ///</summary>
        public bool RetainSelection
        {
            get
            {
                return _RetainSelection;
            }

            set
            {
                _RetainSelection = value;
            }
        }


        ///<summary>
        ///  Flag to tell user to strip email chain from content after sending
        ///</summary>
        public bool StripEmailChain
        {
            get
            {
                return _StripEmailChain;
            }

            set
            {
                _StripEmailChain = value;
            }
        }

        ///<summary>
        ///  Flag to tell user to apply current message's date / time information to all documents which have no date information
        ///</summary>
        public bool ApplyEmailDateToAllAttachments
        {
            get
            {
                return _ApplyEmailDateToAllAttachments;
            }

            set
            {
                _ApplyEmailDateToAllAttachments = value;
            }
        }

        public AssignToCaseQuestion oQ
        {
            get
            {
                return _oQ;
            }

            set
            {
                _oQ = value;
            }
        }

        /// <summary>
        /// Null until dfControl reports a multi-select change.
        /// </summary>
        public System.Xml.XmlDocument MultiSelectDocFolders
        {
            get
            {
                return moMultiSelectDocFolders;
            }
        }

        /// <summary>
        /// Must be set before the window loads, since Loaded checks it once to show the folder
        /// tree.
        /// </summary>
        public bool UseDocFolders
        {
            get
            {
                return mbUseDocFolders;
            }

            set
            {
                mbUseDocFolders = value;
            }
        }

        /// <summary>
        /// The Left Grid (Documents) Width
        /// </summary>
        /// <returns>GridLength</returns>
        /// <remarks></remarks>

        public GridLength LeftGridWidth
        {
            // Windows narrower than 1000 pixels give the list a star share beside a fixed
            // 298-pixel preview column from RightGridWidth. Wider windows split 7:3 between list
            // and preview. A width of 0 before layout also gives 7:3.
            get
            {
                if (this.ActualWidth > 0)
                {
                    if (this.ActualWidth < 1000)
                    {
                        return new GridLength(1, GridUnitType.Star);
                    }
                    else
                    {
                        return new GridLength(7, GridUnitType.Star);
                    }
                }
                else
                {
                    return new GridLength(7, GridUnitType.Star);
                }
            }

            set
            {
            }
        }

        /// <summary>
        /// The Right Grid (Preview) Width
        /// </summary>
        /// <returns>GridLength</returns>
        /// <remarks></remarks>

        public GridLength RightGridWidth
        {
            get
            {
                if (this.ActualWidth > 0)
                {
                    if (this.ActualWidth < 1000)
                    {
                        return new GridLength(298, GridUnitType.Pixel);
                    }
                    else
                    {
                        return new GridLength(3, GridUnitType.Star);
                    }
                }
                else
                {
                    return new GridLength(3, GridUnitType.Star);
                }
            }

            set
            {
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Called from the OK path, the Cancel button, Closing and Closed, so it runs more than
        /// once per dialog. Each timer is stopped and disposed with errors ignored, then set to
        /// null through its property, which also unhooks the Tick. A later call finds every field
        /// null and does nothing.
        /// </summary>
        public void KillMyTimers()
        {
            if (mtIdleDialog != null)
            {
                try
                {
                    mtIdleDialog.Stop();
                }
                catch (Exception ex)
                {
                    // Nevermind?
                }
                try
                {
                    mtIdleDialog.Dispose();
                }
                catch (Exception ex)
                {
                    // Nevermind?
                }
                mtIdleDialog = null;
            }

            #region tmrSelectionChanged

            if (tmrSelectionChanged != null)
            {
                try
                {
                    tmrSelectionChanged.Stop();
                }
                catch (Exception ex)
                {
                    // Nevermind?
                }

                try
                {
                    tmrSelectionChanged.Dispose();
                }
                catch (Exception ex)
                {
                    // Nevermind?
                }
                tmrSelectionChanged = null;
            }

            #endregion
            #region tmrLoadDocFolders

            if (tmrLoadDocFolders != null)
            {
                try
                {
                    tmrLoadDocFolders.Stop();
                }
                catch (Exception ex)
                {
                    // Nevermind?
                }
                try
                {
                    tmrLoadDocFolders.Dispose();
                }
                catch (Exception ex)
                {
                    // Nevermind?
                }
                tmrLoadDocFolders = null;
            }

            #endregion

            if (mtMainMailItemDeselected != null)
            {
                try
                {
                    mtMainMailItemDeselected.Stop();
                }
                catch (Exception ex)
                {
                    // Nevermind?
                }
                try
                {
                    mtMainMailItemDeselected.Dispose();
                }
                catch (Exception ex)
                {
                    // Nevermind?
                }
                mtMainMailItemDeselected = null;
            }
        }

        #endregion

        #endregion

        #region PRIVATE


        #region Private Methods
        // Remember the size and position we used last time
        private void SaveWindowState()
        {
            // Writes "yes" or "no" under the same value name that Loaded reads to decide whether
            // to open maximized.
            RegistryKey oKHOUTLRegKey = Globals.GetKHOUTLRegistryKey();

            if (WindowState == WindowState.Maximized)
            {
                oKHOUTLRegKey.SetValue("frmSelectDocumentsToAssign_maximized", "yes", RegistryValueKind.String);
            }
            else
            {
                oKHOUTLRegKey.SetValue("frmSelectDocumentsToAssign_maximized", "no", RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Stop the timers and log when the dialog was left open for a long time
        /// </summary>

        private void frmSelectDocumentsToAssign_Closed(object sender, EventArgs e)
        {
            // The elapsed time is measured from the constructor, not from Loaded. Example: a
            // dialog constructed and then closed 3.5 minutes later logs "Dialog ignored for 3.5
            // minutes", while anything at or under 2 minutes logs nothing.
            KillMyTimers();

            long nTimeDateNow = DateTime.Now.Ticks;
            TimeSpan oDuration = new TimeSpan(nTimeDateNow - mnDialogLoaded);
            if (oDuration.TotalMinutes > 2)
            {
                Globals.DoAskToLog(
                    Microsoft.VisualBasic.Information.TypeName(this),
                    "Dialog ignored for " + oDuration.TotalMinutes.ToString() + " minutes");
            }

        }

        /// <summary>
        /// Reset the selections when the dialog closes without being confirmed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void frmSelectDocumentsToAssign_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // DoOKClick sets Cancelled to false before calling Close, so a confirmed selection
            // survives this handler. Closing by the title bar or by Alt+F4 arrives here with
            // Cancelled still true and clears everything, just as the Cancel button does.
            // DeleteMailAfterSaving and RetainSelection are left as they were.
            KillMyTimers();

            if (Cancelled)
            {
                DiaryDescription = "";
                UseFileDate = true;
                SelectedDate = DateTime.Today;
                SingleAction = false;
                StripEmailChain = false;
                SetComplete = false;
                SetGenerated = false;
                ApplyEmailDateToAllAttachments = false;
                Cancelled = true;
                colAttachments.Clear();
            }
        }

        /// <summary>
        /// Fill in the form from the properties and load the documents.
        /// </summary>
        private void frmSelectDocumentsToAssign_Loaded(object sender, RoutedEventArgs e)
        {
            // The values read into the controls below come from properties the caller sets after
            // construction, so they are only applied now and not in the constructor.
            Globals.DisableMinimizeButton(this);
            if (mbForSend)
                Globals.DisableSysMenu(this);


            #region Find the registry stuff

            RegistryKey oKHOUTLRegKey = Globals.GetKHOUTLRegistryKey();
            if ((string)oKHOUTLRegKey.GetValue("frmSelectDocumentsToAssign_maximized", "no") == "yes")
                WindowState = WindowState.Maximized;

            #endregion

            lblCaseCode.Text = CaseCode;
            lblCaseDesc.Text = CaseDesc;
            // The cleaned text is stored back into the property as well as shown, so a cancel-free
            // close without edits returns the cleaned value.
            DiaryDescription = Globals.CheckString(DiaryDescription);
            txtDiaryDescription.Text = DiaryDescription;
            dpDiaryDate.SelectedDate = SelectedDate;
            chkUseFileDate.IsChecked = UseFileDate;
            chkSingleAction.IsChecked = SingleAction;
            chkStripEmailChain.IsChecked = StripEmailChain;
            chkComplete.IsChecked = SetComplete;
            chkGenerated.IsChecked = SetGenerated;
            chkDelemail.IsChecked = DeleteMailAfterSaving;
            // RetainSelection is not loaded from its property; the checkbox always starts
            // unticked.
            chkRetain.IsChecked = false;
            chkUseEmailDateForAttachments.IsChecked = ApplyEmailDateToAllAttachments;

            lvDocuments.Items.Clear();

            // An empty colAttachments makes colAttachments[0] throw, and a null one makes the loop
            // throw. Both are swallowed, leaving the list empty or partly filled and no preview
            // requested.
            try
            {
                foreach (AttachmentEntry oAE in colAttachments)
                    lvDocuments.Items.Add(oAE);

                // The first entry is previewed even if it is not Selected, and the request only
                // starts the 500 ms preview timer in SubmitPreview.
                SubmitPreview(colAttachments[0].FilePath);
            }
            catch (Exception ex)
            {
            }

            // Let pending rendering complete
            this.Dispatcher.Invoke(() =>
            {
                Globals.DummySub();
            }, System.Windows.Threading.DispatcherPriority.Render);

            if (mbUseDocFolders == true)
            {
                dfControl.Visibility = Visibility.Visible;
                // Row 2 of gDocuments holds the folder tree and gets a star height only when
                // folders are in use.
                gDocuments.RowDefinitions[2].Height = new GridLength(1d, GridUnitType.Star);
                dfControl.FolderID = 0;
                dfControl.KeyValue = CaseCode;
                GetDocFolderTree?.Invoke(CaseCode, ref moDocFolders);
                // Any earlier load timer is dropped before a new one is made, so only one reload
                // is pending. Its tick, about 100 ms later, calls dfControl.ReloadTreeview once
                // the tree data is in moDocFolders.
                if (tmrLoadDocFolders != null)
                {
                    tmrLoadDocFolders.Stop();
                    tmrLoadDocFolders.Enabled = false;
                    tmrLoadDocFolders = null;
                }
                tmrLoadDocFolders = new System.Windows.Forms.Timer();
                tmrLoadDocFolders.Interval = 100;
                tmrLoadDocFolders.Start();
            }

        }

        /// <summary>
        /// Provide a 'drag' header so we can move it around the screen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void frmSelectDocumentsToAssign_MouseDown(object sender, MouseButtonEventArgs e)
        {
            gbHeaderDoubleClicked = false;

            // If they want to drag by the title bar enable that here...
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                bool bDoubleClick = false;

                // Ticks are 100-nanosecond units, so the threshold 20000000 / 10 = 2,000,000 ticks
                // is 0.2 seconds. Presses at 0.00 s and 0.15 s make the second one a double click
                // with no drag; presses 0.30 s apart both start a drag.
                long nTimeDateNow = Microsoft.VisualBasic.DateAndTime.Now.Ticks;

                // If the clock reads earlier than the stored time, the press only resets the
                // reference and does not drag.
                if (nTimeDateNow < mnLastHeaderLeftButtonUp)
                {
                    mnLastHeaderLeftButtonUp = nTimeDateNow;
                    return;
                }

                if (nTimeDateNow - mnLastHeaderLeftButtonUp < 20000000 / 10)
                    bDoubleClick = true;

                mnLastHeaderLeftButtonUp = nTimeDateNow;

                if (bDoubleClick == false)
                    DragMove();
                else
                {
                    gbHeaderDoubleClicked = true;
                }
            }
        }

        /// <summary>
        /// Confirm the disclaimer when sending, then clear the selections and close.
        /// </summary>
        /// <remarks></remarks>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Timers are stopped before the disclaimer check, so if the user backs out of the
            // disclaimer the dialog stays open with its timers stopped.
            KillMyTimers();
            bool oConfirmed = true;
            #region Check if we need to verify the user read the main disclaimer
            RegistryKey oKHOUTLRegKey = Globals.GetKHOUTLRegistryKey();
            // Only the literal string "True" counts as acknowledged; any other stored value, or
            // none, shows the disclaimer again when sending.
            if (mbForSend == true)
            {
                if ((string)oKHOUTLRegKey.GetValue("SendWithOptionsCancelReadAndUnderstood", "False") != "True")
                    oConfirmed = false;
            }
            if (oConfirmed == false)
            {
                SentItemOptionsWindow oSendDisclaimer = null;
                bool cancelled = true;
                oSendDisclaimer = new SentItemOptionsWindow();
                oSendDisclaimer.Owner = Window.GetWindow(this);
                oSendDisclaimer.ShowDialog();
                cancelled = oSendDisclaimer.Cancelled;
                // The acknowledgement and its date are saved whenever the box was ticked, even if
                // the disclaimer was then cancelled, so it is not shown on later cancels.
                if (oSendDisclaimer.ReadAndUnderstood == true)
                {
                    oKHOUTLRegKey.SetValue("SendWithOptionsCancelReadAndUnderstood", "True");
                    oKHOUTLRegKey.SetValue("SendWithOptionsCancelReadAndUnderstoodDate", DateTime.Now.ToString("yyyy-MM-dd"));
                    Globals.DoAskToLog(
                                Microsoft.VisualBasic.Information.TypeName(Window.GetWindow(this)),
                                "User checked Read and Understook message on Cancel Button");
                }
                oSendDisclaimer = null;
                // Backing out of the disclaimer leaves the dialog open and the selections
                // untouched.
                if (cancelled == true) return;
            }
            #endregion

            // The same reset is done again by the Closing handler, since Cancelled stays true.
            DiaryDescription = "";
            UseFileDate = true;
            SelectedDate = DateTime.Today;
            SingleAction = false;
            StripEmailChain = false;
            SetComplete = false;
            SetGenerated = false;
            ApplyEmailDateToAllAttachments = false;
            Cancelled = true;
            colAttachments.Clear();
            this.Close();
        }

        /// <summary>
        /// The OK Click
        /// </summary>
        /// <remarks></remarks>
        private void DoOKClick()
        {
            // Shared by the OK button and the idle timer, so an unattended dialog confirms itself
            // with whatever the controls show at that moment.
            KillMyTimers();
            DiaryDescription = txtDiaryDescription.Text;
            UseFileDate = chkUseFileDate.IsChecked.Value;
            // With no date picked, SelectedDate keeps the value the caller passed in.
            if (dpDiaryDate.SelectedDate.HasValue)
                SelectedDate = dpDiaryDate.SelectedDate.Value;
            SingleAction = chkSingleAction.IsChecked.Value;
            StripEmailChain = chkStripEmailChain.IsChecked.Value;
            SetComplete = chkComplete.IsChecked.Value;
            SetGenerated = chkGenerated.IsChecked.Value;
            DeleteMailAfterSaving = chkDelemail.IsChecked.Value;
            ApplyEmailDateToAllAttachments = chkUseEmailDateForAttachments.IsChecked.Value;
            RetainSelection = chkRetain.IsChecked.Value;
            // Must be set before Close below, or the Closing handler would treat this as a cancel
            // and empty the list.
            Cancelled = false;


            // The ListView still holds the same entry objects after the list is cleared, so the
            // loop can refill it. Example: three entries with the second unticked leave
            // colAttachments holding the first and third, in that order.
            colAttachments.Clear();
            foreach (AttachmentEntry oAE in lvDocuments.Items)
            {
                if (oAE.Selected == true)
                    colAttachments.Add(oAE);
            }

            Close();
        }

        /// <summary>
        /// The OK Click
        /// </summary>
        /// <remarks></remarks>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            DoOKClick();
        }

        #region Combobox selection changed handlers
        /// <summary>
        /// The combobox's SelectedIndex is used as a position in the entry's colDocumentClasses, so
        /// the combobox items must be listed in the same order as that collection. Both the class
        /// code and the description are copied from the same item.
        /// </summary>
        private void ChangedClass(object oSender, RoutedEventArgs e)
        {
            if (oSender == null)
                return;
            if ((oSender as System.Windows.Controls.ComboBox) == null)
                return;
            if ((oSender as System.Windows.Controls.ComboBox).DataContext == null)
                return;

            AttachmentEntry oAttachmentEntry;

            oAttachmentEntry = Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(oSender, null, "DataContext", new object[] { }, null, null, null) as AttachmentEntry;

            if (oAttachmentEntry != null)
            {
                oAttachmentEntry.ClassCode = oAttachmentEntry.colDocumentClasses[Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(oSender, null, "SelectedIndex", new object[] { }, null, null, null))].Code;
                oAttachmentEntry.ClassDescription = oAttachmentEntry.colDocumentClasses[Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(oSender, null, "SelectedIndex", new object[] { }, null, null, null))].Description;
            }
        }

        private void ChangedWorktype(object oSender, RoutedEventArgs e)
        {
            if (oSender == null)
                return;
            if ((oSender as System.Windows.Controls.ComboBox) == null)
                return;
            if ((oSender as System.Windows.Controls.ComboBox).DataContext == null)
                return;

            AttachmentEntry oAttachmentEntry = null;

            if ((oSender as System.Windows.Controls.ComboBox).DataContext != null)
                oAttachmentEntry = (oSender as System.Windows.Controls.ComboBox).DataContext as AttachmentEntry;

            if (oAttachmentEntry == null)
                return;

            // SelectedIndex is used as a position in colWorkTypes, so the combobox items must
            // follow that collection's order.
            oAttachmentEntry.ActionWorkType = oAttachmentEntry.colWorkTypes[Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(oSender, null, "SelectedIndex", new object[] { }, null, null, null))].WKCODE;

            WorkTypeChanged?.Invoke(oAttachmentEntry);

            System.Windows.Data.BindingExpression o = null;

            // The action code index is reset to the first action, or to -1 when the work type has
            // no template actions.
            if (oAttachmentEntry.colTemplateActions.Count == 0)
                oAttachmentEntry.SelectedActionCode = -1;
            else
                oAttachmentEntry.SelectedActionCode = 0;

            // The action combobox is taken as the second child, at index 1, of the same parent
            // panel as this combobox, so the row template must keep that child order.
            ComboBox oCB = (ComboBox)Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(oSender, null, "parent", new object[] { }, null, null, null), null, "children", new object[] { }, null, null, null), null, "item", new object[] { 1 }, null, null, null);
            try
            {
                // Clearing the selection before refreshing the ItemsSource binding keeps an action
                // from the old work type from staying selected. The binding is then re-read so the
                // combobox shows the rebuilt colTemplateActions.
                oCB.SelectedItem = null;
            }
            catch (Exception ex)
            {
                // Not a problem
            }

            try
            {
                oCB.SelectedIndex = -1;
            }
            catch (Exception ex)
            {
                // Not a problem
            }

            try
            {
                o = null;

                o = oCB.GetBindingExpression(System.Windows.Controls.ItemsControl.ItemsSourceProperty);

                if (o != null)
                    o.UpdateTarget();
            }
            catch (Exception ex)
            {

            }

            try
            {
                // Selecting index 0 raises the action combobox's selection change, which lets
                // ChangedAction copy the first action's code to the entry.
                if (oCB.Items.Count > 0)
                    oCB.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // Not a problem
            }

            SubmitPreview(oAttachmentEntry.FilePath);
        }

        private void ChangedAction(object oSender, RoutedEventArgs e)
        {
            if (oSender == null)
                return;
            if ((oSender as System.Windows.Controls.ComboBox) == null)
                return;
            if ((oSender as System.Windows.Controls.ComboBox).DataContext == null)
                return;

            AttachmentEntry oAttachmentEntry = null;

            if ((oSender as System.Windows.Controls.ComboBox).DataContext != null)
                oAttachmentEntry = (oSender as System.Windows.Controls.ComboBox).DataContext as AttachmentEntry;

            if (oAttachmentEntry == null)
                return;

            // The action code is only copied when the index is within colTemplateActions. A
            // selection of -1, or a list shorter than the combobox, leaves ActionCode unchanged.
            if (oSender != null)
                if (oSender is System.Windows.Controls.ComboBox)
                    if ((oSender as System.Windows.Controls.ComboBox).SelectedIndex > -1)
                        if (oAttachmentEntry != null)
                            if (oAttachmentEntry.colTemplateActions != null)
                                if (oAttachmentEntry.colTemplateActions.Count > (oSender as System.Windows.Controls.ComboBox).SelectedIndex)
                                    oAttachmentEntry.ActionCode = oAttachmentEntry.colTemplateActions[Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(oSender, null, "SelectedIndex", new object[] { }, null, null, null))].ActionCode;
        }
        #endregion


        #region Constructor

        /// <summary>
        /// Event wiring and default values come before InitializeComponent. mbForSend is held false
        /// until the XAML has been loaded and then set from the argument.
        /// </summary>
        public frmSelectDocumentsToAssign(bool bForSend)
        {
            Closed += frmSelectDocumentsToAssign_Closed;
            Closing += frmSelectDocumentsToAssign_Closing;
            Loaded += frmSelectDocumentsToAssign_Loaded;
            MouseDown += frmSelectDocumentsToAssign_MouseDown;
            SizeChanged += frmSelectDocumentsToAssign_SizeChanged;
            Cancelled = true;
            msPreviewDoc = "";
            moDocFolders = null;
            moMultiSelectDocFolders = null;
            moPreviouslyLoadedAdobes = new Dictionary<int, Process>();
            mbForSend = false;
            mnDialogLoaded = DateTime.Now.Ticks;

            InitializeComponent();
            mbForSend = bForSend;
            this.Title = "Select documents to Assign to this " + LabelHelper.GlobalCaseLabel;
            // Sets the Adobe viewer on the preview control type itself rather than on this
            // window's instance.
            KHPreviewControl.PreviewControl.AdobePreviewer = Globals.GetAdobeViewer();

            #region tmrIdleDialog

            if (mtIdleDialog != null)
            {
                try
                {
                    mtIdleDialog.Stop();
                }
                catch (Exception ex)
                {
                    // Nevermind?
                }

                try
                {
                    mtIdleDialog.Dispose();
                }
                catch (Exception ex)
                {
                    // Nevermind?
                }
                mtIdleDialog = null;
            }

            #endregion

            // Restores the saved zoom before the idle timer starts and subscribes to later zoom
            // changes so they are saved.
            SetPreviewPDFZoom();

            #region tmrIdleDialog

            // Backstop in case something bad happens, we will fire the ok button automatically to go ahead
            // it might be risky but maybe save something!
            mtIdleDialog = new System.Windows.Forms.Timer();

            mtIdleDialog.Interval = 900000; // 15 minutes.
            mtIdleDialog.Start();

            #endregion
        }

        #endregion

        #region Functions

        /// <summary>
        /// The sender's DataContext is read late-bound and cast to AttachmentEntry. A sender that
        /// is not bound to an entry throws, and the error is swallowed with no preview.
        /// </summary>
        private void PreviewClick(object sender, RoutedEventArgs e)
        {
            try
            {
                AttachmentEntry oAttachmentEntry =
                    (AttachmentEntry)Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(sender, null,
                        "DataContext", new object[] { }, null, null, null);

                SubmitPreview(oAttachmentEntry.FilePath);
            }
            catch (Exception ex)
            {
                // Not a problem
            }
        }

        /// <summary>
        /// Preview the selected document
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void lvDocuments_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // With several rows selected, only the first in SelectedItems is previewed.
            AttachmentEntry oAttachmentEntry = null;

            if (lvDocuments == null)
                return;
            if (lvDocuments.SelectedItems == null)
                return;
            if (lvDocuments.SelectedItems.Count == 0)
                return;

            try
            {
                oAttachmentEntry = (AttachmentEntry)lvDocuments.SelectedItems[0];
            }
            catch (Exception ex)
            {
                // Not a problem
                return;
            }

            try
            {
                SubmitPreview(oAttachmentEntry.FilePath);
            }
            catch (Exception ex)
            {
                // Not a problem
            }
        }

        /// <summary>
        /// Each call throws away any pending timer and starts a new 500 ms one, so only the last
        /// path requested within half a second is previewed. Example: clicking three rows 200 ms
        /// apart previews only the third, 500 ms after the last click.
        /// </summary>
        private void SubmitPreview(string sPreviewdoc)
        {
            if (msPreviewDoc != sPreviewdoc)
                msPreviewDoc = sPreviewdoc;

            if (tmrSelectionChanged != null)
            {
                tmrSelectionChanged.Enabled = false;
                tmrSelectionChanged = null;
            }

            tmrSelectionChanged = new System.Windows.Forms.Timer();
            tmrSelectionChanged.Interval = 500;
            tmrSelectionChanged.Enabled = true;
            tmrSelectionChanged.Start();
        }

        private void tmrSelectionChanged_Tick(object sender, System.EventArgs e)
        {
            // The timer is released before the preview call, so a new SubmitPreview made during a
            // slow preview gets its own timer.
            tmrSelectionChanged.Stop();
            tmrSelectionChanged.Enabled = false;
            tmrSelectionChanged = null;

            // The file type is the extension without its dot, in upper case: "Letter.pdf" gives
            // "PDF", and a name without an extension gives an empty string.
            pvPreview.PreviewFile("foo", msPreviewDoc, System.IO.Path.GetExtension(msPreviewDoc).Replace(".", "").ToUpper(), "", 0);
        }

        private void btnExpand_Click(object sender, RoutedEventArgs e)
        {
            if (grdOptions.Visibility == Visibility.Collapsed)
                grdOptions.Visibility = Visibility.Visible;
            else
                grdOptions.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Sets the left and the right grid widths
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void frmSelectDocumentsToAssign_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Recomputed on every resize because both widths depend on ActualWidth crossing 1000
            // pixels.
            gMain.ColumnDefinitions[0].Width = LeftGridWidth;
            gMain.ColumnDefinitions[1].Width = RightGridWidth;
        }

        private void dfControl_GetTreeView(KHDocFolderTree.DocFolderMaintenanceMode MaintenanceMode, string sKey, int iFolderID, ref System.Data.DataSet oDS)
        {
            // Hands the control the DataSet stored in Loaded by GetDocFolderTree, whatever mode,
            // key or folder it asks for; it is null if no handler filled it.
            oDS = moDocFolders;
        }

        private void tmrLoadDocFolders_Tick(object sender, System.EventArgs e)
        {
            // Acts once: the timer is stopped and released before the tree reload.
            if (tmrLoadDocFolders != null)
            {
                tmrLoadDocFolders.Stop();
                tmrLoadDocFolders.Enabled = false;
                tmrLoadDocFolders = null;
            }
            dfControl.ReloadTreeview();
        }

        private void dfControl_MultiSelectChanged()
        {
            moMultiSelectDocFolders = dfControl.MultiSelect;
        }

        /// <summary>
        /// Fires after 15 minutes unattended and confirms the dialog through DoOKClick. DoOKClick
        /// stops every timer first, so this fires only once.
        /// </summary>
        private void mtIdleDialog_Tick(object sender, System.EventArgs e)
        {
            DoOKClick();
        }

        private void pvPreview_ShowNextDocument()
        {

        }

        private void UncheckAttachmentClicked(object sender, RoutedEventArgs e)
        {
            #region if this is sending, check why they deselect the main document!

            // Only matters when sending, and only when the unticked entry is the main mail file.
            // The disclaimer is then opened about 100 ms later from mtMainMailItemDeselected_Tick,
            // not from this click handler.
            if (mbForSend == true)
            {
                AttachmentEntry oAttachmentEntry = null;

                try
                {
                    oAttachmentEntry = (AttachmentEntry)Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(sender, null, "datacontext", new object[] { }, null, null, null);
                }
                catch (Exception ex)
                {
                    // Not a problem
                }

                if (oAttachmentEntry != null)
                    if (oAttachmentEntry.IsMainMailFile == true)
                    {
                        // A second untick within 100 ms replaces the pending timer, so the
                        // disclaimer opens once.
                        if (mtMainMailItemDeselected != null)
                        {
                            try
                            {
                                mtMainMailItemDeselected.Stop();
                            }
                            catch (Exception ex)
                            {
                                // Not a problem
                            }

                            try
                            {
                                mtMainMailItemDeselected.Dispose();
                            }
                            catch (Exception ex)
                            {
                                // Not a problem
                            }
                        }

                        mtMainMailItemDeselected = new System.Windows.Forms.Timer();
                        mtMainMailItemDeselected.Interval = 100;
                        mtMainMailItemDeselected.Start();
                    }
            }
            #endregion
        }

        private void mtMainMailItemDeselected_Tick(object sender, System.EventArgs e)
        {
            try
            {
                mtMainMailItemDeselected.Stop();
            }
            catch (Exception ex)
            {
                // Not a problem
            }

            try
            {
                mtMainMailItemDeselected.Dispose();
            }
            catch (Exception ex)
            {
                // Not a problem
            }

            #region Check if we need to verify the user read the main disclaimer
            RegistryKey oKHOUTLRegKey = Globals.GetKHOUTLRegistryKey();
            // Once the user has acknowledged the main-mail disclaimer, stored as the exact string
            // "True", it is not shown again for any later dialog. Closing it without ticking the
            // box means it appears again next time.
            if ((string)oKHOUTLRegKey.GetValue("SendWithOptionsDeselectReadAndUnderstood", "False") == "True")
                return;

            ReadAndUnderstoodDialog oSendDisclaimer = null;
            oSendDisclaimer = new ReadAndUnderstoodDialog();

            oSendDisclaimer.Owner = Window.GetWindow(this);
            oSendDisclaimer.ShowDialog();
            if (oSendDisclaimer.ReadAndUnderstood == true)
            {
                oKHOUTLRegKey.SetValue("SendWithOptionsDeselectReadAndUnderstood", "True");
                oKHOUTLRegKey.SetValue("SendWithOptionsDeselectReadAndUnderstoodDate", DateTime.Now.ToString("yyyy-MM-dd"));
                Globals.DoAskToLog(
                            Microsoft.VisualBasic.Information.TypeName(Window.GetWindow(this)),
                            "User checked Read and Understook message on Deselecting Main Email Document");
            }
            oSendDisclaimer = null;
            #endregion
        }

        // PDF Zoom settings from within the PDF viewer itself
        private void PDFZoomSettingChanged()
        {
            // The fit-to-width flag is always saved, and the zoom factor only when it is non-zero,
            // so a factor of 0 leaves the previous factor in the registry.
            RegistryKey oKHOUTLRegKey = Globals.GetKHOUTLRegistryKey();
            oKHOUTLRegKey.SetValue("frmSelectDocumentsToAssignZoomFit", pvPreview.PDFFitToWidth.ToString());
            if (pvPreview.PDFZoomFactor != 0)
                oKHOUTLRegKey.SetValue("frmSelectDocumentsToAssignZoomFactor", pvPreview.PDFZoomFactor.ToString());
        }

        /// <summary>
        /// Fit to width defaults to true when the value is missing, unreadable or unparsable. The
        /// zoom factor is only read when fit to width is false. Example: "False" with factor "150"
        /// opens at 150, and "False" with factor "0" or an unparsable factor falls back to fit to
        /// width.
        /// </summary>
        private void SetPreviewPDFZoom()
        {
            RegistryKey oKHOUTLRegKey = Globals.GetKHOUTLRegistryKey();

            bool bResult = true;
            try
            {
                // A value that bool.TryParse cannot read keeps fit to width.
                if (bool.TryParse(oKHOUTLRegKey.GetValue("frmSelectDocumentsToAssignZoomFit", "True").ToString(), out bResult))
                    pvPreview.PDFFitToWidth = bResult;
                else
                {
                    bResult = true;
                    pvPreview.PDFFitToWidth = bResult;
                }
            }
            catch
            {
                // Not a problem
                bResult = true;
                pvPreview.PDFFitToWidth = bResult;
            }

            if (bResult == false)
            {
                double dZoomResult = 100.0;
                try
                {
                    if (double.TryParse(oKHOUTLRegKey.GetValue("frmSelectDocumentsToAssignZoomFactor", "100").ToString(), out dZoomResult))
                    {
                        if (dZoomResult != 0)
                            pvPreview.PDFZoomFactor = dZoomResult;
                        else
                            pvPreview.PDFFitToWidth = true;
                    }
                    else
                        pvPreview.PDFFitToWidth = true;
                }
                catch
                {
                    // Not a problem
                    pvPreview.PDFFitToWidth = true;
                }
            }

            // Subscribed once, from the constructor, so each zoom change in the viewer is written
            // back by PDFZoomSettingChanged.
            pvPreview.PDFZoomSettingChanged += PDFZoomSettingChanged;
        }
        #endregion

        #endregion
        #endregion
    }
}
