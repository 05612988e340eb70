using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace LorroRix
{
    [DesignerGenerated()]
    public class AssociateNameListview : System.Windows.Controls.UserControl, IComponentConnector
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Controls.ItemContainerGenerator _lvItemContainerGenerator;

        private System.Windows.Controls.ItemContainerGenerator lvItemContainerGenerator
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                return _lvItemContainerGenerator;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                var eh = new EventHandler(lvItemContainerGenerator_StatusChanged);
                if (_lvItemContainerGenerator != null) _lvItemContainerGenerator.StatusChanged -= eh;
                _lvItemContainerGenerator = value;
                if (_lvItemContainerGenerator != null) _lvItemContainerGenerator.StatusChanged += eh;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SelectionChangedEventHandler SelectionChangedEvent;

        public delegate void SelectionChangedEventHandler(object sender, System.Windows.Controls.SelectionChangedEventArgs e);

        public event SelectionChangedEventHandler SelectionChanged
        {
            add {
                SelectionChangedEventHandler SelectionChangedEventEvent = SelectionChangedEvent;
                SelectionChangedEventHandler SelectionChangedEventEvent_Original;
                SelectionChangedEventHandler SelectionChangedEventEvent_Combined;
                do
                {
                    SelectionChangedEventEvent_Original = SelectionChangedEventEvent;
                    SelectionChangedEventEvent_Combined = (SelectionChangedEventHandler)System.Delegate.Combine(SelectionChangedEventEvent_Original, value);
                    SelectionChangedEventEvent = Interlocked.CompareExchange(ref SelectionChangedEvent, SelectionChangedEventEvent_Combined, SelectionChangedEventEvent_Original);
                }
                while (!ReferenceEquals(SelectionChangedEventEvent, SelectionChangedEventEvent_Original));
            }

            remove {
                SelectionChangedEventHandler SelectionChangedEventEvent = SelectionChangedEvent;
                SelectionChangedEventHandler SelectionChangedEventEvent_Original;
                SelectionChangedEventHandler SelectionChangedEventEvent_Combined;
                do
                {
                    SelectionChangedEventEvent_Original = SelectionChangedEventEvent;
                    SelectionChangedEventEvent_Combined = (SelectionChangedEventHandler)System.Delegate.Remove(SelectionChangedEventEvent_Original, value);
                    SelectionChangedEventEvent = Interlocked.CompareExchange(ref SelectionChangedEvent, SelectionChangedEventEvent_Combined, SelectionChangedEventEvent_Original);
                }
                while (!ReferenceEquals(SelectionChangedEventEvent, SelectionChangedEventEvent_Original));
            }
        }

        public List<AssociateName> ItemsSource
        {
            get {
                return lvItems.ItemsSource as List<AssociateName>;
            }

            set {
                lvItems.ItemsSource = value;
            }
        }

        public ListView MyListView
        {
            get {
                return lvItems;
            }
        }

        public GridView MyView
        {
            get {
                return gItemsView;
            }
        }

        private void DoProcessSearchBlocks()
        {
            int i;
            int loopTo;
            if (lvItems is null)
                return;
            if (lvItems.Items is null)
                return;
            int Cnt = lvItems.Items.Count;
            loopTo = checked(Cnt - 1);
            for (i = 0; i <= loopTo; i++)
            {
                var oV = (ListViewItem)lvItems.ItemContainerGenerator.ContainerFromIndex(i);
                if (oV != null)
                    ProcessSearchBlocks(oV);
            }
        }

        private void ProcessSearchBlocks(DependencyObject oD)
        {
            if (oD is null)
                return;
            if (oD is Grid)
            {
                var oG = (Grid)oD;
                if (oG.Name.IndexOf("gsb") == 0)
                {
                    if (oG.Children != null)
                    {
                        if (oG.Children.Count >= 3)
                        {
                            var oValue = oG.Children[1] as TextBlock;
                            var oSearch = oG.Children[2] as TextBlock;
                            var oBlocks = oG.Children[0] as Grid;
                            if (oValue != null & oSearch != null & oBlocks != null)
                            {
                                SetSearchBlocks(oValue, oSearch, oBlocks);
                                return;
                            }
                        }
                    }
                }
            }

            int chldn;
            int chldrn = VisualTreeHelper.GetChildrenCount(oD);
            var loopTo = checked(chldrn - 1);
            for (chldn = 0; chldn <= loopTo; chldn++)
                ProcessSearchBlocks(VisualTreeHelper.GetChild(oD, chldn));
        }

        private void SetSearchBlocks(TextBlock oValue, TextBlock oSearch, Grid oG)
        {
            string sValue, sSearch;
            int nStart;
            System.Drawing.Size aSize;
            Font aF;
            var oSP = new StackPanel();
            Grid oSB;
            TextBlock oTB;
            if (oG is null)
                return;
            while (oG.Children.Count > 0)
                oG.Children.RemoveAt(0);
            if (oValue is null)
                return;
            if (oSearch is null)
                return;
            if (Operators.CompareString(oSearch.Text, "", false) == 0)
                return;
            sValue = oValue.Text;
            sSearch = oSearch.Text;
            aF = new Font(oValue.FontFamily.ToString(), 9f);
            oSP.Orientation = Orientation.Horizontal;
            oSP.HorizontalAlignment = HorizontalAlignment.Left;
            oG.Children.Add(oSP);
            nStart = sValue.IndexOf(sSearch, 0, StringComparison.CurrentCultureIgnoreCase);
            while (nStart > -1)
            {
                oSB = new Grid();
                oSB.Visibility = Visibility.Visible;
                oSB.Background = System.Windows.Media.Brushes.Transparent;
                oSB.Margin = new Thickness(0, 0, 0, 0);
                oSP.Children.Add(oSB);
                oTB = new TextBlock();
                oTB.Text = sValue.Substring(0, nStart);
                oSB.Children.Add(oTB);
                oSB = new Grid();
                oSB.Visibility = Visibility.Visible;
                oSB.Background = System.Windows.Media.Brushes.Yellow;
                oSB.Margin = new Thickness(0, 0, 0, 0);
                oSP.Children.Add(oSB);
                oTB = new TextBlock();
                oTB.Text = sValue.Substring(nStart, sSearch.Length);
                oSB.Children.Add(oTB);
                sValue = sValue.Substring(checked(nStart + sSearch.Length));
                nStart = sValue.IndexOf(sSearch, 0, StringComparison.CurrentCultureIgnoreCase);
            }

            aSize = default;
            aF.Dispose();
            aF = null;
        }

        private void lvItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            DoProcessSearchBlocks();
        }

        public AssociateNameListview()
        {
            InitializeComponent();
            lvItemContainerGenerator = lvItems.ItemContainerGenerator;
        }

        private void lvItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectionChangedEventHandler oE = SelectionChangedEvent;
            if (oE != null)
                oE(RuntimeHelpers.GetObjectValue(sender), e);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Controls.ListView _lvItems;

        internal virtual System.Windows.Controls.ListView lvItems
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                return _lvItems;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                var eh = new System.Windows.Controls.SelectionChangedEventHandler(lvItems_SelectionChanged);
                if (_lvItems != null) _lvItems.SelectionChanged -= eh;
                _lvItems = value;
                if (_lvItems != null) _lvItems.SelectionChanged += eh;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Controls.GridView _gItemsView;

        internal virtual System.Windows.Controls.GridView gItemsView
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                return _gItemsView;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _gItemsView = value;
            }
        }

        private bool _contentLoaded;
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            var resourceLocater = new Uri("/LorroRix;component/associatenamelistview.xaml", UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// Connect
        /// </summary>
        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    {
                        lvItems = (ListView)target;
                        break;
                    }

                case 2:
                    {
                        gItemsView = (GridView)target;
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
