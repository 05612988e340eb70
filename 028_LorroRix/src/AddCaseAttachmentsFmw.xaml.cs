/*
 * Runs a WPF dialog where the user picks attachments from a case's document list and sends them to
 * the host one at a time through the AttachDocument event, optionally converting each to PDF
 * first. Filtering, search, sorting, email exclusions and the folder tree are not applied here:
 * the window only records Search, Sorting, EmailExclusions and the Selected flags on the filter
 * items, then raises CriteriaChanged so the host can refresh the bound collections. Selecting rows
 * queues a preview through a 500 ms one-shot WinForms timer, and almost every user action stops
 * and drops that timer first so a stale preview cannot fire. colDocumentClasses and
 * colDocumentTypes must be set before the window loads, because the filter processing enumerates
 * them. Window size, folder pin and PDF zoom settings are read from and written back to the
 * registry key from Globals.
 */
using KHButtons;
using MelteZo;
using KHDocFolderTree;
using GarlaZo;
using KHPreviewControl;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace LorroRix
{
    [DesignerGenerated()]
    public partial class AddCaseAttachmentsFmw : Window
    {
        #region "Automatic Designer Stuff"

        /// <summary>
        /// Tick count taken in the constructor; the Closed handler subtracts it from the closing
        /// time to measure how long the dialog stayed open.
        /// </summary>
        private long mnDialogLoaded;

        private void AddCaseAttachmentsFmw_Closed(object sender, EventArgs e)
        {
            // DateTime ticks are 100 ns units, so a dialog open for 3 minutes gives a difference
            // of 1,800,000,000 ticks, TotalMinutes of 3, and a log request because 3 > 2.
            long lnNow = DateTime.Now.Ticks;
            TimeSpan ts = new TimeSpan(lnNow - mnDialogLoaded);
            if (ts.TotalMinutes > 2d)
                Globals.DoAskToLog(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(this), "Dialog ignored for " + ts.TotalMinutes.ToString() + " minutes", null);
        }

        /// <summary>
        /// Runs before the window goes away: saves the maximized flag, drops any pending preview so
        /// its tick cannot reach a closing window, and clears the preview control.
        /// </summary>
        private void AddCaseAttachmentsFmw_Closing(object sender, CancelEventArgs e)
        {
            // Saved first so the maximized state is recorded even if a later step throws.
            SaveWindowState();
            // close down so we do not have the document open
            if (tmrSelectionChanged is object)
            {
                tmrSelectionChanged.Stop();
                tmrSelectionChanged = null;
            }

            msPreviewTemp = "about:blank";
            pvPreview.Clear();
            // Pumps pending WinForms messages so the preview control can process the clear before
            // the window is torn down.
            System.Windows.Forms.Application.DoEvents();
        }

        private bool gbHeaderDoubleClicked = false;
        private long mnLastHeaderLeftButtonUp = 0;

        #endregion "Automatic Designer Stuff"

        #region "Public variables"

        /// <summary>
        /// Backing field for the one-shot timer that ShowFolders starts to reload the folder tree.
        /// </summary>
        private System.Windows.Forms.Timer tmrLoadDocFolders_backing;
        /// <summary>
        /// The setter detaches the Tick handler from the old timer and attaches it to the new one,
        /// so assigning null also unsubscribes. Removing a freshly built delegate works because
        /// delegates compare equal when they share target and method. Synchronized makes concurrent
        /// sets take a lock on this instance.
        /// </summary>
        private System.Windows.Forms.Timer tmrLoadDocFolders
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler EventHandler_tmrLoadDocFolders_tmrLoadDocFolders_Tick = new EventHandler(tmrLoadDocFolders_Tick);
                if (tmrLoadDocFolders_backing != null)
                    tmrLoadDocFolders_backing.Tick -= EventHandler_tmrLoadDocFolders_tmrLoadDocFolders_Tick;
                tmrLoadDocFolders_backing = value;
                if (tmrLoadDocFolders_backing != null)
                    tmrLoadDocFolders_backing.Tick += EventHandler_tmrLoadDocFolders_tmrLoadDocFolders_Tick;
            }
            get
            {
                return tmrLoadDocFolders_backing;
            }
        }

        /// <summary>
        /// Folder tree data: null until ShowFolders asks the host for it through GetDocFolderTree,
        /// then handed back unchanged to dfControl by dfControl_GetTreeView.
        /// </summary>
        private DataSet moDocFolders;

        private bool _Cancelled;
        /// <summary>
        /// The Done button and the close that follows an attach both set this to true, so it is
        /// true after either of those paths; closing the window any other way leaves it unchanged.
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
        /// Bound to the class filter popup list; the popup edits each item's Selected flag, and
        /// ProcessClassFilter reads those flags.
        /// </summary>
        private List<DocumentClass> _colDocumentClasses;
        public List<DocumentClass> colDocumentClasses
        {
            get
            {
                return _colDocumentClasses;
            }
            set
            {
                _colDocumentClasses = value;
            }
        }

        /// <summary>
        /// Bound to the type filter popup list; ProcessTypeFilter and the clear-search button read
        /// and reset the Selected flags on these items.
        /// </summary>
        private List<CaseDocumentType> _colDocumentTypes;
        public List<CaseDocumentType> colDocumentTypes
        {
            get
            {
                return _colDocumentTypes;
            }
            set
            {
                _colDocumentTypes = value;
            }
        }

        /// <summary>
        /// Items shown in the main document list; AttachDocuments and DoSelectionChanged cast the
        /// list's selected items back to CaseAttachment.
        /// </summary>
        private List<CaseAttachment> _colAttachments;
        public List<CaseAttachment> colAttachments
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

        private string _CaseRef;
        public string CaseRef
        {
            get
            {
                return _CaseRef;
            }
            set
            {
                _CaseRef = value;
            }
        }

        private string _CaseDesc;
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
        /// Set from the email combo box index: 0 or any unknown index gives "", 1 gives "O", 2
        /// gives "A".
        /// </summary>
        private string _EmailExclusions;
        public string EmailExclusions
        {
            get
            {
                return _EmailExclusions;
            }
            set
            {
                _EmailExclusions = value;
            }
        }

        /// <summary>
        /// Updated only by the Go button, Enter, Escape, Delete on an empty box and the clear
        /// button, so typing alone does not change the criteria.
        /// </summary>
        private string _Search;
        public string Search
        {
            get
            {
                return _Search;
            }
            set
            {
                _Search = value;
            }
        }

        private object _oMailItem;
        public object oMailItem
        {
            get
            {
                return _oMailItem;
            }
            set
            {
                _oMailItem = value;
            }
        }

        /// <summary>
        /// Event CriteriaChanged
        /// </summary>
        #region "CriteriaChanged"
        public delegate void CriteriaChangedEventHandler();
        private CriteriaChangedEventHandler CriteriaChangedEvent;
        /// <summary>
        /// Lock-free subscription: reads the current delegate, combines the new handler into it,
        /// and swaps it in with CompareExchange only if no other thread changed the field
        /// meanwhile. If another thread did, the loop retries with the value it found.
        /// </summary>
        public event CriteriaChangedEventHandler CriteriaChanged
        {
            add
            {
                CriteriaChangedEventHandler CriteriaChangedEventHandler = CriteriaChangedEvent;
                CriteriaChangedEventHandler oldHandler;
                do
                {
                    oldHandler = CriteriaChangedEventHandler;
                    CriteriaChangedEventHandler newHandler = (CriteriaChangedEventHandler)Delegate.Combine(oldHandler, value);
                    // CompareExchange returns the value that was in the field; if it differs from
                    // oldHandler, another thread changed the field between the read and the swap,
                    // so the loop repeats.
                    CriteriaChangedEventHandler = Interlocked.CompareExchange(ref CriteriaChangedEvent, newHandler, oldHandler);
                }
                while (CriteriaChangedEventHandler != oldHandler);
            }

            remove
            {
                // Removal uses the same compare-and-swap retry; removing a handler that was never
                // added leaves the delegate unchanged.
                CriteriaChangedEventHandler CriteriaChangedEventHandler = CriteriaChangedEvent;
                CriteriaChangedEventHandler oldHandler;
                do
                {
                    oldHandler = CriteriaChangedEventHandler;
                    CriteriaChangedEventHandler newHandler = (CriteriaChangedEventHandler)Delegate.Remove(oldHandler, value);
                    CriteriaChangedEventHandler = Interlocked.CompareExchange(ref CriteriaChangedEvent, newHandler, oldHandler);
                }
                while (CriteriaChangedEventHandler != oldHandler);
            }
        }

        #endregion

        /// <summary>
        /// Event GetDocFolderTree
        /// </summary>
        #region "GetDocFolderTree"
        public delegate void GetDocFolderTreeEventHandler(string sMatter, ref DataSet oDS);
        /// <summary>
        /// Raised by ShowFolders with CaseRef; the handler fills the DataSet by ref into
        /// moDocFolders.
        /// </summary>
        private GetDocFolderTreeEventHandler GetDocFolderTreeEvent;
        /// <summary>
        /// Same compare-and-swap subscription pattern as CriteriaChanged.
        /// </summary>
        public event GetDocFolderTreeEventHandler GetDocFolderTree
        {
            add
            {
                GetDocFolderTreeEventHandler GetDocFolderTreeEventHandler = GetDocFolderTreeEvent;
                GetDocFolderTreeEventHandler oldHandler;
                do
                {
                    oldHandler = GetDocFolderTreeEventHandler;
                    GetDocFolderTreeEventHandler newHandler = (GetDocFolderTreeEventHandler)Delegate.Combine(oldHandler, value);
                    GetDocFolderTreeEventHandler = Interlocked.CompareExchange(ref GetDocFolderTreeEvent, newHandler, oldHandler);
                }
                while (GetDocFolderTreeEventHandler != oldHandler);
            }

            remove
            {
                GetDocFolderTreeEventHandler GetDocFolderTreeEventHandler = GetDocFolderTreeEvent;
                GetDocFolderTreeEventHandler oldHandler;
                do
                {
                    oldHandler = GetDocFolderTreeEventHandler;
                    GetDocFolderTreeEventHandler newHandler = (GetDocFolderTreeEventHandler)Delegate.Remove(oldHandler, value);
                    GetDocFolderTreeEventHandler = Interlocked.CompareExchange(ref GetDocFolderTreeEvent, newHandler, oldHandler);
                }
                while (GetDocFolderTreeEventHandler != oldHandler);
            }
        }

        #endregion

        /// <summary>
        /// Event DocPreview
        /// </summary>
        #region "DocPreview"
        public delegate void DocPreviewEventHandler(int nTrackReference);
        /// <summary>
        /// Raised by DoSelectionChanged with the track reference of each row that has just been
        /// added to the selection.
        /// </summary>
        private DocPreviewEventHandler DocPreviewEvent;
        /// <summary>
        /// Same compare-and-swap subscription pattern as CriteriaChanged.
        /// </summary>
        public event DocPreviewEventHandler DocPreview
        {
            add
            {
                DocPreviewEventHandler DocPreviewEventHandler = DocPreviewEvent;
                DocPreviewEventHandler oldHandler;
                do
                {
                    oldHandler = DocPreviewEventHandler;
                    DocPreviewEventHandler newHandler = (DocPreviewEventHandler)Delegate.Combine(oldHandler, value);
                    DocPreviewEventHandler = Interlocked.CompareExchange(ref DocPreviewEvent, newHandler, oldHandler);
                }
                while (DocPreviewEventHandler != oldHandler);
            }

            remove
            {
                DocPreviewEventHandler DocPreviewEventHandler = DocPreviewEvent;
                DocPreviewEventHandler oldHandler;
                do
                {
                    oldHandler = DocPreviewEventHandler;
                    DocPreviewEventHandler newHandler = (DocPreviewEventHandler)Delegate.Remove(oldHandler, value);
                    DocPreviewEventHandler = Interlocked.CompareExchange(ref DocPreviewEvent, newHandler, oldHandler);
                }
                while (DocPreviewEventHandler != oldHandler);
            }
        }

        #endregion

        /// <summary>
        /// Returns 0 when no folder is selected, otherwise the id of the folder selected in the
        /// tree control.
        /// </summary>
        public int DocFolderID
        {
            get
            {
                if (dfControl.SelectedFolder is null)
                    return 0;
                else
                            return dfControl.SelectedFolder.id;
            }
        }

        /// <summary>
        /// Reset to false at the start of each attach and passed by ref to the PDF conversion,
        /// which can set it; tCloseMe_Tick reads it to decide whether to end "winword" processes in
        /// this session.
        /// </summary>
        private bool mbKillWord = false;
        private string _msTempFolder;
        /// <summary>
        /// Copied into PDFConverter's static msTempFolder before every conversion in
        /// AttachDocuments.
        /// </summary>
        public string msTempFolder
        {
            get
            {
                return _msTempFolder;
            }
            set
            {
                _msTempFolder = value;
            }
        }


        private object _InspectorObj;
        public object InspectorObj
        {
            get
            {
                return _InspectorObj;
            }
            set
            {
                _InspectorObj = value;
            }
        }


        /// <summary>
        /// Event AttachDocument
        /// </summary>
        #region "AttachDocument"
        public delegate void AttachDocumentEventHandler(int nTrackReference, int nDocFolderID, string strFilePath, string strUNCFilePath, string strDocument, string strExtension, bool bConvertToPDF, bool bIncludeTrackChanges, int nLinkToFileOption, bool bRemoveTrackReference);
        /// <summary>
        /// Raised once for each selected attachment. The arguments carry either the original paths
        /// or the converted file's path, along with the checkbox states and the link option index.
        /// </summary>
        private AttachDocumentEventHandler AttachDocumentEvent;
        /// <summary>
        /// Same compare-and-swap subscription pattern as CriteriaChanged.
        /// </summary>
        public event AttachDocumentEventHandler AttachDocument
        {
            add
            {
                AttachDocumentEventHandler AttachDocumentEventHandler = AttachDocumentEvent;
                AttachDocumentEventHandler oldHandler;
                do
                {
                    oldHandler = AttachDocumentEventHandler;
                    AttachDocumentEventHandler newHandler = (AttachDocumentEventHandler)Delegate.Combine(oldHandler, value);
                    AttachDocumentEventHandler = Interlocked.CompareExchange(ref AttachDocumentEvent, newHandler, oldHandler);
                }
                while (AttachDocumentEventHandler != oldHandler);
            }

            remove
            {
                AttachDocumentEventHandler AttachDocumentEventHandler = AttachDocumentEvent;
                AttachDocumentEventHandler oldHandler;
                do
                {
                    oldHandler = AttachDocumentEventHandler;
                    AttachDocumentEventHandler newHandler = (AttachDocumentEventHandler)Delegate.Remove(oldHandler, value);
                    AttachDocumentEventHandler = Interlocked.CompareExchange(ref AttachDocumentEvent, newHandler, oldHandler);
                }
                while (AttachDocumentEventHandler != oldHandler);
            }
        }

        #endregion

        /// <summary>
        /// Initial values only: Loaded copies them into the checkboxes, and nothing shown here
        /// copies the checkbox state back.
        /// </summary>
        public bool ConvertToPDF { get; set; }
        public bool IncludeTrackChanges { get; set; }

        #endregion

        #region "Class Local Variables"

        /// <summary>
        /// The last values passed to SubmitPreview; the preview timer's tick reads these fields
        /// rather than the current selection.
        /// </summary>
        private string msPreviewDoc = "";
        private string msPreviewUNC = "";
        private string msPreviewTemp = "";
        private int mnPreviewTrackReference = 0;

        private Dictionary<int, Process> moPreviouslyLoadedAdobes;

        /// <summary>
        /// Debounce timer for the preview. SubmitPreview replaces it with a new 500 ms timer, and
        /// the tick disposes it, so at most one preview runs per burst of selection changes.
        /// </summary>
        private System.Windows.Forms.Timer tmrSelectionChanged_backing;
        /// <summary>
        /// Same detach/attach setter as tmrLoadDocFolders; setting null unhooks
        /// tmrSelectionChanged_Tick from the old timer.
        /// </summary>
        private System.Windows.Forms.Timer tmrSelectionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler EventHandler_tmrSelectionChanged_tmrSelectionChanged_Tick = new EventHandler(tmrSelectionChanged_Tick);
                if (tmrSelectionChanged_backing != null)
                    tmrSelectionChanged_backing.Tick -= EventHandler_tmrSelectionChanged_tmrSelectionChanged_Tick;
                tmrSelectionChanged_backing = value;
                if (tmrSelectionChanged_backing != null)
                    tmrSelectionChanged_backing.Tick += EventHandler_tmrSelectionChanged_tmrSelectionChanged_Tick;
            }
            get
            {
                return tmrSelectionChanged_backing;
            }
        }

        /// <summary>
        /// Holds cbEmails once Loaded assigns it. The setter wires SelectionChanged, so changes
        /// made to the combo box before the window loads do not raise CriteriaChanged.
        /// </summary>
        private ComboBox oEmailExclusions_backing;
        private ComboBox oEmailExclusions
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                SelectionChangedEventHandler SelectionChangedEventHandler_oEmailExclusions_SelectionChanged = new SelectionChangedEventHandler(oEmailExclusions_SelectionChanged);
                if (oEmailExclusions_backing != null)
                    oEmailExclusions_backing.SelectionChanged -= SelectionChangedEventHandler_oEmailExclusions_SelectionChanged;
                oEmailExclusions_backing = value;
                if (oEmailExclusions_backing != null)
                    oEmailExclusions_backing.SelectionChanged += SelectionChangedEventHandler_oEmailExclusions_SelectionChanged;
            }
            get
            {
                return oEmailExclusions_backing;
            }
        }

        private bool mbUseDocFolders;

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
        /// Sort code as a string: "0" means unsorted, and "1" to "10" pick a column and direction
        /// as mapped in SetSortButtonVisibility.
        /// </summary>
        private string msSorting;
        /// <summary>
        /// The setter also refreshes the sort arrows, so it can only be used after
        /// InitializeComponent has created the buttons. The constructor writes msSorting directly
        /// for that reason.
        /// </summary>
        public string Sorting
        {
            get
            {
                return msSorting;
            }
            set
            {
                msSorting = value;
                SetSortButtonVisibility();
            }
        }
        #endregion

        #region "Class Events"
        /// <summary>
        /// Applies the initial options and stored window state, binds the lists, and sets up the
        /// folder panel. ProcessTypeFilter enumerates colDocumentTypes and raises CriteriaChanged
        /// once here.
        /// </summary>
        private void AddCaseAttachmentsFmw_Loaded(object sender, RoutedEventArgs e)
        {
            var regKey = Globals.GetKHOUTLRegistryKey();

            this.cbConvertToPDF.IsChecked = this.ConvertToPDF;
            this.cbIncludeTrackChanges.IsChecked = this.IncludeTrackChanges;

            // Only the exact string "yes" maximizes; a missing value falls back to "no" and leaves
            // the normal state.
            if (Conversions.ToString(regKey.GetValue("AddCaseAttachments_maximized", "no")) == "yes")
                this.WindowState = WindowState.Maximized;

            lblCaseCode.Text = CaseRef;
            lblCaseDesc.Text = CaseDesc;

            // Binding must come before ProcessTypeFilter so the type list shows the collection
            // whose flags that call reads.
            UpdateContent(); // this first subroutine call seems to set the values into the databinding
            ProcessTypeFilter();
            // Assigning through the property hooks oEmailExclusions_SelectionChanged to cbEmails.
            oEmailExclusions = cbEmails;

            if (mbUseDocFolders)
            {
                gDocFolderGrid.Visibility = Visibility.Visible;
                // A stored "on" starts with the folder panel pinned open and loads the tree at
                // once; otherwise the tree loads the first time the mouse enters the collapsed
                // folder strip.
                if (Conversions.ToString(regKey.GetValue("AddCaseAttachments_folderpin", "off")) == "on")
                {
                    gFoldersPinOn.Visibility = Visibility.Visible;
                    gFoldersPinOff.Visibility = Visibility.Collapsed;
                    ShowFolders();
                }
            }
            else
            {
                gDocFolderGrid.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Writes "yes" or "no", the same values Loaded compares against when the dialog next
        /// opens.
        /// </summary>
        private void SaveWindowState()
        {
            var regKey = Globals.GetKHOUTLRegistryKey();
            if (this.WindowState == WindowState.Maximized)
                regKey.SetValue("AddCaseAttachments_maximized", "yes", Microsoft.Win32.RegistryValueKind.String);
            else
                regKey.SetValue("AddCaseAttachments_maximized", "no", Microsoft.Win32.RegistryValueKind.String);
        }

        /// <summary>
        /// Rebinds all three lists to the current collection references; the host can call it after
        /// replacing any of those collections.
        /// </summary>
        public void UpdateContent()
        {
            // this gets a lot of stuff re-updated, but it is at least better than every stinking control being named after a datasource and keeping all these things separated out
            this.lvClassFilter.ItemsSource = colDocumentClasses;
            this.lvTypeFilter.ItemsSource = colDocumentTypes;
            this.lvCaseDocuments.ItemsSource = colAttachments;
        }
        /// <summary>
        /// Any click on the window background closes an open filter popup and applies it, unless a
        /// child has already marked the event handled.
        /// </summary>
        private void AddCaseAttachmentsFmw_MouseDown(object sender, MouseButtonEventArgs e)
        {
            LeavePopups();
        }

        private void AddCaseAttachmentsFmw_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            LeavePopups();
        }

        private void AddCaseAttachmentsFmw_LocationChanged(object sender, EventArgs e)
        {
            LeavePopups();
        }

        /// <summary>
        /// Cancels any pending preview, then closes whichever filter popup is open and applies it.
        /// Each filter is processed, and CriteriaChanged raised, only when its popup was actually
        /// open.
        /// </summary>
        public void LeavePopups()
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                // Assigning null through the property also removes the Tick handler from the old
                // timer.
                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            if (poClass.IsOpen)
            {
                poClass.IsOpen = false;
                ProcessClassFilter();
            }

            if (poType.IsOpen)
            {
                poType.IsOpen = false;
                ProcessTypeFilter();
            }
        }

        /// <summary>
        /// Subscribes the window's own events, sets criteria defaults, builds the controls, and
        /// replaces the word "Case" in the title texts with the label passed in.
        /// </summary>
        public AddCaseAttachmentsFmw(string sCaseLabel, bool bFileSharingEnabled)
        {
            Closed += AddCaseAttachmentsFmw_Closed;
            Closing += AddCaseAttachmentsFmw_Closing;
            Loaded += AddCaseAttachmentsFmw_Loaded;
            MouseDown += AddCaseAttachmentsFmw_MouseDown;
            SizeChanged += AddCaseAttachmentsFmw_SizeChanged;
            LocationChanged += AddCaseAttachmentsFmw_LocationChanged;

            // moDocFolders starts null, so the tree control gets no data until ShowFolders has
            // asked the host.
            moDocFolders = null;

            CaseRef = "";
            CaseDesc = "";
            EmailExclusions = "";
            Search = "";
            // Written to the field, not the property, because the sort buttons do not exist before
            // InitializeComponent.
            msSorting = "0";
            InspectorObj = null;

            msPreviewDoc = "";
            msPreviewUNC = "";
            mnPreviewTrackReference = 0;

            moPreviouslyLoadedAdobes = new Dictionary<int, Process>();
            // Taken before InitializeComponent, so the time the Closed handler measures includes
            // building the window.
            mnDialogLoaded = DateTime.Now.Ticks;
            InitializeComponent();

            // Static property, so it affects every PreviewControl instance, not just this
            // window's.
            KHPreviewControl.PreviewControl.AdobePreviewer = Globals.GetAdobeViewer();

            // fixup titles
            Title = Title.Replace("Case", sCaseLabel);
            // string.Replace changes every occurrence: a text "Select Case" with the label
            // "Matter" becomes "Select Matter".
            tbSelectedCase.Text = tbSelectedCase.Text.Replace("Case", sCaseLabel);

            this.dfControl.FileSharingEnabled = bFileSharingEnabled;
            // When the global protected-mode flag is set, the empty dictionary is replaced by the
            // process map from Globals.
            if (Globals.IsAdobeProtectedModeEnabled)
                moPreviouslyLoadedAdobes = Globals.MyCurrentAdobeProcesses;

            // Must come after InitializeComponent because it reads and sets pvPreview.
            SetPreviewPDFZoom();
        }

        /// <summary>
        /// Shows the "filtered" variant of the class button when at least one class item is
        /// selected, otherwise the plain one, then raises CriteriaChanged. For three classes with
        /// one selected, the filtered button becomes visible. A null collection throws here.
        /// </summary>
        private void ProcessClassFilter()
        {
            bool bFiltered = false;
            foreach (DocumentClass oDC in colDocumentClasses)
            {
                if (oDC.Selected)
                    bFiltered = true;
            }

            if (bFiltered)
            {
                btnFilterClass.Visibility = Visibility.Hidden;
                btnFilteredClass.Visibility = Visibility.Visible;
            }
            else
            {
                btnFilteredClass.Visibility = Visibility.Hidden;
                btnFilterClass.Visibility = Visibility.Visible;
            }

            CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;

            if (CriteriaChangedEventEvent is object)
                CriteriaChangedEventEvent();
        }

        /// <summary>
        /// Same logic as ProcessClassFilter for the type list: any selected type switches to the
        /// filtered button, none restores the plain button, and CriteriaChanged is raised either
        /// way.
        /// </summary>
        private void ProcessTypeFilter()
        {
            bool bFiltered = false;
            foreach (CaseDocumentType oCDT in colDocumentTypes)
            {
                if (oCDT.Selected)
                    bFiltered = true;
            }

            if (bFiltered)
            {
                btnFilterType.Visibility = Visibility.Hidden;
                btnFilteredType.Visibility = Visibility.Visible;
            }
            else
            {
                btnFilteredType.Visibility = Visibility.Hidden;
                btnFilterType.Visibility = Visibility.Visible;
            }

            CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;
            if (CriteriaChangedEventEvent is object)
                CriteriaChangedEventEvent();
        }
        /// <summary>
        /// Toggles the class popup. It first closes and applies an open type popup so only one
        /// popup is open at a time, and closing the class popup applies its selection.
        /// </summary>
        private void btnFilterClass_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            if (poType.IsOpen)
            {
                poType.IsOpen = false; // close the type popup if it is open
                ProcessTypeFilter();
            }
            // toggle
            if (poClass.IsOpen)
            {
                poClass.IsOpen = false;
                ProcessClassFilter();
            }
            else
            {
                poClass.IsOpen = true;
            }

            // Marks the Click handled so it does not bubble further up the element tree.
            e.Handled = true;
        }

        /// <summary>
        /// Mirror of btnFilterClass_Click for the type popup: closes and applies the class popup
        /// first, then toggles the type popup.
        /// </summary>
        private void btnFilterType_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            if (poClass.IsOpen)
            {
                poClass.IsOpen = false; // close the class popup if it is open
                ProcessClassFilter();
            }
            // toggle
            if (poType.IsOpen)
            {
                poType.IsOpen = false;
                ProcessTypeFilter();
            }
            else
            {
                poType.IsOpen = true;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Copies the search box text into Search and notifies the host; an empty box gives an
        /// empty Search.
        /// </summary>
        private void btnGoSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            this.Search = this.txtSearch.Text;

            CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;
            if (CriteriaChangedEventEvent is object)
                CriteriaChangedEventEvent();
        }

        /// <summary>
        /// Resets every criterion: search text, all class and type selections, and the filter
        /// button states. CriteriaChanged is raised once inside ProcessTypeFilter and again at the
        /// end, so handlers run twice per clear.
        /// </summary>
        private void btnClearSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            txtSearch.Text = "";
            this.Search = "";

            foreach (DocumentClass oDC in colDocumentClasses)
                oDC.Selected = false;
            foreach (CaseDocumentType oCDT in colDocumentTypes)
                oCDT.Selected = false;

            // Setting the source to null and back makes the list regenerate its item containers
            // from the objects whose flags were just cleared.
            this.lvTypeFilter.ItemsSource = null;
            this.lvTypeFilter.ItemsSource = colDocumentTypes;
            ProcessTypeFilter();
            this.lvClassFilter.ItemsSource = null;
            this.lvClassFilter.ItemsSource = colDocumentClasses;

            // Set directly because ProcessClassFilter is not called here; after the clear these
            // are the states both Process methods would choose.
            btnFilteredType.Visibility = Visibility.Hidden;
            btnFilterType.Visibility = Visibility.Visible;
            btnFilteredClass.Visibility = Visibility.Hidden;
            btnFilterClass.Visibility = Visibility.Visible;

            CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;

            if (CriteriaChangedEventEvent is object)
                CriteriaChangedEventEvent();
        }

        /// <summary>
        /// Enter applies the box text, Escape clears it, and Delete notifies only when the box is
        /// already empty. For example, deleting the last character of "a" with Delete leaves "", so
        /// Search becomes "" and the host is told. Backspace is not handled.
        /// </summary>
        private void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                try
                {
                    if (tmrSelectionChanged is object)
                    {
                        try
                        {
                            tmrSelectionChanged.Stop();
                        }
                        catch (Exception ex)
                        {
                        }

                        try
                        {
                            tmrSelectionChanged.Enabled = false;
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    tmrSelectionChanged = null;
                }
                catch (Exception ex)
                {
                }

                this.Search = this.txtSearch.Text;

                CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;
                if (CriteriaChangedEventEvent is object)
                    CriteriaChangedEventEvent();
            }
            else if (e.Key == Key.Escape)
            {
                try
                {
                    if (tmrSelectionChanged is object)
                    {
                        try
                        {
                            tmrSelectionChanged.Stop();
                        }
                        catch (Exception ex)
                        {
                        }

                        try
                        {
                            tmrSelectionChanged.Enabled = false;
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    tmrSelectionChanged = null;
                }
                catch (Exception ex)
                {
                }

                txtSearch.Text = "";
                this.Search = "";

                CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;
                if (CriteriaChangedEventEvent is object)
                    CriteriaChangedEventEvent();
            }
            else if (e.Key == Key.Delete)
            {
                try
                {
                    if (tmrSelectionChanged is object)
                    {
                        try
                        {
                            tmrSelectionChanged.Stop();
                        }
                        catch (Exception ex)
                        {
                        }

                        try
                        {
                            tmrSelectionChanged.Enabled = false;
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    tmrSelectionChanged = null;
                }
                catch (Exception ex)
                {
                }

                // string.Empty ?? "" is just "", so this tests for an empty box, treating a null
                // Text as empty.
                if ((txtSearch.Text ?? "") == (string.Empty ?? ""))
                {
                    this.Search = "";
                    CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;
                    if (CriteriaChangedEventEvent is object)
                        CriteriaChangedEventEvent();
                }
            }
        }


        private void btnAttach_Click(object sender, RoutedEventArgs e)
        {
            AttachDocuments();
        }

        /// <summary>
        /// Timer that closes the window shortly after an attach; same detach/attach setter pattern,
        /// with tCloseMe_Tick as the handler.
        /// </summary>
        private DispatcherTimer tCloseMe_backing;
        private DispatcherTimer tCloseMe
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler EventHandler_tCloseMe_tCloseMe_Tick = new EventHandler(tCloseMe_Tick);
                if (tCloseMe_backing != null)
                    tCloseMe_backing.Tick -= EventHandler_tCloseMe_tCloseMe_Tick;
                tCloseMe_backing = value;
                if (tCloseMe_backing != null)
                    tCloseMe_backing.Tick += EventHandler_tCloseMe_tCloseMe_Tick;
            }
            get
            {
                return tCloseMe_backing;
            }
        }

        /// <summary>
        /// Sends each selected row to the host through AttachDocument, converting it to PDF first
        /// when the checkbox is ticked, then schedules the close. An exception in the loop stops
        /// the remaining rows, but the close is still scheduled.
        /// </summary>
        private void AttachDocuments()
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            mbKillWord = false;

            try
            {
                // Stays 0 when there is no tree control, no selected folder, or a selected folder
                // whose id is 0.
                int nDocFolderID = 0;
                if (dfControl is object)
                {
                    if (dfControl.SelectedFolder is object)
                    {
                        if (dfControl.SelectedFolder.id != 0)
                            nDocFolderID = dfControl.SelectedFolder.id;
                    }
                }

                foreach (CaseAttachment oCA in lvCaseDocuments.SelectedItems)
                {
                    bool bConvertedToPDF = false;
                    string sPath;

                    // GetValueOrDefault treats an indeterminate (null) checkbox as unchecked.
                    if (cbConvertToPDF.IsChecked.GetValueOrDefault())
                    {
                        BusyOrNot.SetBusy();

                        // Static field, so it is set before each conversion so the converter uses
                        // this window's folder.
                        PDFConverter.msTempFolder = msTempFolder;

                        sPath = string.Empty;
                        try
                        {
                            // The converter returns the new file path and may set mbKillWord
                            // through the ref argument; any exception is turned into an empty
                            // path, which skips the path swap below.
                            sPath = PDFConverter.ConvertToPDF(Dispatcher, Conversions.ToInteger(oCA.TrackReference), 0, (bool)cbIncludeTrackChanges.IsChecked, ref mbKillWord);
                        }
                        catch (Exception ex)
                        {
                            sPath = string.Empty;
                        }

                        // On success the attachment object itself is changed to point at the
                        // converted file, so the event below carries the new path in both path
                        // arguments.
                        if (!string.IsNullOrEmpty(sPath))
                        {
                            oCA.FilePath = sPath;
                            oCA.UNCFilePath = sPath;
                            // Compared in lower case, so a returned "Report.PDF" yields ".pdf" and
                            // sets Extension to "pdf". A non-PDF result keeps the old extension
                            // but still counts as converted.
                            if ((Path.GetExtension(sPath).ToLower() ?? "") == (".pdf" ?? ""))
                                oCA.Extension = "pdf";
                            bConvertedToPDF = true;
                        }
                    }

                    AttachDocumentEventHandler AttachDocumentEventEvent = AttachDocumentEvent;
                    if (AttachDocumentEventEvent != null)
                        AttachDocumentEventEvent(Conversions.ToInteger(oCA.TrackReference), nDocFolderID, oCA.FilePath, oCA.UNCFilePath, oCA.Document, oCA.Extension, bConvertedToPDF, (bool)cbIncludeTrackChanges.IsChecked, cmbLinkToFile.SelectedIndex, (bool)cbRemoveTrackreference.IsChecked);
                }
            }
            catch (Exception ex)
            {
            }

            // Stops an earlier close timer so a second attach does not leave two timers running.
            if (tCloseMe is object)
            {
                try
                {
                    tCloseMe.Stop();
                }
                catch (Exception ex)
                {
                }
            }

            // ApplicationIdle priority plus a 500 ms interval means the tick runs only once the
            // dispatcher has no higher-priority work, after the attach events have been handled.
            tCloseMe = new DispatcherTimer(DispatcherPriority.ApplicationIdle);
            tCloseMe.Interval = TimeSpan.FromMilliseconds(500d);
            tCloseMe.Start();
        }

        /// <summary>
        /// Close sequence: disposes any pending preview timer, empties the list's selection and
        /// source, marks the dialog cancelled, optionally ends "winword" processes, and closes. The
        /// Closing handler then stops any preview timer again and clears the preview.
        /// </summary>
        private void tCloseMe_Tick(object sender, EventArgs e)
        {
            if (tmrSelectionChanged is object)
            {
                try
                {
                    tmrSelectionChanged.Stop();
                }
                catch (Exception ex)
                {
                }

                try
                {
                    tmrSelectionChanged.Enabled = false;
                }
                catch (Exception ex)
                {
                }

                try
                {
                    tmrSelectionChanged.Dispose();
                }
                catch (Exception ex)
                {
                }

                tmrSelectionChanged = null;
            }

            try
            {
                lvCaseDocuments.SelectedItems.Clear();
            }
            catch (Exception ex)
            {
            }

            try
            {
                lvCaseDocuments.ItemsSource = null;
            }
            catch (Exception ex)
            {
            }

            // Set to true on this path as well, even after documents were attached.
            Cancelled = true;

            // Only runs when the PDF conversion set mbKillWord. Processes named "winword" are
            // ended only when their SessionId matches this process's, so other sessions are left
            // alone; a failed Kill is ignored and the loop goes on.
            if (mbKillWord)
            {
                // kill any word instance in this session

                int session = default;
                session = Process.GetCurrentProcess().SessionId;
                Process[] foundProcesses = Process.GetProcessesByName("winword");

                foreach (Process oProc in foundProcesses)
                {
                    if (oProc.SessionId == session)
                    {
                        try
                        {
                            oProc.Kill();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }


            // A DispatcherTimer keeps ticking until stopped, so it is stopped before Close to
            // prevent a second tick.
            if (tCloseMe is object)
            {
                try
                {
                    tCloseMe.Stop();
                }
                catch (Exception ex)
                {
                }
            }

            Close();
        }

        /// <summary>
        /// Cancels any pending preview, marks the dialog cancelled, and closes without raising
        /// AttachDocument.
        /// </summary>
        private void btnDone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            Cancelled = true;
            Close();
        }
        /// <summary>
        /// Stores the preview target and restarts a 500 ms one-shot timer. Only the last call in a
        /// burst is shown: a call at 0 ms for A and one at 300 ms for B restart the timer at 300,
        /// so B is previewed at about 800 ms.
        /// </summary>
        private void SubmitPreview(string sPreviewdoc, string sPreviewUNC, string sPreviewTemp, int nPreviewTrackReference)
        {
            try
            {
                // Each field is written only when it differs, treating null as "". A null argument
                // over an existing "" therefore leaves "", while over "x" it stores null.
                if ((msPreviewDoc ?? "") != (sPreviewdoc ?? ""))
                    msPreviewDoc = sPreviewdoc;
                if ((msPreviewUNC ?? "") != (sPreviewUNC ?? ""))
                    msPreviewUNC = sPreviewUNC;
                if ((msPreviewTemp ?? "") != (sPreviewTemp ?? ""))
                    msPreviewTemp = sPreviewTemp;
                if (mnPreviewTrackReference != nPreviewTrackReference)
                    mnPreviewTrackReference = nPreviewTrackReference;

                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged = null;
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // If the stop step fails, no new timer is started and the stored target is not
                // previewed.
                return;
            }

            try
            {
                // A WinForms timer ticks through the UI thread's message loop, so the preview runs
                // on the thread that owns pvPreview.
                tmrSelectionChanged = new System.Windows.Forms.Timer();
                tmrSelectionChanged.Interval = 500;
                tmrSelectionChanged.Enabled = true;
                tmrSelectionChanged.Start();
            }
            catch (Exception ex)
            {
                // If starting fails, the partly set up timer is stopped and dropped, so no preview
                // happens for this call.
                try
                {
                    tmrSelectionChanged.Stop();
                }
                catch (Exception ex1)
                {
                }

                try
                {
                    tmrSelectionChanged.Enabled = false;
                }
                catch (Exception ex1)
                {
                }

                try
                {
                    tmrSelectionChanged = null;
                }
                catch (Exception ex1)
                {
                }
            }
        }
        /// <summary>
        /// One-shot: the timer is disposed and cleared before previewing, so each SubmitPreview
        /// produces at most one preview. A null timer means the preview was cancelled in the
        /// meantime.
        /// </summary>
        private void tmrSelectionChanged_Tick(object sender, EventArgs e)
        {
            try
            {
                if (tmrSelectionChanged is null)
                    return;
                tmrSelectionChanged.Stop();
                tmrSelectionChanged.Enabled = false;
                tmrSelectionChanged.Dispose();
                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
                return;
            }

            try
            {
                // With a non-zero track reference the UNC path is always used without an existence
                // check. The type argument comes from its extension: "\\srv\docs\a.docx" gives
                // ".docx" and then "DOCX".
                if (mnPreviewTrackReference != 0)
                    pvPreview.PreviewFile("foo", msPreviewUNC, Path.GetExtension(msPreviewUNC).Replace(".", "").ToUpper(), "", mnPreviewTrackReference);
                else if (!string.IsNullOrEmpty(msPreviewUNC))
                {
                    // "about:blank" is the marker that DoSelectionChanged submits when nothing is
                    // selected, so the preview is cleared for it.
                    if ((msPreviewUNC.ToLower() ?? "") != ("about:blank" ?? ""))
                    {
                        // For reference 0 the UNC path is used when it exists, otherwise
                        // msPreviewDoc. An empty UNC path with reference 0 does nothing.
                        if (GarlaZo.NetworkSecurity.FileExists(msPreviewUNC))
                        {
                            pvPreview.PreviewFile("foo", msPreviewUNC, Path.GetExtension(msPreviewUNC).Replace(".", "").ToUpper(), "", mnPreviewTrackReference);
                        }
                        else
                        {
                            pvPreview.PreviewFile("foo", msPreviewDoc, Path.GetExtension(msPreviewDoc).Replace(".", "").ToUpper(), "", mnPreviewTrackReference);
                        }
                    }
                    else
                        pvPreview.Clear();
                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Attaches the current selection on a double-click, but only when the click landed on a
        /// TextBlock or on an element whose TemplatedParent is a ListViewItem; clicks elsewhere
        /// return without attaching.
        /// </summary>
        private void lvCaseDocuments_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TextBlock oTB = null;
            object oSender = null;
            ListViewItem lviTag = null;

            try
            {
                // The direct cast throws for any other source type, and that exception is turned
                // into null.
                oTB = (TextBlock)e.OriginalSource;
            }
            catch (Exception ex)
            {
                oTB = null;
            }

            if (oTB is null)
            {
                // might be a placeholding listviewitem
                try
                {
                    oSender = RuntimeHelpers.GetObjectValue(e.OriginalSource);
                    // LateGet reads TemplatedParent by name at run time. A source without that
                    // property, or a parent that is not a ListViewItem, throws and yields null.
                    lviTag = (ListViewItem)NewLateBinding.LateGet(oSender, null, "TemplatedParent", new object[] {}, null, null, null);
                }
                catch (Exception ex)
                {
                    lviTag = null;
                }

                if (lviTag is null)
                    return;
            }

            AttachDocuments();
        }


        /// <summary>
        /// Releasing the mouse over the list closes and applies any open filter popup, as
        /// LeavePopups does.
        /// </summary>
        private void lvCaseDocuments_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (poClass.IsOpen)
            {
                poClass.IsOpen = false;
                ProcessClassFilter();
            }

            if (poType.IsOpen)
            {
                poType.IsOpen = false;
                ProcessTypeFilter();
            }
        }

        private void lvCaseDocuments_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DoSelectionChanged();
        }

        /// <summary>
        /// Works out which row to preview from the AlreadyClicked flags. For example, with A
        /// selected, ctrl-clicking B previews B because B was not flagged; ctrl-clicking A away
        /// then leaves only flagged B, so SelectedItems[0], which is B, is previewed.
        /// </summary>
        private void DoSelectionChanged()
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            // With nothing selected, all flags are reset and the "about:blank" marker is submitted
            // with reference 0, which the timer tick turns into a cleared preview.
            if (lvCaseDocuments.SelectedItems.Count == 0)
            {
                foreach (CaseAttachment oCA in lvCaseDocuments.Items)
                    oCA.AlreadyClicked = false;
                SubmitPreview("about:blank", "about:blank", "about:blank", 0);
            }
            else
            {
                try
                {
                    // we may have had multiple selections so check for AlreadyClicked
                    bool bPreviewed = false;
                    // Each newly added row raises DocPreview and resubmits. Because SubmitPreview
                    // restarts the timer, only the last new row in SelectedItems order is actually
                    // previewed.
                    foreach (CaseAttachment oCA in lvCaseDocuments.SelectedItems)
                    {
                        if (!oCA.AlreadyClicked)
                        {
                            bPreviewed = true;
                            // The event field is invoked directly, without the local copy used
                            // elsewhere in this class.
                            if (DocPreviewEvent is object)
                                DocPreviewEvent(Conversions.ToInteger(oCA.TrackReference));
                            SubmitPreview(oCA.FilePath, oCA.UNCFilePath, oCA.TempFilePath, Conversions.ToInteger(oCA.TrackReference));
                        }
                        oCA.AlreadyClicked = true;
                    }

                    // No new row, for example after deselecting one of several: the first selected
                    // row is previewed again.
                    if (!bPreviewed)
                    {
                        var oCA = (CaseAttachment)lvCaseDocuments.SelectedItems[0];
                        SubmitPreview(oCA.FilePath, oCA.UNCFilePath, oCA.TempFilePath, Conversions.ToInteger(oCA.TrackReference));
                    }

                    // Flags are rebuilt to match exactly the current selection, ready for the next
                    // change.
                    foreach (CaseAttachment oCA in lvCaseDocuments.Items)
                        oCA.AlreadyClicked = false;
                    foreach (CaseAttachment oCA in lvCaseDocuments.SelectedItems)
                        oCA.AlreadyClicked = true;
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// The type arrows are Collapsed, giving up their layout space, while the other arrows are
        /// Hidden and keep theirs.
        /// </summary>
        private void HideAllSortButtons()
        {
            btnSortTypeDown.Visibility = Visibility.Collapsed;
            btnSortTypeUp.Visibility = Visibility.Collapsed;
            btnSortDocumentDown.Visibility = Visibility.Hidden;
            btnSortDocumentUp.Visibility = Visibility.Hidden;
            btnSortClassDown.Visibility = Visibility.Hidden;
            btnSortClassUp.Visibility = Visibility.Hidden;
            btnSortDateDown.Visibility = Visibility.Hidden;
            btnSortDateUp.Visibility = Visibility.Hidden;
            btnSortEnteredDown.Visibility = Visibility.Hidden;
            btnSortEnteredUp.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Shows at most one arrow: "1" and "2" are type up and down, "3" and "4" class, "5" and
        /// "6" document, "7" and "8" date, "9" and "10" entered. "0", a null value (read as "") or
        /// any unknown code shows none.
        /// </summary>
        private void SetSortButtonVisibility()
        {
            HideAllSortButtons();
            switch (Sorting ?? "")
            {
                case "0"
               :
                    {
                        break;
                    }

                case "1"
               :
                    {
                        btnSortTypeUp.Visibility = Visibility.Visible;
                        break;
                    }

                case "2"
         :
                    {
                        btnSortTypeDown.Visibility = Visibility.Visible;
                        break;
                    }

                case "3"
         :
                    {
                        btnSortClassUp.Visibility = Visibility.Visible;
                        break;
                    }

                case "4"
         :
                    {
                        btnSortClassDown.Visibility = Visibility.Visible;
                        break;
                    }

                case "5"
         :
                    {
                        btnSortDocumentUp.Visibility = Visibility.Visible;
                        break;
                    }

                case "6"
         :
                    {
                        btnSortDocumentDown.Visibility = Visibility.Visible;
                        break;
                    }

                case "7"
         :
                    {
                        btnSortDateUp.Visibility = Visibility.Visible;
                        break;
                    }

                case "8"
         :
                    {
                        btnSortDateDown.Visibility = Visibility.Visible;
                        break;
                    }

                case "9"
         :
                    {
                        btnSortEnteredUp.Visibility = Visibility.Visible;
                        break;
                    }

                case "10"
        :
                    {
                        btnSortEnteredDown.Visibility = Visibility.Visible;
                        break;
                    }
            }
        }

        /// <summary>
        /// Cycles the type sort 1 → 2 → 0 → 1; any other code, such as "5" from another column,
        /// switches to "1". The sort is left alone while the type popup is open, but
        /// CriteriaChanged is raised either way.
        /// </summary>
        private void SortTypeClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            if (poType.IsOpen)
            {
            }
            else
            {
                // Assigning Sorting already refreshes the arrows through the setter; the explicit
                // call that follows repeats it.
                if ((Sorting ?? "") == ("1" ?? ""))
                    Sorting = "2";
                else if ((Sorting ?? "") == ("2" ?? ""))
                    Sorting = "0";
                else
                            Sorting = "1";
                SetSortButtonVisibility();
            }

            CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;
            if (CriteriaChangedEventEvent is object)
                CriteriaChangedEventEvent();
        }

        /// <summary>
        /// Cycles the document sort 5 → 6 → 0 → 5, with any other code going to "5"; unlike the
        /// type and class sorts, there is no popup check.
        /// </summary>
        private void SortDocumentClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            if ((Sorting ?? "") == ("5" ?? ""))
                Sorting = "6";
            else if ((Sorting ?? "") == ("6" ?? ""))
                Sorting = "0";
            else
                    Sorting = "5";
            SetSortButtonVisibility();

            CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;
            if (CriteriaChangedEventEvent is object)
                CriteriaChangedEventEvent();
        }

        /// <summary>
        /// Cycles the class sort 3 → 4 → 0 → 3, with other codes going to "3"; left alone while the
        /// class popup is open.
        /// </summary>
        private void SortClassClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            if (poClass.IsOpen)
            {
            }
            else
            {
                if ((Sorting ?? "") == ("3" ?? ""))
                    Sorting = "4";
                else if ((Sorting ?? "") == ("4" ?? ""))
                    Sorting = "0";
                else
                            Sorting = "3";
                SetSortButtonVisibility();
            }

            CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;
            if (CriteriaChangedEventEvent is object)
                CriteriaChangedEventEvent();
        }

        /// <summary>
        /// Cycles the date sort 7 → 8 → 0 → 7, with other codes going to "7", then notifies the
        /// host.
        /// </summary>
        private void SortDateClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            if (poClass.IsOpen)
            {
            }
            else
            {
                if ((Sorting ?? "") == ("7" ?? ""))
                    Sorting = "8";
                else if ((Sorting ?? "") == ("8" ?? ""))
                    Sorting = "0";
                else
                            Sorting = "7";
                SetSortButtonVisibility();
            }

            CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;
            if (CriteriaChangedEventEvent is object)
                CriteriaChangedEventEvent();
        }

        /// <summary>
        /// Cycles the entered sort 9 → 10 → 0 → 9, with other codes going to "9", then notifies the
        /// host.
        /// </summary>
        private void SortEnteredClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            if (poClass.IsOpen)
            {
            }
            else
            {
                if ((Sorting ?? "") == ("9" ?? ""))
                    Sorting = "10";
                else if ((Sorting ?? "") == ("10" ?? ""))
                    Sorting = "0";
                else
                            Sorting = "9";
                SetSortButtonVisibility();
            }

            CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;
            if (CriteriaChangedEventEvent is object)
                CriteriaChangedEventEvent();
        }

        /// <summary>
        /// Maps the selected combo box index to the exclusion code and notifies the host; index -1
        /// (nothing selected) falls to the default and gives "".
        /// </summary>
        private void oEmailExclusions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (tmrSelectionChanged is object)
                {
                    try
                    {
                        tmrSelectionChanged.Stop();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex)
            {
            }

            switch (cbEmails.SelectedIndex)
            {
                case 0:
                    {
                        EmailExclusions = "";
                        break;
                    }

                case 1:
                    {
                        EmailExclusions = "O";
                        break;
                    }

                case 2:
                    {
                        EmailExclusions = "A";
                        break;
                    }

                default:
                    {
                        EmailExclusions = "";
                        break;
                    }
            }

            CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;
            if (CriteriaChangedEventEvent is object)
                CriteriaChangedEventEvent();
        }

        /// <summary>
        /// Marks the mouse-down handled so it does not bubble to the window's MouseDown handler,
        /// which would close the popup through LeavePopups.
        /// </summary>
        private void btnFilterType_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void btnFilteredType_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void btnFilterClass_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void btnFilteredClass_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Leaving the type filter area closes its popup and applies the selection, raising
        /// CriteriaChanged even if nothing changed.
        /// </summary>
        private void TypeFilter_MouseLeave(object sender, MouseEventArgs e)
        {
            poType.IsOpen = false;
            ProcessTypeFilter();
        }

        /// <summary>
        /// Leaving the class filter area closes its popup and applies the selection in the same
        /// way.
        /// </summary>
        private void ClassFilter_MouseLeave(object sender, MouseEventArgs e)
        {
            poClass.IsOpen = false;
            ProcessClassFilter();
        }

        /// <summary>
        /// PDF conversion forces link option 0 and stops mouse and keyboard input to the link combo
        /// box while leaving it looking enabled.
        /// </summary>
        private void cbConvertToPDF_Checked(object sender, RoutedEventArgs e)
        {
            cmbLinkToFile.SelectedIndex = 0;
            cmbLinkToFile.IsHitTestVisible = false;
            cmbLinkToFile.Focusable = false;
        }

        /// <summary>
        /// Restores mouse and keyboard input to the link combo box; its selection stays at whatever
        /// it was.
        /// </summary>
        private void cbConvertToPDF_Unchecked(object sender, RoutedEventArgs e)
        {
            cmbLinkToFile.IsHitTestVisible = true;
            cmbLinkToFile.Focusable = true;
        }

        /// <summary>
        /// Any link option other than index 0 unticks and disables the PDF checkbox, so conversion
        /// is only possible with option 0. Unticking runs the Unchecked handler, which re-enables
        /// the combo box.
        /// </summary>
        private void cmbLinkToFile_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbLinkToFile.SelectedIndex == 0)
                cbConvertToPDF.IsEnabled = true;
            else
                        {
                cbConvertToPDF.IsChecked = false;
                cbConvertToPDF.IsEnabled = false;
            }
        }

        /// <summary>
        /// Ignores the mode, key and folder arguments and always hands back the DataSet fetched in
        /// ShowFolders, which is null if that has not run.
        /// </summary>
        private void dfControl_GetTreeView(DocFolderMaintenanceMode MaintenanceMode, string sKey, int iFolderID, ref DataSet oDS)
        {
            oDS = moDocFolders;
        }

        /// <summary>
        /// Notifies the host first, then rebinds the list to the field, so a collection the handler
        /// assigned to colAttachments is the one shown.
        /// </summary>
        private void dfControl_SelectedFolderChanged(int FolderID, string FolderName, string FolderPath)
        {
            CriteriaChangedEventHandler CriteriaChangedEventEvent = CriteriaChangedEvent;
            if (CriteriaChangedEventEvent is object)
                CriteriaChangedEventEvent();
            this.lvCaseDocuments.ItemsSource = _colAttachments;
        }

        private void gFolderView_MouseEnter(object sender, MouseEventArgs e)
        {
            ShowFolders();
        }

        /// <summary>
        /// Swaps the collapsed strip for the tree control, resets its folder and key to this case,
        /// and fetches the tree data from the host synchronously. The tree reload itself is
        /// deferred to a 100 ms one-shot timer, and each call re-fetches the data.
        /// </summary>
        private void ShowFolders()
        {
            gFolderView.Visibility = Visibility.Collapsed;
            gdfControlContainer.Visibility = Visibility.Visible;
            dfControl.FolderID = 0;
            dfControl.KeyValue = CaseRef;
            GetDocFolderTreeEventHandler GetDocFolderTreeEventEvent = GetDocFolderTreeEvent;
            if (GetDocFolderTreeEventEvent != null)
                GetDocFolderTreeEventEvent(CaseRef, ref moDocFolders);
            // An earlier load timer is stopped and dropped so repeated mouse entries leave only
            // one pending reload.
            if (tmrLoadDocFolders is object)
            {
                tmrLoadDocFolders.Stop();
                tmrLoadDocFolders.Enabled = false;
                tmrLoadDocFolders = null;
            }

            tmrLoadDocFolders = new System.Windows.Forms.Timer();
            tmrLoadDocFolders.Interval = 100;
            tmrLoadDocFolders.Start();
        }

        /// <summary>
        /// One-shot reload that keeps the user's folder: with folder 42 selected it reloads and
        /// reselects 42, and with none selected it passes 0.
        /// </summary>
        private void tmrLoadDocFolders_Tick(object sender, EventArgs e)
        {
            if (tmrLoadDocFolders is object)
            {
                tmrLoadDocFolders.Stop();
                tmrLoadDocFolders.Enabled = false;
                tmrLoadDocFolders = null;
            }

            int nFolderID = 0;
            if (dfControl.SelectedFolder is null)
                nFolderID = 0;
            else
                        nFolderID = dfControl.SelectedFolder.id;
            dfControl.ReloadTreeview();
            dfControl.SelectFolderId(nFolderID);
        }

        /// <summary>
        /// Collapses the tree back to the strip only when the panel is unpinned, that is, when the
        /// "pin off" image is visible.
        /// </summary>
        private void gDocFolderGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            if (gFoldersPinOff.Visibility == Visibility.Visible)
            {
                gdfControlContainer.Visibility = Visibility.Collapsed;
                gFolderView.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Swaps the two pin images and stores "on" or "off", which Loaded reads to decide whether
        /// the panel starts pinned open.
        /// </summary>
        private void gFolderPinToggle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (gFoldersPinOff.Visibility == Visibility.Visible)
            {
                gFoldersPinOn.Visibility = Visibility.Visible;
                gFoldersPinOff.Visibility = Visibility.Collapsed;
            }
            else
            {
                gFoldersPinOff.Visibility = Visibility.Visible;
                gFoldersPinOn.Visibility = Visibility.Collapsed;
            }

            var regKey = Globals.GetKHOUTLRegistryKey();

            if (gFoldersPinOff.Visibility == Visibility.Visible)
            {
                regKey.SetValue("AddCaseAttachments_folderpin", "off", Microsoft.Win32.RegistryValueKind.String);
            }
            else
            {
                regKey.SetValue("AddCaseAttachments_folderpin", "on", Microsoft.Win32.RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Persists the preview's zoom mode. bool.ToString writes "True" or "False", which
        /// SetPreviewPDFZoom parses back; a zoom factor of 0 is not written, so an earlier stored
        /// factor stays.
        /// </summary>
        private void PDFZoomSettingChanged()
        {
            var regKey = Globals.GetKHOUTLRegistryKey();
            regKey.SetValue("AddCaseAttachmentsZoomFit", pvPreview.PDFFitToWidth.ToString());
            if (pvPreview.PDFZoomFactor != 0d)
                regKey.SetValue("AddCaseAttachmentsZoomFactor", pvPreview.PDFZoomFactor.ToString());
        }

        /// <summary>
        /// Restores the stored zoom, defaulting to fit-to-width. Fit "False" with factor "150"
        /// gives a zoom of 150, while an unparsable or zero factor falls back to fit-to-width.
        /// </summary>
        private void SetPreviewPDFZoom()
        {
            bool bFitToWidth = true;
            var regKey = Globals.GetKHOUTLRegistryKey();
            try
            {
                // A missing value defaults to "True"; text that bool.TryParse rejects also ends in
                // fit-to-width.
                if (bool.TryParse(Conversions.ToString(regKey.GetValue("AddCaseAttachmentsZoomFit", "True")), out bFitToWidth))
                    pvPreview.PDFFitToWidth = bFitToWidth;
                else
                {
                    bFitToWidth = true;
                    pvPreview.PDFFitToWidth = bFitToWidth;
                }
            }
            catch (Exception ex)
            {
                bFitToWidth = true;
                pvPreview.PDFFitToWidth = bFitToWidth;
            }

            if (!bFitToWidth)
            {
                // get the factor or set it to fit to width mode if there is not one
                double nZoom = 100d;
                try
                {
                    // A missing factor defaults to "100", so fit "False" with no stored factor
                    // gives zoom 100.
                    if (double.TryParse(Conversions.ToString(regKey.GetValue("AddCaseAttachmentsZoomFactor", "100")), out nZoom))
                    {
                        if (nZoom != 0d)
                            pvPreview.PDFZoomFactor = nZoom;
                        else
                        {
                            pvPreview.PDFFitToWidth = true;
                        }
                    }
                    else
                    {
                        pvPreview.PDFFitToWidth = true;
                    }
                }
                catch (Exception ex)
                {
                    pvPreview.PDFFitToWidth = true;
                }
            }

            KHPreviewControl.PreviewControl.PDFZoomSettingChangedEventHandler mhValCodeControl_EvaluationNotification = PDFZoomSettingChanged;
            // Subscribed only after the stored values are applied, so any change event raised
            // while restoring them is not written back to the registry here.
            pvPreview.PDFZoomSettingChanged += mhValCodeControl_EvaluationNotification;
        }
        #endregion
    }
}
