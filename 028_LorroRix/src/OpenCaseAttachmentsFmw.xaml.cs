using KHDocFolderTree;
using GarlaZo;
using KHPreviewControl;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using WinForms = System.Windows.Forms;

namespace LorroRix
{
    [DesignerGenerated()]
    public class OpenCaseAttachmentsFmw : Window, IComponentConnector
    {

        long mnDialogLoaded;
        bool gbHeaderDoubleClicked = false;
        long mnLastHeaderLeftButtonUp = 0L;
        bool mbUseDocFolders = false;

        private WinForms.Timer _tmrLoadDocFolders;

        private WinForms.Timer tmrLoadDocFolders
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _tmrLoadDocFolders;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler oTickHandler = new EventHandler(tmrLoadDocFolders_Tick);
                if (_tmrLoadDocFolders != null)
                {
                    _tmrLoadDocFolders.Tick -= oTickHandler;
                }

                _tmrLoadDocFolders = value;
                if (_tmrLoadDocFolders != null)
                {
                    _tmrLoadDocFolders.Tick += oTickHandler;
                }
            }
        }

        private DataSet moDocFolders;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _Cancelled;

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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _oMailItem;

        public object oMailItem
        {
            get
            {
                return _oMailItem;
            }

            set
            {
                _oMailItem = RuntimeHelpers.GetObjectValue(value);
            }
        }

        private string msSorting;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ConvertToPDF;

        public bool ConvertToPDF
        {
            get
            {
                return _ConvertToPDF;
            }

            set
            {
                _ConvertToPDF = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _IncludeTrackChanges;

        public bool IncludeTrackChanges
        {
            get
            {
                return _IncludeTrackChanges;
            }

            set
            {
                _IncludeTrackChanges = value;
            }
        }

        public event CriteriaChangedEventHandler CriteriaChanged
        {
            add
            {
                CriteriaChangedEvent += value;
            }

            remove
            {
                CriteriaChangedEvent -= value;
            }
        }

        public delegate void CriteriaChangedEventHandler();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CriteriaChangedEventHandler CriteriaChangedEvent;

        public event GetDocFolderTreeEventHandler GetDocFolderTree
        {
            add
            {
                GetDocFolderTreeEvent += value;
            }

            remove
            {
                GetDocFolderTreeEvent -= value;
            }
        }

        public delegate void GetDocFolderTreeEventHandler(string sMatter, ref DataSet oDS);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private GetDocFolderTreeEventHandler GetDocFolderTreeEvent;

        public event DocPreviewEventHandler DocPreview
        {
            add
            {
                DocPreviewEvent += value;
            }

            remove
            {
                DocPreviewEvent -= value;
            }
        }

        public delegate void DocPreviewEventHandler(int nTrackReference);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DocPreviewEventHandler DocPreviewEvent;

        public int DocFolderID
        {
            get
            {
                if (dfControl.SelectedFolder == null)
                {
                    return 0;
                }
                else
                {
                    return dfControl.SelectedFolder.id;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _msTempFolder;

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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _InspectorObj;

        public object InspectorObj
        {
            get
            {
                return _InspectorObj;
            }

            set
            {
                _InspectorObj = RuntimeHelpers.GetObjectValue(value);
            }
        }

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

        public event StartOpeningDocumentsEventHandler StartOpeningDocuments
        {
            add
            {
                StartOpeningDocumentsEvent += value;
            }

            remove
            {
                StartOpeningDocumentsEvent -= value;
            }
        }

        public delegate void StartOpeningDocumentsEventHandler();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StartOpeningDocumentsEventHandler StartOpeningDocumentsEvent;

        public event OpenDocumentEventHandler OpenDocument
        {
            add
            {
                OpenDocumentEvent += value;
            }

            remove
            {
                OpenDocumentEvent -= value;
            }
        }

        public delegate void OpenDocumentEventHandler(DocumentToOpen oDocument);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OpenDocumentEventHandler OpenDocumentEvent;

        private string msPreviewDoc;
        private string msPreviewUNC;
        private string msPreviewTemp;
        private int mnPreviewTrackReference;

        private Dictionary<int, Process> moPreviouslyLoadedAdobes;

        private bool _contentLoaded;

        private WinForms.Timer _tmrSelectionChanged;

        private WinForms.Timer tmrSelectionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _tmrSelectionChanged;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler oTickHandler = new EventHandler(tmrSelectionChanged_Tick);
                if (_tmrSelectionChanged != null)
                {
                    _tmrSelectionChanged.Tick -= oTickHandler;
                }

                _tmrSelectionChanged = value;
                if (_tmrSelectionChanged != null)
                {
                    _tmrSelectionChanged.Tick += oTickHandler;
                }
            }
        }

        private void OpenCaseAttachmentsFmw_Activated(object sender, EventArgs e)
        {
            SetPreviewPDFZoom();
        }

        private void OpenCaseAttachmentsFmw_Closed(object sender, EventArgs e)
        {
            long nLength;
            nLength = DateTime.Now.Ticks;
            var oTimeSpan = new TimeSpan(nLength - mnDialogLoaded);
            if (oTimeSpan.TotalMinutes > 2.0d)
                Globals.DoAskToLog(Information.TypeName(this), "Dialog ignored for " + oTimeSpan.TotalMinutes.ToString() + " minutes", null);
        }

        private void OpenCaseAttachmentsFmw_Closing(object sender, CancelEventArgs e)
        {
            SaveWindowState();
            msPreviewTemp = "about:blank";
            pvPreview.Clear();
            WinForms.Application.DoEvents();
        }

        private void OpenCaseAttachmentsFmw_Loaded(object sender, RoutedEventArgs e)
        {
            RegistryKey oKey;
            oKey = Globals.GetKHOUTLRegistryKey();
            if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(oKey.GetValue("OpenCaseAttachments_maximized", "no"), "yes", false)))
                WindowState = WindowState.Maximized;
            lblCaseCode.Text = CaseRef;
            lblCaseDesc.Text = CaseDesc;
            UpdateContent();
            ProcessTypeFilter();
            oEmailExclusions = cbEmails;
            if (mbUseDocFolders)
            {
                gDocFolderGrid.Visibility = Visibility.Visible;
                if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(oKey.GetValue("OpenCaseAttachments_folderpin", "off"), "on", false)))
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

        private void tmrLoadDocFolders_Tick(object sender, EventArgs e)
        {
            if (tmrLoadDocFolders != null)
            {
                tmrLoadDocFolders.Stop();
                tmrLoadDocFolders.Enabled = false;
                tmrLoadDocFolders = null;
            }

            int nID = 0;
            if (dfControl.SelectedFolder == null)
            {
                nID = 0;
            }
            else
            {
                nID = dfControl.SelectedFolder.id;
            }

            dfControl.ReloadTreeview();
            dfControl.SelectFolderId(nID);
        }

        private void SaveWindowState()
        {
            RegistryKey oKey;
            oKey = Globals.GetKHOUTLRegistryKey();
            if (WindowState == WindowState.Maximized)
                oKey.SetValue("OpenCaseAttachments_maximized", "yes", RegistryValueKind.String);
            else
                oKey.SetValue("OpenCaseAttachments_maximized", "no", RegistryValueKind.String);
        }

        public void UpdateContent()
        {
            lvClassFilter.ItemsSource = colDocumentClasses;
            lvTypeFilter.ItemsSource = colDocumentTypes;
            lvCaseDocuments.ItemsSource = colAttachments;
        }

        private void OpenCaseAttachmentsFmw_MouseDown(object sender, MouseButtonEventArgs e)
        {
            LeavePopups();
        }

        private void OpenCaseAttachmentsFmw_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            LeavePopups();
        }

        private void OpenCaseAttachmentsFmw_LocationChanged(object sender, EventArgs e)
        {
            LeavePopups();
        }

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
                        ProjectData.SetProjectError(ex);
                        Exception evaluatedException = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex1)
                    {
                        ProjectData.SetProjectError(ex1);
                        Exception evaluatedException1 = ex1;
                        ProjectData.ClearProjectError();
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex2)
            {
                ProjectData.SetProjectError(ex2);
                Exception evaluatedException2 = ex2;
                ProjectData.ClearProjectError();
            }

            if (poClass.IsOpen == true)
            {
                poClass.IsOpen = false;
                ProcessClassFilter();
            }

            if (poType.IsOpen == true)
            {
                poType.IsOpen = false;
                ProcessTypeFilter();
            }
        }

        public OpenCaseAttachmentsFmw(string sCaseLabel, bool bFileSharingEnabled)
        {
            Activated += new EventHandler(OpenCaseAttachmentsFmw_Activated);
            Closed += new EventHandler(OpenCaseAttachmentsFmw_Closed);
            Closing += new CancelEventHandler(OpenCaseAttachmentsFmw_Closing);
            Loaded += new RoutedEventHandler(OpenCaseAttachmentsFmw_Loaded);
            MouseDown += new MouseButtonEventHandler(OpenCaseAttachmentsFmw_MouseDown);
            SizeChanged += new SizeChangedEventHandler(OpenCaseAttachmentsFmw_SizeChanged);
            LocationChanged += new EventHandler(OpenCaseAttachmentsFmw_LocationChanged);
            moDocFolders = null;
            CaseRef = "";
            CaseDesc = "";
            EmailExclusions = "";
            Search = "";
            msSorting = "0";
            InspectorObj = null;
            msPreviewDoc = "";
            msPreviewUNC = "";
            mnPreviewTrackReference = 0;
            moPreviouslyLoadedAdobes = new Dictionary<int, Process>();
            mnDialogLoaded = DateTime.Now.Ticks;
            InitializeComponent();
            PreviewControl.AdobePreviewer = Globals.GetAdobeViewer();
            tbSelectedCase.Text = tbSelectedCase.Text.Replace("Case", sCaseLabel);
            Title = Title.Replace("Case", sCaseLabel);
            dfControl.FileSharingEnabled = bFileSharingEnabled;
            if (Globals.IsAdobeProtectedModeEnabled)
                moPreviouslyLoadedAdobes = Globals.MyCurrentAdobeProcesses;
            SetPreviewPDFZoom();
        }

        private void ProcessClassFilter()
        {
            bool bAnySelected;
            bAnySelected = false;
            foreach (DocumentClass oClass in colDocumentClasses)
            {
                if (oClass.Selected == true)
                    bAnySelected = true;
            }

            if (bAnySelected == true)
            {
                btnFilterClass.Visibility = Visibility.Hidden;
                btnFilteredClass.Visibility = Visibility.Visible;
            }
            else
            {
                btnFilteredClass.Visibility = Visibility.Hidden;
                btnFilterClass.Visibility = Visibility.Visible;
            }

            CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
            if (evnt is object)
            {
                evnt();
            }
        }

        private void ProcessTypeFilter()
        {
            bool bAnySelected;
            bAnySelected = false;
            foreach (CaseDocumentType oType in colDocumentTypes)
            {
                if (oType.Selected == true)
                    bAnySelected = true;
            }

            if (bAnySelected == true)
            {
                btnFilterType.Visibility = Visibility.Hidden;
                btnFilteredType.Visibility = Visibility.Visible;
            }
            else
            {
                btnFilteredType.Visibility = Visibility.Hidden;
                btnFilterType.Visibility = Visibility.Visible;
            }

            CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
            if (evnt is object)
            {
                evnt();
            }
        }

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
                        ProjectData.SetProjectError(ex);
                        Exception evaluatedException = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex1)
                    {
                        ProjectData.SetProjectError(ex1);
                        Exception evaluatedException1 = ex1;
                        ProjectData.ClearProjectError();
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex2)
            {
                ProjectData.SetProjectError(ex2);
                Exception evaluatedException2 = ex2;
                ProjectData.ClearProjectError();
            }

            if (poType.IsOpen == true)
            {
                poType.IsOpen = false;
                ProcessTypeFilter();
            }

            if (poClass.IsOpen == true)
            {
                poClass.IsOpen = false;
                ProcessClassFilter();
            }
            else
            {
                poClass.IsOpen = true;
            }

            e.Handled = true;
        }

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
                        ProjectData.SetProjectError(ex);
                        Exception evaluatedException = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex1)
                    {
                        ProjectData.SetProjectError(ex1);
                        Exception evaluatedException1 = ex1;
                        ProjectData.ClearProjectError();
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex2)
            {
                ProjectData.SetProjectError(ex2);
                Exception evaluatedException2 = ex2;
                ProjectData.ClearProjectError();
            }

            if (poClass.IsOpen == true)
            {
                poClass.IsOpen = false;
                ProcessClassFilter();
            }

            if (poType.IsOpen == true)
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
                        ProjectData.SetProjectError(ex);
                        var ex1 = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex2)
                    {
                        ProjectData.SetProjectError(ex2);
                        var ex3 = ex2;
                        ProjectData.ClearProjectError();
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex4)
            {
                ProjectData.SetProjectError(ex4);
                var ex5 = ex4;
                ProjectData.ClearProjectError();
            }

            Search = txtSearch.Text;
            CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
            if (evnt is object)
            {
                evnt();
            }
        }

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
                        ProjectData.SetProjectError(ex);
                        var ex1 = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex2)
                    {
                        ProjectData.SetProjectError(ex2);
                        var ex3 = ex2;
                        ProjectData.ClearProjectError();
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex4)
            {
                ProjectData.SetProjectError(ex4);
                var ex5 = ex4;
                ProjectData.ClearProjectError();
            }

            txtSearch.Text = "";
            Search = "";
            foreach (DocumentClass oClass in colDocumentClasses)
                oClass.Selected = false;
            foreach (CaseDocumentType oType in colDocumentTypes)
                oType.Selected = false;
            lvTypeFilter.ItemsSource = null;
            lvTypeFilter.ItemsSource = colDocumentTypes;
            ProcessTypeFilter();
            lvClassFilter.ItemsSource = null;
            lvClassFilter.ItemsSource = colDocumentClasses;
            btnFilteredType.Visibility = Visibility.Hidden;
            btnFilterType.Visibility = Visibility.Visible;
            btnFilteredClass.Visibility = Visibility.Hidden;
            btnFilterClass.Visibility = Visibility.Visible;
            CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
            if (evnt is object)
            {
                evnt();
            }
        }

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
                            ProjectData.SetProjectError(ex);
                            var ex1 = ex;
                            ProjectData.ClearProjectError();
                        }

                        try
                        {
                            tmrSelectionChanged.Enabled = false;
                        }
                        catch (Exception ex2)
                        {
                            ProjectData.SetProjectError(ex2);
                            var ex3 = ex2;
                            ProjectData.ClearProjectError();
                        }
                    }

                    tmrSelectionChanged = null;
                }
                catch (Exception ex4)
                {
                    ProjectData.SetProjectError(ex4);
                    var ex5 = ex4;
                    ProjectData.ClearProjectError();
                }

                Search = txtSearch.Text;
                CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
                if (evnt is object)
                {
                    evnt();
                }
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
                            ProjectData.SetProjectError(ex);
                            var ex1 = ex;
                            ProjectData.ClearProjectError();
                        }

                        try
                        {
                            tmrSelectionChanged.Enabled = false;
                        }
                        catch (Exception ex2)
                        {
                            ProjectData.SetProjectError(ex2);
                            var ex3 = ex2;
                            ProjectData.ClearProjectError();
                        }
                    }

                    tmrSelectionChanged = null;
                }
                catch (Exception ex4)
                {
                    ProjectData.SetProjectError(ex4);
                    var ex5 = ex4;
                    ProjectData.ClearProjectError();
                }

                txtSearch.Text = "";
                Search = "";
                CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
                if (evnt is object)
                {
                    evnt();
                }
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
                            ProjectData.SetProjectError(ex);
                            Exception ex1 = ex;
                            ProjectData.ClearProjectError();
                        }

                        try
                        {
                            tmrSelectionChanged.Enabled = false;
                        }
                        catch (Exception ex2)
                        {
                            ProjectData.SetProjectError(ex2);
                            Exception ex3 = ex2;
                            ProjectData.ClearProjectError();
                        }
                    }

                    tmrSelectionChanged = null;
                }
                catch (Exception ex4)
                {
                    ProjectData.SetProjectError(ex4);
                    Exception ex5 = ex4;
                    ProjectData.ClearProjectError();
                }

                if (Operators.CompareString(txtSearch.Text, "", false) == 0)
                {
                    Search = "";
                    CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
                    if (evnt is object)
                    {
                        evnt();
                    }
                }
            }
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenDocuments();
        }

        private void OpenDocuments()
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
                        ProjectData.SetProjectError(ex);
                        var ex1 = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex2)
                    {
                        ProjectData.SetProjectError(ex2);
                        var ex3 = ex2;
                        ProjectData.ClearProjectError();
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex4)
            {
                ProjectData.SetProjectError(ex4);
                var ex5 = ex4;
                ProjectData.ClearProjectError();
            }

            StartOpeningDocumentsEventHandler evnt1 = StartOpeningDocumentsEvent;
            if (evnt1 is object)
            {
                evnt1();
            }

            try
            {
                int nDocFolderID = 0;
                if (dfControl is object)
                    if (dfControl.SelectedFolder is object)
                        if (dfControl.SelectedFolder.id != 0)
                            nDocFolderID = dfControl.SelectedFolder.id;
                foreach (CaseAttachment oAttachment in lvCaseDocuments.SelectedItems)
                {
                    var oDocument = new DocumentToOpen();
                    oDocument.sDocument = oAttachment.UNCFilePath;
                    oDocument.nTrackReference = Conversions.ToInteger(oAttachment.TrackReference);
                    oDocument.nVersion = 0;
                    OpenDocumentEventHandler evnt = OpenDocumentEvent;
                    if (evnt is object)
                    {
                        evnt(oDocument);
                    }
                }
            }
            catch (Exception ex6)
            {
                ProjectData.SetProjectError(ex6);
                var ex7 = ex6;
                ProjectData.ClearProjectError();
            }

            try
            {
                lvCaseDocuments.SelectedItems.Clear();
            }
            catch (Exception ex8)
            {
                ProjectData.SetProjectError(ex8);
                var ex9 = ex8;
                ProjectData.ClearProjectError();
            }

            try
            {
                lvCaseDocuments.ItemsSource = null;
            }
            catch (Exception ex10)
            {
                ProjectData.SetProjectError(ex10);
                var ex11 = ex10;
                ProjectData.ClearProjectError();
            }

            if (tmrSelectionChanged is object)
            {
                try
                {
                    tmrSelectionChanged.Stop();
                }
                catch (Exception ex12)
                {
                    ProjectData.SetProjectError(ex12);
                    ProjectData.ClearProjectError();
                }

                try
                {
                    tmrSelectionChanged.Enabled = false;
                }
                catch (Exception ex13)
                {
                    ProjectData.SetProjectError(ex13);
                    ProjectData.ClearProjectError();
                }

                try
                {
                    tmrSelectionChanged.Dispose();
                }
                catch (Exception ex14)
                {
                    ProjectData.SetProjectError(ex14);
                    ProjectData.ClearProjectError();
                }

                tmrSelectionChanged = null;
            }

            Cancelled = true;
            Close();
        }

        private void SubmitPreview(string sPreviewdoc, string sPreviewUNC, string sPreviewTemp, int nPreviewTrackReference)
        {
            try
            {
                if (Operators.CompareString(msPreviewDoc, sPreviewdoc, false) != 0)
                    msPreviewDoc = sPreviewdoc;
                if (Operators.CompareString(msPreviewUNC, sPreviewUNC, false) != 0)
                    msPreviewUNC = sPreviewUNC;
                if (Operators.CompareString(msPreviewTemp, sPreviewTemp, false) != 0)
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
                        ProjectData.SetProjectError(ex);
                        Exception ex1 = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex2)
                    {
                        ProjectData.SetProjectError(ex2);
                        Exception ex3 = ex2;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged = null;
                    }
                    catch (Exception ex4)
                    {
                        ProjectData.SetProjectError(ex4);
                        Exception ex5 = ex4;
                        ProjectData.ClearProjectError();
                    }
                }
            }
            catch (Exception ex6)
            {
                ProjectData.SetProjectError(ex6);
                Exception ex7 = ex6;
                ProjectData.ClearProjectError();
                return;
            }

            try
            {
                tmrSelectionChanged = new WinForms.Timer();
                tmrSelectionChanged.Interval = 500;
                tmrSelectionChanged.Enabled = true;
                tmrSelectionChanged.Start();
            }
            catch (Exception ex8)
            {
                ProjectData.SetProjectError(ex8);
                Exception ex9 = ex8;
                try
                {
                    tmrSelectionChanged.Stop();
                }
                catch (Exception ex10)
                {
                    ProjectData.SetProjectError(ex10);
                    Exception ex11 = ex10;
                    ProjectData.ClearProjectError();
                }

                try
                {
                    tmrSelectionChanged.Enabled = false;
                }
                catch (Exception ex12)
                {
                    ProjectData.SetProjectError(ex12);
                    Exception ex13 = ex12;
                    ProjectData.ClearProjectError();
                }

                try
                {
                    tmrSelectionChanged = null;
                }
                catch (Exception ex14)
                {
                    ProjectData.SetProjectError(ex14);
                    Exception ex15 = ex14;
                    ProjectData.ClearProjectError();
                }

                ProjectData.ClearProjectError();
            }
        }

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
                ProjectData.SetProjectError(ex);
                Exception ex1 = ex;
                ProjectData.ClearProjectError();
                return;
            }

            try
            {
                if (mnPreviewTrackReference != 0)
                {
                    pvPreview.PreviewFile("foo", msPreviewUNC, Path.GetExtension(msPreviewUNC).Replace(".", "").ToUpper(), "", mnPreviewTrackReference);
                }
                else if (!string.IsNullOrEmpty(msPreviewUNC))
                {
                    if (Operators.CompareString(msPreviewUNC.ToLower(), "about:blank", false) != 0)
                    {
                        if (NetworkSecurity.FileExists(msPreviewUNC))
                        {
                            pvPreview.PreviewFile("foo", msPreviewUNC, Path.GetExtension(msPreviewUNC).Replace(".", "").ToUpper(), "", mnPreviewTrackReference);
                        }
                        else
                        {
                            pvPreview.PreviewFile("foo", msPreviewDoc, Path.GetExtension(msPreviewDoc).Replace(".", "").ToUpper(), "", mnPreviewTrackReference);
                        }
                    }
                }
                return;
            }
            catch (Exception ex2)
            {
                ProjectData.SetProjectError(ex2);
                Exception ex3 = ex2;
                ProjectData.ClearProjectError();
            }
        }

        private void lvCaseDocuments_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            object oSource;
            TextBlock oTBSource = null;
            ListViewItem oLI = null;
            try
            {
                oTBSource = e.OriginalSource as TextBlock;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex1 = ex;
                ProjectData.ClearProjectError();
            }

            if (oTBSource is null)
            {
                try
                {
                    oSource = RuntimeHelpers.GetObjectValue(e.OriginalSource);
                    oLI = NewLateBinding.LateGet(oSource, null, "TemplatedParent", new object[] {}, null, null, null) as ListViewItem;
                }
                catch (Exception ex2)
                {
                    ProjectData.SetProjectError(ex2);
                    Exception ex3 = ex2;
                    ProjectData.ClearProjectError();
                }

                if (oLI is null)
                    return;
            }

            // processed double-click
            OpenDocuments();
        }

        private void lvCaseDocuments_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (poClass.IsOpen == true)
            {
                poClass.IsOpen = false;
                ProcessClassFilter();
            }

            if (poType.IsOpen == true)
            {
                poType.IsOpen = false;
                ProcessTypeFilter();
            }
        }

        private void lvCaseDocuments_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DoSelectionChanged();
        }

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
                        ProjectData.SetProjectError(ex);
                        var ex1 = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex2)
                    {
                        ProjectData.SetProjectError(ex2);
                        var ex3 = ex2;
                        ProjectData.ClearProjectError();
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex4)
            {
                ProjectData.SetProjectError(ex4);
                var ex5 = ex4;
                ProjectData.ClearProjectError();
            }

            var nCount = lvCaseDocuments.SelectedItems.Count;
            if (nCount == 0)
            {
                foreach (CaseAttachment oAttachment in lvCaseDocuments.Items)
                    oAttachment.AlreadyClicked = false;
                SubmitPreview("about:blank", "about:blank", "about:blank", 0);
            }
            else
            {
                try
                {
                    bool bClickedValue;
                    bClickedValue = false;
                    foreach (CaseAttachment oAttachment in lvCaseDocuments.SelectedItems)
                    {
                        if (oAttachment.AlreadyClicked == false)
                        {
                            bClickedValue = true;
                            DocPreviewEventHandler evnt = DocPreviewEvent;
                            if (evnt is object)
                            {
                                evnt(Conversions.ToInteger(oAttachment.TrackReference));
                            }

                            SubmitPreview(oAttachment.FilePath, oAttachment.UNCFilePath, oAttachment.TempFilePath, Conversions.ToInteger(oAttachment.TrackReference));
                        }

                        oAttachment.AlreadyClicked = true;
                    }

                    if (bClickedValue == false)
                    {
                        var oAttachment = (CaseAttachment)lvCaseDocuments.SelectedItems[0];
                        SubmitPreview(oAttachment.FilePath, oAttachment.UNCFilePath, oAttachment.TempFilePath, Conversions.ToInteger(oAttachment.TrackReference));
                    }

                    foreach (CaseAttachment oAttachment in lvCaseDocuments.Items)
                    {
                        oAttachment.AlreadyClicked = false;
                    }

                    foreach (CaseAttachment oAttachment in lvCaseDocuments.SelectedItems)
                        oAttachment.AlreadyClicked = true;
                }
                catch (Exception ex6)
                {
                    ProjectData.SetProjectError(ex6);
                    var ex7 = ex6;
                    ProjectData.ClearProjectError();
                }
            }
        }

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

        private void SetSortButtonVisibility()
        {
            HideAllSortButtons();
            string switchExpr = msSorting;
            switch (switchExpr ?? "")
            {
                case "0":
                    {

                        // default
                        break;
                    }

                case "1":
                    {
                        btnSortTypeUp.Visibility = Visibility.Visible;
                        break;
                    }

                case "2":
                    {
                        btnSortTypeDown.Visibility = Visibility.Visible;
                        break;
                    }

                case "3":
                    {
                        btnSortClassUp.Visibility = Visibility.Visible;
                        break;
                    }

                case "4":
                    {
                        btnSortClassDown.Visibility = Visibility.Visible;
                        break;
                    }

                case "5":
                    {
                        btnSortDocumentUp.Visibility = Visibility.Visible;
                        break;
                    }

                case "6":
                    {
                        btnSortDocumentDown.Visibility = Visibility.Visible;
                        break;
                    }

                case "7":
                    {
                        btnSortDateUp.Visibility = Visibility.Visible;
                        break;
                    }

                case "8":
                    {
                        btnSortDateDown.Visibility = Visibility.Visible;
                        break;
                    }

                case "9":
                    {
                        btnSortEnteredUp.Visibility = Visibility.Visible;
                        break;
                    }

                case "10":
                    {
                        btnSortEnteredDown.Visibility = Visibility.Visible;
                        break;
                    }
            }
        }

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
                        ProjectData.SetProjectError(ex);
                        var ex1 = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex2)
                    {
                        ProjectData.SetProjectError(ex2);
                        var ex3 = ex2;
                        ProjectData.ClearProjectError();
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex4)
            {
                ProjectData.SetProjectError(ex4);
                var ex5 = ex4;
                ProjectData.ClearProjectError();
            }

            if (poType.IsOpen == false)
            {
                if (Operators.CompareString(msSorting, "1", false) == 0)
                {
                    msSorting = "2";
                }
                else if (Operators.CompareString(msSorting, "2", false) == 0)
                {
                    msSorting = "0";
                }
                else
                {
                    msSorting = "1";
                }

                SetSortButtonVisibility();
            }

            CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
            if (evnt is object)
            {
                evnt();
            }
        }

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
                        ProjectData.SetProjectError(ex);
                        var ex1 = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex2)
                    {
                        ProjectData.SetProjectError(ex2);
                        var ex3 = ex2;
                        ProjectData.ClearProjectError();
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex4)
            {
                ProjectData.SetProjectError(ex4);
                var ex5 = ex4;
                ProjectData.ClearProjectError();
            }

            if (Operators.CompareString(msSorting, "5", false) == 0)
            {
                msSorting = "6";
            }
            else if (Operators.CompareString(msSorting, "6", false) == 0)
            {
                msSorting = "0";
            }
            else
            {
                msSorting = "5";
            }

            SetSortButtonVisibility();
            CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
            if (evnt is object)
            {
                evnt();
            }
        }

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
                        ProjectData.SetProjectError(ex);
                        var ex1 = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex2)
                    {
                        ProjectData.SetProjectError(ex2);
                        var ex3 = ex2;
                        ProjectData.ClearProjectError();
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex4)
            {
                ProjectData.SetProjectError(ex4);
                var ex5 = ex4;
                ProjectData.ClearProjectError();
            }

            if (poClass.IsOpen == false)
            {
                if (Operators.CompareString(msSorting, "3", false) == 0)
                {
                    msSorting = "4";
                }
                else if (Operators.CompareString(msSorting, "4", false) == 0)
                {
                    msSorting = "0";
                }
                else
                {
                    msSorting = "3";
                }

                SetSortButtonVisibility();
            }

            CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
            if (evnt is object)
            {
                evnt();
            }
        }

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
                        ProjectData.SetProjectError(ex);
                        var ex1 = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex2)
                    {
                        ProjectData.SetProjectError(ex2);
                        var ex3 = ex2;
                        ProjectData.ClearProjectError();
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex4)
            {
                ProjectData.SetProjectError(ex4);
                var ex5 = ex4;
                ProjectData.ClearProjectError();
            }

            if (poClass.IsOpen == false)
            {
                if (Operators.CompareString(msSorting, "7", false) == 0)
                {
                    msSorting = "8";
                }
                else if (Operators.CompareString(msSorting, "8", false) == 0)
                {
                    msSorting = "0";
                }
                else
                {
                    msSorting = "7";
                }

                SetSortButtonVisibility();
            }

            CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
            if (evnt is object)
            {
                evnt();
            }
        }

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
                        ProjectData.SetProjectError(ex);
                        var ex1 = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex2)
                    {
                        ProjectData.SetProjectError(ex2);
                        var ex3 = ex2;
                        ProjectData.ClearProjectError();
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex4)
            {
                ProjectData.SetProjectError(ex4);
                var ex5 = ex4;
                ProjectData.ClearProjectError();
            }

            if (poClass.IsOpen == false)
            {
                if (Operators.CompareString(msSorting, "9", false) == 0)
                {
                    msSorting = "10";
                }
                else if (Operators.CompareString(msSorting, "10", false) == 0)
                {
                    msSorting = "0";
                }
                else
                {
                    msSorting = "9";
                }

                SetSortButtonVisibility();
            }

            CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
            if (evnt is object)
            {
                evnt();
            }
        }

        private ComboBox _oEmailExclusions;

        private ComboBox oEmailExclusions
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _oEmailExclusions;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                SelectionChangedEventHandler oSelectionChangedHandler = new SelectionChangedEventHandler(oEmailExclusions_SelectionChanged);
                if (_oEmailExclusions != null)
                {
                    _oEmailExclusions.SelectionChanged -= oSelectionChangedHandler;
                }

                _oEmailExclusions = value;
                if (_oEmailExclusions != null)
                {
                    _oEmailExclusions.SelectionChanged += oSelectionChangedHandler;
                }
            }
        }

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
                        ProjectData.SetProjectError(ex);
                        var ex1 = ex;
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        tmrSelectionChanged.Enabled = false;
                    }
                    catch (Exception ex2)
                    {
                        ProjectData.SetProjectError(ex2);
                        var ex3 = ex2;
                        ProjectData.ClearProjectError();
                    }
                }

                tmrSelectionChanged = null;
            }
            catch (Exception ex4)
            {
                ProjectData.SetProjectError(ex4);
                var ex5 = ex4;
                ProjectData.ClearProjectError();
            }

            bool bExclusions;
            bExclusions = true;
            bool bExclusionsTemp;
            bExclusionsTemp = bExclusions == (cbEmails.SelectedIndex == 0);
            if (bExclusionsTemp == true)
            {
                EmailExclusions = "";
            }
            else
            {
                bool bMyExclusionsTemp = bExclusions == (cbEmails.SelectedIndex == 1);
                if (bMyExclusionsTemp == true)
                {
                    EmailExclusions = "O";
                }
                else
                {
                    bool bAllExclusionsTemp = bExclusions == (cbEmails.SelectedIndex == 2);
                    if (bAllExclusionsTemp == true)
                    {
                        EmailExclusions = "A";
                    }
                    else
                    {
                        EmailExclusions = "";
                    }
                }
            }

            CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
            if (evnt is object)
            {
                evnt();
            }
        }

        private Grid _gMainGrid;

        internal virtual Grid gMainGrid
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _gMainGrid;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gMainGrid = value;
            }
        }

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

        private void TypeFilter_MouseLeave(object sender, MouseEventArgs e)
        {
            poType.IsOpen = false;
            ProcessTypeFilter();
        }

        private void ClassFilter_MouseLeave(object sender, MouseEventArgs e)
        {
            poClass.IsOpen = false;
            ProcessClassFilter();
        }

        private TextBlock _tbSelectedCase;

        internal virtual TextBlock tbSelectedCase
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _tbSelectedCase;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tbSelectedCase = value;
            }
        }

        private TextBlock _lblCaseCode;

        internal virtual TextBlock lblCaseCode
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _lblCaseCode;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblCaseCode = value;
            }
        }

        private TextBlock _lblCaseDesc;

        internal virtual TextBlock lblCaseDesc
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _lblCaseDesc;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblCaseDesc = value;
            }
        }

        private TextBox _txtSearch;

        internal virtual TextBox txtSearch
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _txtSearch;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                KeyEventHandler oKeyUpHandler = new KeyEventHandler(txtSearch_KeyUp);
                if (_txtSearch != null)
                {
                    _txtSearch.KeyUp -= oKeyUpHandler;
                }

                _txtSearch = value;
                if (_txtSearch != null)
                {
                    _txtSearch.KeyUp += oKeyUpHandler;
                }
            }
        }

        private KHButtons.BorderedLeftImageButton _btnGoSearch;

        internal virtual KHButtons.BorderedLeftImageButton btnGoSearch
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnGoSearch;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                KHButtons.BorderedLeftImageButton.ClickEventHandler oClickHandler = new KHButtons.BorderedLeftImageButton.ClickEventHandler(btnGoSearch_Click);
                if (_btnGoSearch != null)
                {
                    _btnGoSearch.Click -= oClickHandler;
                }

                _btnGoSearch = value;
                if (_btnGoSearch != null)
                {
                    _btnGoSearch.Click += oClickHandler;
                }
            }
        }

        private KHButtons.BorderedLeftImageButton _btnClearSearch;

        internal virtual KHButtons.BorderedLeftImageButton btnClearSearch
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnClearSearch;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                KHButtons.BorderedLeftImageButton.ClickEventHandler oClickHandler = new KHButtons.BorderedLeftImageButton.ClickEventHandler(btnClearSearch_Click);
                if (_btnClearSearch != null)
                {
                    _btnClearSearch.Click -= oClickHandler;
                }

                _btnClearSearch = value;
                if (_btnClearSearch != null)
                {
                    _btnClearSearch.Click += oClickHandler;
                }
            }
        }

        private Grid _gDocFolderGrid;

        internal virtual Grid gDocFolderGrid
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _gDocFolderGrid;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                MouseEventHandler oMouseLeaveHandler = new MouseEventHandler(gDocFolderGrid_MouseLeave);
                if (_gDocFolderGrid != null)
                {
                    _gDocFolderGrid.MouseLeave -= oMouseLeaveHandler;
                }

                _gDocFolderGrid = value;
                if (_gDocFolderGrid != null)
                {
                    _gDocFolderGrid.MouseLeave += oMouseLeaveHandler;
                }
            }
        }

        private Grid _gFolderView;

        internal virtual Grid gFolderView
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _gFolderView;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                MouseEventHandler oMouseEnterHandler = new MouseEventHandler(gFolderView_MouseEnter);
                if (_gFolderView != null)
                {
                    _gFolderView.MouseEnter -= oMouseEnterHandler;
                }

                _gFolderView = value;
                if (_gFolderView != null)
                {
                    _gFolderView.MouseEnter += oMouseEnterHandler;
                }
            }
        }

        private Grid _gdfControlContainer;

        internal virtual Grid gdfControlContainer
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _gdfControlContainer;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gdfControlContainer = value;
            }
        }

        private Grid _gFolderPinToggle;

        internal virtual Grid gFolderPinToggle
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _gFolderPinToggle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                MouseButtonEventHandler oMouseLeftButtonUpHandler = new MouseButtonEventHandler(gFolderPinToggle_MouseLeftButtonUp);
                if (_gFolderPinToggle != null)
                {
                    _gFolderPinToggle.MouseLeftButtonUp -= oMouseLeftButtonUpHandler;
                }

                _gFolderPinToggle = value;
                if (_gFolderPinToggle != null)
                {
                    _gFolderPinToggle.MouseLeftButtonUp += oMouseLeftButtonUpHandler;
                }
            }
        }

        private Image _gFoldersPinOff;

        internal virtual Image gFoldersPinOff
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _gFoldersPinOff;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gFoldersPinOff = value;
            }
        }

        private Image _gFoldersPinOn;

        internal virtual Image gFoldersPinOn
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _gFoldersPinOn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gFoldersPinOn = value;
            }
        }

        private void dfControl_GetTreeView(DocFolderMaintenanceMode MaintenanceMode, string sKey, int iFolderID, ref DataSet oDS)
        {
            oDS = moDocFolders;
        }

        private void dfControl_SelectedFolderChanged(int FolderID, string FolderName, string FolderPath)
        {
            CriteriaChangedEventHandler evnt = CriteriaChangedEvent;
            if (evnt is object)
            {
                evnt();
            }

            lvCaseDocuments.ItemsSource = colAttachments;
        }

        private void gFolderView_MouseEnter(object sender, MouseEventArgs e)
        {
            ShowFolders();
        }

        private void ShowFolders()
        {
            gFolderView.Visibility = Visibility.Collapsed;
            gdfControlContainer.Visibility = Visibility.Visible;
            dfControl.FolderID = 0;
            dfControl.KeyValue = CaseRef;
            GetDocFolderTreeEventHandler evnt = GetDocFolderTreeEvent;
            if (evnt is object)
            {
                evnt(CaseRef, ref moDocFolders);
            }

            if (tmrLoadDocFolders is object)
            {
                tmrLoadDocFolders.Stop();
                tmrLoadDocFolders.Enabled = false;
                tmrLoadDocFolders = null;
            }

            tmrLoadDocFolders = new WinForms.Timer();
            tmrLoadDocFolders.Interval = 100;
            tmrLoadDocFolders.Start();
        }

        private void gDocFolderGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            if (gFoldersPinOff.Visibility == Visibility.Visible)
            {
                gdfControlContainer.Visibility = Visibility.Collapsed;
                gFolderView.Visibility = Visibility.Visible;
            }
        }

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

            RegistryKey oKey;
            oKey = Globals.GetKHOUTLRegistryKey();
            if (gFoldersPinOff.Visibility == Visibility.Visible)
                oKey.SetValue("OpenCaseAttachments_folderpin", "off", RegistryValueKind.String);
            else
                oKey.SetValue("OpenCaseAttachments_folderpin", "on", RegistryValueKind.String);
        }

        private DocFolderControl _dfControl;

        internal virtual DocFolderControl dfControl
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _dfControl;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                DocFolderControl.GetTreeViewEventHandler oGetTreeViewHandler = new DocFolderControl.GetTreeViewEventHandler(dfControl_GetTreeView);
                DocFolderControl.SelectedFolderChangedEventHandler oSelectedFolderChangedHandler = new DocFolderControl.SelectedFolderChangedEventHandler(dfControl_SelectedFolderChanged);
                if (_dfControl != null)
                {
                    _dfControl.GetTreeView -= oGetTreeViewHandler;
                    _dfControl.SelectedFolderChanged -= oSelectedFolderChangedHandler;
                }

                _dfControl = value;
                if (_dfControl != null)
                {
                    _dfControl.GetTreeView += oGetTreeViewHandler;
                    _dfControl.SelectedFolderChanged += oSelectedFolderChangedHandler;
                }
            }
        }

        private ListView _lvCaseDocuments;

        internal virtual ListView lvCaseDocuments
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _lvCaseDocuments;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                MouseButtonEventHandler oMouseDoubleClickHandler = new MouseButtonEventHandler(lvCaseDocuments_MouseDoubleClick);
                MouseButtonEventHandler oMouseUpHandler = new MouseButtonEventHandler(lvCaseDocuments_MouseUp);
                SelectionChangedEventHandler oSelectionChangedHandler = new SelectionChangedEventHandler(lvCaseDocuments_SelectionChanged);
                if (_lvCaseDocuments != null)
                {
                    _lvCaseDocuments.MouseDoubleClick -= oMouseDoubleClickHandler;
                    _lvCaseDocuments.MouseUp -= oMouseUpHandler;
                    _lvCaseDocuments.SelectionChanged -= oSelectionChangedHandler;
                }

                _lvCaseDocuments = value;
                if (_lvCaseDocuments != null)
                {
                    _lvCaseDocuments.MouseDoubleClick += oMouseDoubleClickHandler;
                    _lvCaseDocuments.MouseUp += oMouseUpHandler;
                    _lvCaseDocuments.SelectionChanged += oSelectionChangedHandler;
                }
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnSortTypeDown;

        internal virtual KHButtons.BorderlessLeftImageButton btnSortTypeDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnSortTypeDown;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnSortTypeDown = value;
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnSortTypeUp;

        internal virtual KHButtons.BorderlessLeftImageButton btnSortTypeUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnSortTypeUp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnSortTypeUp = value;
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnFilterType;

        internal virtual KHButtons.BorderlessLeftImageButton btnFilterType
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnFilterType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                KHButtons.BorderlessLeftImageButton.ClickEventHandler oClickHandler = new KHButtons.BorderlessLeftImageButton.ClickEventHandler(btnFilterType_Click);
                MouseButtonEventHandler oMouseDownHandler = new MouseButtonEventHandler(btnFilterType_MouseDown);
                if (_btnFilterType != null)
                {
                    _btnFilterType.Click -= oClickHandler;
                    _btnFilterType.MouseDown -= oMouseDownHandler;
                }

                _btnFilterType = value;
                if (_btnFilterType != null)
                {
                    _btnFilterType.Click += oClickHandler;
                    _btnFilterType.MouseDown += oMouseDownHandler;
                }
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnFilteredType;

        internal virtual KHButtons.BorderlessLeftImageButton btnFilteredType
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnFilteredType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                KHButtons.BorderlessLeftImageButton.ClickEventHandler oClickHandler = new KHButtons.BorderlessLeftImageButton.ClickEventHandler(btnFilterType_Click);
                MouseButtonEventHandler oMouseDownHandler = new MouseButtonEventHandler(btnFilteredType_MouseDown);
                if (_btnFilteredType != null)
                {
                    _btnFilteredType.Click -= oClickHandler;
                    _btnFilteredType.MouseDown -= oMouseDownHandler;
                }

                _btnFilteredType = value;
                if (_btnFilteredType != null)
                {
                    _btnFilteredType.Click += oClickHandler;
                    _btnFilteredType.MouseDown += oMouseDownHandler;
                }
            }
        }

        private Popup _poType;

        internal virtual Popup poType
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _poType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _poType = value;
            }
        }

        private Grid _TypeFilter;

        internal virtual Grid TypeFilter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _TypeFilter;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                MouseEventHandler oMouseLeaveHandler = new MouseEventHandler(TypeFilter_MouseLeave);
                if (_TypeFilter != null)
                {
                    _TypeFilter.MouseLeave -= oMouseLeaveHandler;
                }

                _TypeFilter = value;
                if (_TypeFilter != null)
                {
                    _TypeFilter.MouseLeave += oMouseLeaveHandler;
                }
            }
        }

        private ListView _lvTypeFilter;

        internal virtual ListView lvTypeFilter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _lvTypeFilter;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lvTypeFilter = value;
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnSortDocumentDown;

        internal virtual KHButtons.BorderlessLeftImageButton btnSortDocumentDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnSortDocumentDown;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnSortDocumentDown = value;
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnSortDocumentUp;

        internal virtual KHButtons.BorderlessLeftImageButton btnSortDocumentUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnSortDocumentUp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnSortDocumentUp = value;
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnSortClassDown;

        internal virtual KHButtons.BorderlessLeftImageButton btnSortClassDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnSortClassDown;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnSortClassDown = value;
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnSortClassUp;

        internal virtual KHButtons.BorderlessLeftImageButton btnSortClassUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnSortClassUp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnSortClassUp = value;
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnFilterClass;

        internal virtual KHButtons.BorderlessLeftImageButton btnFilterClass
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnFilterClass;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                KHButtons.BorderlessLeftImageButton.ClickEventHandler oClickHandler = new KHButtons.BorderlessLeftImageButton.ClickEventHandler(btnFilterClass_Click);
                MouseButtonEventHandler oMouseDownHandler = new MouseButtonEventHandler(btnFilterClass_MouseDown);
                if (_btnFilterClass != null)
                {
                    _btnFilterClass.Click -= oClickHandler;
                    _btnFilterClass.MouseDown -= oMouseDownHandler;
                }

                _btnFilterClass = value;
                if (_btnFilterClass != null)
                {
                    _btnFilterClass.Click += oClickHandler;
                    _btnFilterClass.MouseDown += oMouseDownHandler;
                }
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnFilteredClass;

        internal virtual KHButtons.BorderlessLeftImageButton btnFilteredClass
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnFilteredClass;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                KHButtons.BorderlessLeftImageButton.ClickEventHandler oClickHandler = new KHButtons.BorderlessLeftImageButton.ClickEventHandler(btnFilterClass_Click);
                MouseButtonEventHandler oMouseDownHandler = new MouseButtonEventHandler(btnFilteredClass_MouseDown);
                if (_btnFilteredClass != null)
                {
                    _btnFilteredClass.Click -= oClickHandler;
                    _btnFilteredClass.MouseDown -= oMouseDownHandler;
                }

                _btnFilteredClass = value;
                if (_btnFilteredClass != null)
                {
                    _btnFilteredClass.Click += oClickHandler;
                    _btnFilteredClass.MouseDown += oMouseDownHandler;
                }
            }
        }

        private Popup _poClass;

        internal virtual Popup poClass
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _poClass;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _poClass = value;
            }
        }

        private Grid _ClassFilter;

        internal virtual Grid ClassFilter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _ClassFilter;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                MouseEventHandler oMouseLeaveHandler = new MouseEventHandler(ClassFilter_MouseLeave);
                if (_ClassFilter != null)
                {
                    _ClassFilter.MouseLeave -= oMouseLeaveHandler;
                }

                _ClassFilter = value;
                if (_ClassFilter != null)
                {
                    _ClassFilter.MouseLeave += oMouseLeaveHandler;
                }
            }
        }

        private ListView _lvClassFilter;

        internal virtual ListView lvClassFilter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _lvClassFilter;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lvClassFilter = value;
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnSortDateDown;

        internal virtual KHButtons.BorderlessLeftImageButton btnSortDateDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnSortDateDown;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnSortDateDown = value;
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnSortDateUp;

        internal virtual KHButtons.BorderlessLeftImageButton btnSortDateUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnSortDateUp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnSortDateUp = value;
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnSortEnteredDown;

        internal virtual KHButtons.BorderlessLeftImageButton btnSortEnteredDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnSortEnteredDown;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnSortEnteredDown = value;
            }
        }

        private KHButtons.BorderlessLeftImageButton _btnSortEnteredUp;

        internal virtual KHButtons.BorderlessLeftImageButton btnSortEnteredUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnSortEnteredUp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnSortEnteredUp = value;
            }
        }

        private ComboBox _cbEmails;

        internal virtual ComboBox cbEmails
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _cbEmails;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _cbEmails = value;
            }
        }

        private Button _btnOpen;

        internal virtual Button btnOpen
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnOpen;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                RoutedEventHandler oClickHandler = new RoutedEventHandler(btnOpen_Click);
                if (_btnOpen != null)
                {
                    _btnOpen.Click -= oClickHandler;
                }

                _btnOpen = value;
                if (_btnOpen != null)
                {
                    _btnOpen.Click += oClickHandler;
                }
            }
        }

        private void PDFZoomSettingChanged()
        {
            RegistryKey oKey;
            oKey = Globals.GetKHOUTLRegistryKey();
            oKey.SetValue("OpenCaseAttachmentsZoomFit", pvPreview.PDFFitToWidth.ToString());
            if (pvPreview.PDFZoomFactor != 0.0d)
                oKey.SetValue("OpenCaseAttachmentsZoomFactor", pvPreview.PDFZoomFactor.ToString());
        }

        private void SetPreviewPDFZoom()
        {
            RegistryKey oKey;
            oKey = Globals.GetKHOUTLRegistryKey();
            bool bFitToWidth = true;
            try
            {
                if (bool.TryParse(Conversions.ToString(oKey.GetValue("OpenCaseAttachmentsZoomFit", "True")), out bFitToWidth))
                    pvPreview.PDFFitToWidth = bFitToWidth;
                else
                {
                    bFitToWidth = true;
                    pvPreview.PDFFitToWidth = bFitToWidth;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                bFitToWidth = true;
                pvPreview.PDFFitToWidth = bFitToWidth;
                ProjectData.ClearProjectError();
            }

            if (bFitToWidth == false)
            {
                double nPDFZoomFactor = 100d;
                try
                {
                    if (double.TryParse(Conversions.ToString(oKey.GetValue("OpenCaseAttachmentsZoomFactor", "100")), out nPDFZoomFactor))
                    {
                        if (nPDFZoomFactor != 0.0d)
                        {
                            pvPreview.PDFZoomFactor = nPDFZoomFactor;
                        }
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
                    ProjectData.SetProjectError(ex);
                    pvPreview.PDFFitToWidth = true;
                    ProjectData.ClearProjectError();
                }
            }

            pvPreview.PDFZoomSettingChanged -= new PreviewControl.PDFZoomSettingChangedEventHandler(PDFZoomSettingChanged);
            pvPreview.PDFZoomSettingChanged += new PreviewControl.PDFZoomSettingChangedEventHandler(PDFZoomSettingChanged);
        }

        private PreviewControl _pvPreview;

        internal virtual PreviewControl pvPreview
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _pvPreview;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pvPreview = value;
            }
        }

        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            Uri resourceLocater = new Uri("/LorroRix;component/OpenCaseAttachmentsFmw.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                gMainGrid = (Grid)target;
            }
            else if (connectionId == 2)
            {
                tbSelectedCase = (TextBlock)target;
            }
            else if (connectionId == 3)
            {
                lblCaseCode = (TextBlock)target;
            }
            else if (connectionId == 4)
            {
                lblCaseDesc = (TextBlock)target;
            }
            else if (connectionId == 5)
            {
                txtSearch = (TextBox)target;
            }
            else if (connectionId == 6)
            {
                btnGoSearch = (KHButtons.BorderedLeftImageButton)target;
            }
            else if (connectionId == 7)
            {
                btnClearSearch = (KHButtons.BorderedLeftImageButton)target;
            }
            else if (connectionId == 8)
            {
                gDocFolderGrid = (Grid)target;
            }
            else if (connectionId == 9)
            {
                gFolderView = (Grid)target;
            }
            else if (connectionId == 10)
            {
                gdfControlContainer = (Grid)target;
            }
            else if (connectionId == 11)
            {
                gFolderPinToggle = (Grid)target;
            }
            else if (connectionId == 12)
            {
                gFoldersPinOff = (Image)target;
            }
            else if (connectionId == 13)
            {
                gFoldersPinOn = (Image)target;
            }
            else if (connectionId == 14)
            {
                dfControl = (DocFolderControl)target;
            }
            else if (connectionId == 15)
            {
                lvCaseDocuments = (ListView)target;
            }
            else if (connectionId == 16)
            {
                ((GridViewColumnHeader)target).Click += new RoutedEventHandler(SortTypeClick);
            }
            else if (connectionId == 17)
            {
                btnSortTypeDown = (KHButtons.BorderlessLeftImageButton)target;
                btnSortTypeDown.Click += new KHButtons.BorderlessLeftImageButton.ClickEventHandler(SortTypeClick);
            }
            else if (connectionId == 18)
            {
                btnSortTypeUp = (KHButtons.BorderlessLeftImageButton)target;
                btnSortTypeUp.Click += new KHButtons.BorderlessLeftImageButton.ClickEventHandler(SortTypeClick);
            }
            else if (connectionId == 19)
            {
                btnFilterType = (KHButtons.BorderlessLeftImageButton)target;
            }
            else if (connectionId == 20)
            {
                btnFilteredType = (KHButtons.BorderlessLeftImageButton)target;
            }
            else if (connectionId == 21)
            {
                poType = (Popup)target;
            }
            else if (connectionId == 22)
            {
                TypeFilter = (Grid)target;
            }
            else if (connectionId == 23)
            {
                lvTypeFilter = (ListView)target;
            }
            else if (connectionId == 24)
            {
                ((GridViewColumnHeader)target).Click += new RoutedEventHandler(SortDocumentClick);
            }
            else if (connectionId == 25)
            {
                btnSortDocumentDown = (KHButtons.BorderlessLeftImageButton)target;
                btnSortDocumentDown.Click += new KHButtons.BorderlessLeftImageButton.ClickEventHandler(SortDocumentClick);
            }
            else if (connectionId == 26)
            {
                btnSortDocumentUp = (KHButtons.BorderlessLeftImageButton)target;
                btnSortDocumentUp.Click += new KHButtons.BorderlessLeftImageButton.ClickEventHandler(SortDocumentClick);
            }
            else if (connectionId == 27)
            {
                ((GridViewColumnHeader)target).Click += new RoutedEventHandler(SortClassClick);
            }
            else if (connectionId == 28)
            {
                btnSortClassDown = (KHButtons.BorderlessLeftImageButton)target;
                btnSortClassDown.Click += new KHButtons.BorderlessLeftImageButton.ClickEventHandler(SortClassClick);
            }
            else if (connectionId == 29)
            {
                btnSortClassUp = (KHButtons.BorderlessLeftImageButton)target;
                btnSortClassUp.Click += new KHButtons.BorderlessLeftImageButton.ClickEventHandler(SortClassClick);
            }
            else if (connectionId == 30)
            {
                btnFilterClass = (KHButtons.BorderlessLeftImageButton)target;
            }
            else if (connectionId == 31)
            {
                btnFilteredClass = (KHButtons.BorderlessLeftImageButton)target;
            }
            else if (connectionId == 32)
            {
                poClass = (Popup)target;
            }
            else if (connectionId == 33)
            {
                ClassFilter = (Grid)target;
            }
            else if (connectionId == 34)
            {
                lvClassFilter = (ListView)target;
            }
            else if (connectionId == 35)
            {
                ((GridViewColumnHeader)target).Click += new RoutedEventHandler(SortDateClick);
            }
            else if (connectionId == 36)
            {
                btnSortDateDown = (KHButtons.BorderlessLeftImageButton)target;
                btnSortDateDown.Click += new KHButtons.BorderlessLeftImageButton.ClickEventHandler(SortDateClick);
            }
            else if (connectionId == 37)
            {
                btnSortDateUp = (KHButtons.BorderlessLeftImageButton)target;
                btnSortDateUp.Click += new KHButtons.BorderlessLeftImageButton.ClickEventHandler(SortDateClick);
            }
            else if (connectionId == 38)
            {
                ((GridViewColumnHeader)target).Click += new RoutedEventHandler(SortEnteredClick);
            }
            else if (connectionId == 39)
            {
                btnSortEnteredDown = (KHButtons.BorderlessLeftImageButton)target;
                btnSortEnteredDown.Click += new KHButtons.BorderlessLeftImageButton.ClickEventHandler(SortEnteredClick);
            }
            else if (connectionId == 40)
            {
                btnSortEnteredUp = (KHButtons.BorderlessLeftImageButton)target;
                btnSortEnteredUp.Click += new KHButtons.BorderlessLeftImageButton.ClickEventHandler(SortEnteredClick);
            }
            else if (connectionId == 41)
            {
                cbEmails = (ComboBox)target;
            }
            else if (connectionId == 42)
            {
                btnOpen = (Button)target;
            }
            else if (connectionId == 43)
            {
                pvPreview = (PreviewControl)target;
            }
            else
            {
                _contentLoaded = true;
            }
        }
    }
}
