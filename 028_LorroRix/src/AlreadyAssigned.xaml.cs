using Microsoft.VisualBasic.CompilerServices;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
namespace LorroRix
{
    [DesignerGenerated]
    public class AlreadyAssigned : Window, IComponentConnector
    {
        private long mnDialogLoaded;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _Cancelled;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _sCaseCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _sCaseDesc;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<AssignedMatter> _oAssigned;
        public bool Cancelled
        {
            get {
                return _Cancelled;
            }
            set {
                _Cancelled = value;
            }
        }

        public string sCaseCode
        {
            get {
                return _sCaseCode;
            }
            set {
                _sCaseCode = value;
            }
        }

        public string sCaseDesc
        {
            get {
                return _sCaseDesc;
            }
            set {
                _sCaseDesc = value;
            }
        }

        public List<AssignedMatter> oAssigned
        {
            get {
                return _oAssigned;
            }
            set {
                _oAssigned = value;
            }
        }

        private void AlreadyAssigned_Closed(object sender, EventArgs e)
        {
            KillMyTimers();
            long Ticks = DateTime.Now.Ticks;
            var Span = new TimeSpan(Ticks - mnDialogLoaded);
            if (Span.TotalMinutes > 2) {
                Globals.DoAskToLog(Versioned.TypeName(this), "Dialog ignored for " + Span.TotalMinutes + " minutes", null);
            }
        }

        private void AlreadyAssigned_Loaded(object sender, RoutedEventArgs e)
        {
            Globals.DisableMinimizeButton(this);
            Cancelled = true;
            lblCaseCode.Text = sCaseCode;
            lblCaseDesc.Text = sCaseDesc;
            lvMatters.ItemsSource = oAssigned;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Cancelled = true;
            Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Cancelled = false;
            Close();
        }

        public AlreadyAssigned(string sCaseLabel, string sClientLabel, string sAssociateLabel)
        {
            Closed += AlreadyAssigned_Closed;
            Loaded += AlreadyAssigned_Loaded;
            Cancelled = true;
            mtIdleDialog = null;
            mnDialogLoaded = DateTime.Now.Ticks;
            LabelHelper.GlobalCaseLabel = sCaseLabel;
            LabelHelper.GlobalClientLabel = sClientLabel;
            LabelHelper.GlobalAssociateLabel = sAssociateLabel;
            InitializeComponent();
            if (mtIdleDialog != null)
            {
                try {
                    mtIdleDialog.Stop();
                }
                catch (Exception ex) {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                try {
                    mtIdleDialog.Dispose();
                }
                catch (Exception ex1) {
                    ProjectData.SetProjectError(ex1);
                    ProjectData.ClearProjectError();
                }

                mtIdleDialog = null;
            }

            mtIdleDialog = new System.Windows.Forms.Timer();
            mtIdleDialog.Interval = 900000; // 15 Minutes
            mtIdleDialog.Start();
        }

        private void KillMyTimers()
        {
            if (mtIdleDialog != null)
            {
                try {
                    mtIdleDialog.Stop();
                }
                catch (Exception ex) {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                try {
                    mtIdleDialog.Dispose();
                }
                catch (Exception ex1) {
                    ProjectData.SetProjectError(ex1);
                    ProjectData.ClearProjectError();
                }

                mtIdleDialog = null;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Timer _mtIdleDialog;

        private System.Windows.Forms.Timer mtIdleDialog
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                return _mtIdleDialog;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                var eh = new EventHandler(mtIdleDialog_Tick);
                if (_mtIdleDialog != null) _mtIdleDialog.Tick -= eh;
                _mtIdleDialog = value;
                if (_mtIdleDialog != null) _mtIdleDialog.Tick += eh;
            }
        }

        private void mtIdleDialog_Tick(object sender, EventArgs e)
        {
            KillMyTimers();
            Cancelled = false;
            Close();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Controls.TextBlock _lblCase;

        internal virtual System.Windows.Controls.TextBlock lblCase
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                return _lblCase;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _lblCase = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Controls.TextBlock _lblCaseCode;

        internal virtual System.Windows.Controls.TextBlock lblCaseCode
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                return _lblCaseCode;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _lblCaseCode = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Controls.TextBlock _lblCaseDesc;

        internal virtual System.Windows.Controls.TextBlock lblCaseDesc
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                return _lblCaseDesc;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _lblCaseDesc = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Controls.TextBlock _lblAlreadyAssigned;

        internal virtual System.Windows.Controls.TextBlock lblAlreadyAssigned
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                return _lblAlreadyAssigned;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _lblAlreadyAssigned = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Controls.ListView _lvMatters;

        internal virtual System.Windows.Controls.ListView lvMatters
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                return _lvMatters;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _lvMatters = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Controls.TextBlock _lblProceed;

        internal virtual System.Windows.Controls.TextBlock lblProceed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                return _lblProceed;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _lblProceed = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Controls.Button _btnOk;

        internal virtual System.Windows.Controls.Button btnOk
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                return _btnOk;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                var eh = new RoutedEventHandler(btnOk_Click);
                if (_btnOk != null) _btnOk.Click -= eh;
                _btnOk = value;
                if (_btnOk != null) _btnOk.Click += eh;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Controls.Button _btnCancel;

        internal virtual System.Windows.Controls.Button btnCancel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                return _btnCancel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                var eh = new RoutedEventHandler(btnCancel_Click);
                if (_btnCancel != null) _btnCancel.Click -= eh;
                _btnCancel = value;
                if (_btnCancel != null) _btnCancel.Click += eh;
            }
        }

        private bool _contentLoaded;
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            var resourceLocater = new Uri("/LorroRix;component/alreadyassigned.xaml", UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// Connect
        /// </summary>
        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    {
                        lblCase = (TextBlock)target;
                        break;
                    }

                case 2:
                    {
                        lblCaseCode = (TextBlock)target;
                        break;
                    }

                case 3:
                    {
                        lblCaseDesc = (TextBlock)target;
                        break;
                    }

                case 4:
                    {
                        lblAlreadyAssigned = (TextBlock)target;
                        break;
                    }

                case 5:
                    {
                        lvMatters = (ListView)target;
                        break;
                    }

                case 6:
                    {
                        lblProceed = (TextBlock)target;
                        break;
                    }

                case 7:
                    {
                        btnOk = (Button)target;
                        break;
                    }

                case 8:
                    {
                        btnCancel = (Button)target;
                        break;
                    }

                default:
                    {
                        _contentLoaded = true;
                        break;
                    }
            }
        }
    }
}
