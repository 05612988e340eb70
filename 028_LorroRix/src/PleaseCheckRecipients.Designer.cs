namespace LorroRix
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class PleaseCheckRecipients : global::System.Windows.Window, global::System.Windows.Markup.IComponentConnector, global::System.Windows.Markup.IStyleConnector
    {
        private bool _Cancelled;

        [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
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

        private string _CaseCode;

        [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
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

        private string _CaseDescription;

        [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public string CaseDescription
        {
            get
            {
                return _CaseDescription;
            }

            set
            {
                _CaseDescription = value;
            }
        }

        private global::System.Collections.Generic.List<SuspiciousEmailAddress> _SuspiciousAddresses;

        [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Collections.Generic.List<SuspiciousEmailAddress> SuspiciousAddresses
        {
            get
            {
                return _SuspiciousAddresses;
            }

            set
            {
                _SuspiciousAddresses = value;
            }
        }

        public event SuggestedCaseAssociateSelectedEventHandler SuggestedCaseAssociateSelected;

        public delegate void SuggestedCaseAssociateSelectedEventHandler(string CaseCode, CaseAssociateSuggestion oSug, ref bool bSuccess);

        public event LoadAssociateNamesEventHandler LoadAssociateNames;

        public delegate void LoadAssociateNamesEventHandler(SuspiciousEmailAddress oSuspiciousAddress, string sSortBy, SuspiciousEmailAddress.PreferredSortOrder nSortOrder, string sSearch, int nMaxResults, string sCaseCode, SuspiciousEmailAddress.LinkedToCaseTypes nLinkedToCase);

        public event QuickCaseAssociateEventHandler QuickCaseAssociate;

        public delegate void QuickCaseAssociateEventHandler(string sName, string sForename, string sSurname, string sAddress, string sCode, string sEmail, string sCaseCode, string sType, ref bool bSuccess);

        private global::System.Collections.Generic.List<AssociateType> _oTypes;

        [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Collections.Generic.List<AssociateType> oTypes
        {
            get
            {
                return _oTypes;
            }

            set
            {
                _oTypes = value;
            }
        }

        private bool _AllowNewAssociate;

        [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool AllowNewAssociate
        {
            get
            {
                return _AllowNewAssociate;
            }

            set
            {
                _AllowNewAssociate = value;
            }
        }

        private string _msDBVersion;

        [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public string msDBVersion
        {
            get
            {
                return _msDBVersion;
            }

            set
            {
                _msDBVersion = value;
            }
        }

        private long mnDialogLoaded = 0L;

        private void PleaseCheckRecipients_Closed(object sender, global::System.EventArgs e)
        {
            long lnEnd = System.DateTime.Now.Ticks;

            var loDuration = new global::System.TimeSpan(lnEnd - mnDialogLoaded);
            if (loDuration.TotalMinutes > 2d)
                Globals.DoAskToLog(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(this), "Dialog ignored for " + loDuration.TotalMinutes + " minutes");
        }

        private void PleaseCheckRecipients_Loaded(object sender, global::System.Windows.RoutedEventArgs e)
        {
            Globals.DisableMinimizeButton(this);

            lblCaseCode.Text = CaseCode;
            lblCaseDescription.Text = CaseDescription;

            lvAddresses.ItemsSource = SuspiciousAddresses;
        }

        private void btnCancel_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        private void btnOk_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            Cancelled = false;
            Close();
        }

        private void AddSuggestedCaseAssociate(object sender, global::System.Windows.RoutedEventArgs e)
        {
            SuspiciousEmailAddress loSus = null;

            if (sender == null)
                return;
            try
            {
                if (Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(sender, null, "DataContext", new object[] { }, null, null, null) == null)
                    return;
            }
            catch (global::System.Exception ex)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return;
            }

            loSus = Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(sender, null, "DataContext", new object[] { }, null, null, null) as SuspiciousEmailAddress;
            if (loSus is null)
                return;

            if (loSus.oSuggestions is null)
                return;

            if (loSus.oSuggestions.Count == 0)
                return;

            lvAddresses.SelectedItem = loSus;

            lvCASugg.ItemsSource = loSus.oSuggestions;
            tbCASugg.Text = loSus.Address;

            poCASugg.IsOpen = true;
        }

        private void lvCASugg_MouseDoubleClick(object sender, global::System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e is null)
                return;
            if (e.OriginalSource is null)
                return;
            try
            {
                if (Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(e.OriginalSource, null, "DataContext", new object[] { }, null, null, null) == null)
                    return;
            }
            catch (global::System.Exception ex)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return;
            }

            var loAss = Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(e.OriginalSource, null, "DataContext", new object[] { }, null, null, null) as CaseAssociateSuggestion;
            if (loAss is null)
                return;

            bool lbSucc = false;
            if (SuggestedCaseAssociateSelected is object)
                SuggestedCaseAssociateSelected(CaseCode, loAss, ref lbSucc);

            if (lbSucc)
            {
                int lnCount = SuspiciousAddresses.Count;

                int lnC = 0;
                while (lnC < lnCount)
                {
                    var loSus = SuspiciousAddresses[lnC];
                    if (object.ReferenceEquals(loSus, lvAddresses.SelectedItem))
                    {
                        SuspiciousAddresses.RemoveAt(lnC);
                        lnCount -= 1;
                    }
                    else
                        lnC += 1;
                }

                if (SuspiciousAddresses.Count == 0)
                {
                    Cancelled = false;
                    Close();
                }

                lvAddresses.ItemsSource = null;
                lvAddresses.ItemsSource = SuspiciousAddresses;
            }
        }

        private void btnCCLinkOk_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            bool lbSucc = false;

            if (lvCASugg.SelectedItems is null)
                return;
            if (!(lvCASugg.SelectedItems.Count == 1))
                return;

            var loSug = lvCASugg.SelectedItem as CaseAssociateSuggestion;
            if (loSug is null)
                return;

            if (SuggestedCaseAssociateSelected is object)
                SuggestedCaseAssociateSelected(CaseCode, loSug, ref lbSucc);

            if (lbSucc)
            {
                int lnCount = SuspiciousAddresses.Count;

                int lnC = 0;
                while (lnC < lnCount)
                {
                    var loSus = SuspiciousAddresses[lnC];
                    if (object.ReferenceEquals(loSus, lvAddresses.SelectedItem))
                    {
                        SuspiciousAddresses.RemoveAt(lnC);
                        lnCount -= 1;
                    }
                    else
                        lnC += 1;
                }

                if (SuspiciousAddresses.Count == 0)
                {
                    Cancelled = false;
                    Close();
                }

                lvAddresses.ItemsSource = null;
                lvAddresses.ItemsSource = SuspiciousAddresses;
            }
        }

        private void btnCCLinkCancel_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            poCASugg.IsOpen = false;
        }

        private void AddNewCaseAssociate(object sender, global::System.Windows.RoutedEventArgs e)
        {
            SuspiciousEmailAddress loSus = null;

            if (sender == null)
                return;
            try
            {
                if (Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(sender, null, "DataContext", new object[] { }, null, null, null) == null)
                    return;
            }
            catch (global::System.Exception ex)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return;
            }

            loSus = Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(sender, null, "DataContext", new object[] { }, null, null, null) as SuspiciousEmailAddress;
            if (loSus is null)
                return;

            if (loSus.oSuggestions is object)
            {
                if (loSus.oSuggestions.Count > 0)
                    return;
            }

            lvAddresses.SelectedItem = loSus;

            lvCANew.ItemsSource = null;
            ProcessSelectedCaseAssociateName();
            cmCANewAssociatetype.ItemsSource = oTypes;

            tbCANew.Text = loSus.Address;
            tbCANewConEmail.Text = loSus.Address;

            poCANew.HorizontalOffset = -50.0d;
            poCANew.VerticalOffset = -25.0d;
            cbCANewAddProf.IsChecked = false;
            poCANew.IsOpen = true;
        }

        private void cbCANewAddProf_Checked(object sender, global::System.Windows.RoutedEventArgs e)
        {
            if (lvAddresses.SelectedItems is null)
                return;
            if (lvAddresses.SelectedItems.Count == 0)
                return;
            var loSus = lvAddresses.SelectedItem as SuspiciousEmailAddress;
            if (loSus is null)
                return;

            SuspiciousEmailAddress.LinkedToCaseTypes loLinkedToCaseTypes;
            bool lbTrue = true;
            if ((lbTrue != cbCANewLinked.IsChecked.HasValue))
                loLinkedToCaseTypes = SuspiciousEmailAddress.LinkedToCaseTypes.All;
            else if ((lbTrue == cbCANewLinked.IsChecked))
                loLinkedToCaseTypes = SuspiciousEmailAddress.LinkedToCaseTypes.LinkedToCase;
            else
                loLinkedToCaseTypes = SuspiciousEmailAddress.LinkedToCaseTypes.NotLinkedToCase;

            if (LoadAssociateNames is object)
                LoadAssociateNames(loSus, "", SuspiciousEmailAddress.PreferredSortOrder.Ascending, tbCANewSearch.Text, 200, CaseCode, loLinkedToCaseTypes);

            lvCANew.ItemsSource = loSus.AssociateNames;

            poCANew.HorizontalOffset = -150.0d;
            poCANew.VerticalOffset = -175.0d;

            gCANewList.Visibility = global::System.Windows.Visibility.Visible;
        }

        private void cbCANewAddProf_Unchecked(object sender, global::System.Windows.RoutedEventArgs e)
        {
            gCANewList.Visibility = global::System.Windows.Visibility.Collapsed;

            poCANew.HorizontalOffset = -50.0d;
            poCANew.VerticalOffset = -25.0d;

            if (dtCANewTextSearch is object)
            {
                dtCANewTextSearch.Stop();
                dtCANewTextSearch = null;
            }

            dtCANewTextSearch = new global::System.Windows.Forms.Timer();
            dtCANewTextSearch.Interval = 50;
            dtCANewTextSearch.Start();
        }

        private void tbCANewSearch_TextChanged(object sender, global::System.Windows.Controls.TextChangedEventArgs e)
        {
            if (dtCANewTextSearch is object)
            {
                dtCANewTextSearch.Stop();
                dtCANewTextSearch = null;
            }

            dtCANewTextSearch = new global::System.Windows.Forms.Timer();
            dtCANewTextSearch.Interval = 600;
            dtCANewTextSearch.Start();
        }

        private global::System.Windows.Forms.Timer _dtCANewTextSearch;

        private global::System.Windows.Forms.Timer dtCANewTextSearch
        {
            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return _dtCANewTextSearch;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Diagnostics.DebuggerStepThrough(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler oTickHandler = dtCANewTextSearch_Tick;
                if (_dtCANewTextSearch is object)
                {
                    _dtCANewTextSearch.Tick -= oTickHandler;
                }

                _dtCANewTextSearch = value;
                if (_dtCANewTextSearch is object)
                {
                    _dtCANewTextSearch.Tick += oTickHandler;
                }
            }
        }

        private void dtCANewTextSearch_Tick(object sender, global::System.EventArgs e)
        {
            if (dtCANewTextSearch is object)
            {
                dtCANewTextSearch.Stop();
                dtCANewTextSearch = null;
            }

            if (cbCANewAddProf.IsChecked == false)
            {
                lvCANew.ItemsSource = null;
                ProcessSelectedCaseAssociateName();
            }
            else
            {
                if (lvAddresses.SelectedItems is null)
                    return;
                if (lvAddresses.SelectedItems.Count == 0)
                    return;
                var loSus = lvAddresses.SelectedItem as SuspiciousEmailAddress;
                if (loSus is null)
                    return;

                SuspiciousEmailAddress.LinkedToCaseTypes loLinkedToCaseTypes;
                bool lbTrue = true;
                if ((lbTrue != cbCANewLinked.IsChecked.HasValue))
                    loLinkedToCaseTypes = SuspiciousEmailAddress.LinkedToCaseTypes.All;
                else if ((lbTrue == cbCANewLinked.IsChecked))
                    loLinkedToCaseTypes = SuspiciousEmailAddress.LinkedToCaseTypes.LinkedToCase;
                else
                    loLinkedToCaseTypes = SuspiciousEmailAddress.LinkedToCaseTypes.NotLinkedToCase;

                if (LoadAssociateNames is object)
                    LoadAssociateNames(loSus, "", SuspiciousEmailAddress.PreferredSortOrder.Ascending, tbCANewSearch.Text, 200, CaseCode, loLinkedToCaseTypes);

                lvCANew.ItemsSource = loSus.AssociateNames;
            }
        }

        private void cbCANewLinked_Checked(object sender, global::System.Windows.RoutedEventArgs e)
        {
            if (dtCANewTextSearch is object)
            {
                dtCANewTextSearch.Stop();
                dtCANewTextSearch = null;
            }

            dtCANewTextSearch = new global::System.Windows.Forms.Timer();
            dtCANewTextSearch.Interval = 50;
            dtCANewTextSearch.Start();
        }

        private void lvCANew_SelectionChanged(object sender, global::System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ProcessSelectedCaseAssociateName();
        }

        private void ProcessSelectedCaseAssociateName()
        {
            if (lvCANew.lvItems is null)
                cmCANewAssociatetype.SelectedIndex = -1;
            else if (lvCANew.lvItems.SelectedItems is null)
                cmCANewAssociatetype.SelectedIndex = -1;
            else if (lvCANew.lvItems.SelectedItems.Count == 0)
                cmCANewAssociatetype.SelectedIndex = -1;
            else
            {
                var loActiveAss = lvCANew.lvItems.SelectedItem as AssociateName;
                if (loActiveAss is null)
                {
                    cmCANewAssociatetype.SelectedIndex = -1;
                    return;
                }

                int lnC;
                int lnT = cmCANewAssociatetype.Items.Count;
                for (lnC = 0; lnC < lnT; lnC++)
                {
                    var loActiveAssType = cmCANewAssociatetype.Items[lnC] as AssociateType;
                    if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(loActiveAssType.TypeCode.ToLower(), loActiveAss.AssociateTypeCode.ToLower(), false) == 0)
                    {
                        cmCANewAssociatetype.SelectedIndex = lnC;
                        return;
                    }
                }

                cmCANewAssociatetype.SelectedIndex = -1;
            }
        }

        private void btnCANewCancel_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            poCANew.IsOpen = false;
        }

        private void btnCANewOk_Click(object sender, global::System.Windows.RoutedEventArgs e)
        {
            bool lbSucc = default;
            AssociateType loNewAssType;
            AssociateName loExistingAss;
            string lsCode = "";

            if (cmCANewAssociatetype.SelectedIndex == -1)
                return;
            if (cmCANewAssociatetype.SelectedItem is null)
                return;

            loNewAssType = cmCANewAssociatetype.SelectedItem as AssociateType;
            if (loNewAssType is null)
                return;

            if (cbCANewAddProf.IsChecked ?? false)
            {
                if (lvCANew.lvItems is null)
                    return;
                if (lvCANew.lvItems.SelectedItems is null)
                    return;
                if (lvCANew.lvItems.SelectedItems.Count == 0)
                    return;
                loExistingAss = lvCANew.lvItems.SelectedItem as AssociateName;
                if (loExistingAss is null)
                    return;

                lsCode = loExistingAss.Code;
            }

            if (QuickCaseAssociate is object)
                QuickCaseAssociate(tbCANewConName.Text, tbCANewConForename.Text, tbCANewConSurname.Text, tbCANewConAddress.Text, lsCode, tbCANewConEmail.Text, CaseCode, loNewAssType.TypeCode, ref lbSucc);

            if (lbSucc)
            {
                int lnCount = SuspiciousAddresses.Count;

                int lnC = 0;
                while (lnC < lnCount)
                {
                    var loSus = SuspiciousAddresses[lnC];
                    if (object.ReferenceEquals(loSus, lvAddresses.SelectedItem))
                    {
                        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(loSus.Address.ToLower(), tbCANewConEmail.Text.ToLower(), false) == 0)
                        {
                            SuspiciousAddresses.RemoveAt(lnC);
                            lnCount -= 1;
                        }
                        else
                            lnC += 1;
                    }
                    else
                        lnC += 1;
                }

                if (SuspiciousAddresses.Count == 0)
                {
                    Cancelled = false;
                    Close();
                }

                lvAddresses.ItemsSource = null;
                lvAddresses.ItemsSource = SuspiciousAddresses;
            }

            else
            {
                Microsoft.VisualBasic.Interaction.MsgBox("The system was not able to add the new Associate\r\n\r\nYou may still be able to use Evlavel to add Associates\r\n\r\nDatabase Version: " + msDBVersion, global::Microsoft.VisualBasic.MsgBoxStyle.Information, "Cannot add associate");
            }
        }

        public PleaseCheckRecipients(string sCaseLabel, bool bCanAddClientContact)
        {
            Closed += PleaseCheckRecipients_Closed;
            Loaded += PleaseCheckRecipients_Loaded;
            moLastWindowstate = global::System.Windows.WindowState.Normal;

            mnDialogLoaded = System.DateTime.Now.Ticks;

            LabelHelper.GlobalCaseLabel = sCaseLabel;
            Globals.CanAddClientContact = bCanAddClientContact;

            InitializeComponent();

            tbWarningDetails.Text = tbWarningDetails.Text.Replace("case", sCaseLabel.ToLower());
            tbCaseLabel.Text = tbCaseLabel.Text.Replace("Case", sCaseLabel);

            cbCANewLinked.Content = cbCANewLinked.Content.ToString().Replace("Case", sCaseLabel);

            Cancelled = true;
        }

        private global::System.Windows.WindowState moLastWindowstate;

        private void DoNotLetMeMinimize(object sender, global::System.EventArgs e)
        {
            if (WindowState == global::System.Windows.WindowState.Minimized)
                WindowState = moLastWindowstate;
            else
            {
                moLastWindowstate = WindowState;
            }
        }

        private bool gbHeaderDoubleClicked = false;
        private long mnLastHeaderLeftButtonUp = 0L;

        private void ChangeContactType(object sender, global::System.Windows.RoutedEventArgs e)
        {
            if (lvCASugg is null)
                return;

            object lo;
            object loParent;
            global::System.Windows.Controls.GridViewRowPresenter loRowPres;
            CaseAssociateSuggestion loAssSug;

            lo = sender;
            if (lo is null)
                return;

            loParent = global::System.Windows.Media.VisualTreeHelper.GetParent((global::System.Windows.DependencyObject)sender);
            if (loParent is null)
                return;
            loParent = global::System.Windows.Media.VisualTreeHelper.GetParent((global::System.Windows.DependencyObject)loParent);
            if (loParent is null)
                return;

            loRowPres = null;
            loRowPres = loParent as global::System.Windows.Controls.GridViewRowPresenter;
            if (loRowPres is null)
                return;
            if (loRowPres.Content is null)
                return;
            loAssSug = null;
            loAssSug = loRowPres.Content as CaseAssociateSuggestion;
            if (loAssSug is null)
                return;

            var loList = lvCASugg.ItemsSource as global::System.Collections.Generic.List<CaseAssociateSuggestion>;
            int lnCseList = -1;
            int lnC, lnT;
            if (loList is object)
            {
                lnT = loList.Count;
                for (lnC = 0; lnC < lnT; lnC++)
                {
                    if (object.ReferenceEquals(loList[lnC], loAssSug))
                    {
                        lnCseList = lnC;
                        break;
                    }
                }

                if (lnC == lnT)
                    lnCseList = -1;
            }

            var loCA = new ChangeAssociateType(KHWPFMatSearch.Globals.AssociateLabel);

            loCA.oTypes = oTypes;
            loCA.Owner = global::System.Windows.Window.GetWindow(this);
            loCA.Suggestion = loAssSug;
            poCASugg.StaysOpen = true;
            object lovlist = lvCASugg.ItemsSource;
            loCA.ShowDialog();
            poCASugg.StaysOpen = false;
            lvCASugg.ItemsSource = null;
            lvCASugg.ItemsSource = (global::System.Collections.IEnumerable)lovlist;
            if (lnCseList > -1)
            {
                lvCASugg.UnselectAll();
                lvCASugg.SelectedIndex = lnCseList;
            }

            loCA = null;
        }

        private void AddClientContact(object sender, global::System.Windows.RoutedEventArgs e)
        {
            SuspiciousEmailAddress loSus = null;

            if (sender == null)
                return;
            try
            {
                if (Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(sender, null, "DataContext", new object[] { }, null, null, null) == null)
                    return;
            }
            catch (global::System.Exception ex)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return;
            }

            loSus = Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(sender, null, "DataContext", new object[] { }, null, null, null) as SuspiciousEmailAddress;
            if (loSus is null)
                return;

            var loCA = new MelteZo.KHMaintainClientContact(CaseCode, 0, loSus.Address);
            loCA.Owner = global::System.Windows.Window.GetWindow(this);
            loCA.ShowDialog();
            if (loCA.Cancelled)
                loCA = null;
            else
            {
                loCA = null;

                var loList = lvAddresses.ItemsSource as global::System.Collections.Generic.List<SuspiciousEmailAddress>;

                loList.Remove(loSus);

                lvAddresses.ItemsSource = null;
                lvAddresses.ItemsSource = loList;

                if (loList.Count == 0)
                {
                    Cancelled = false;
                    Close();
                }
            }
        }
    }
}
