// Stand-in for the grid controls of the commercial WinForms suite (see Controls.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    public class ViewOperationEventArgs : EventArgs
    {
        public ViewOperationEventArgs(BaseView view) { View = view; }
        public BaseView View { get; private set; }
    }

    public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);

    public class GridLevelNode
    {
        public GridLevelNode() { Nodes = new List<GridLevelNode>(); }
        public BaseView LevelTemplate { get; set; }
        public string RelationName { get; set; }
        public List<GridLevelNode> Nodes { get; private set; }
    }

    public class GridLevelTree
    {
        public GridLevelTree() { Nodes = new GridLevelNodeCollection(); }
        public GridLevelNodeCollection Nodes { get; private set; }
    }

    public class GridLevelNodeCollection : List<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] nodes) { base.AddRange(nodes); }

        public GridLevelNode Add(string relationName, BaseView template)
        {
            GridLevelNode node = new GridLevelNode { RelationName = relationName, LevelTemplate = template };
            Add(node);
            return node;
        }
    }

    public class ViewRepositoryCollection : List<BaseView>
    {
        public void AddRange(BaseView[] views) { base.AddRange(views); }
    }

    public class RepositoryItemCollection : List<DevExpress.XtraEditors.Repository.RepositoryItem>
    {
        public void AddRange(DevExpress.XtraEditors.Repository.RepositoryItem[] items) { base.AddRange(items); }
    }

    /// <summary>
    /// Grid: shows its DataSource through its MainView, a line per row under a line of column captions, each
    /// expanded master row followed by its detail view.
    /// </summary>
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = -2147483648;
        private BaseView _mainView;
        private BaseView _focusedView;
        private object _dataSource;

        public GridControl()
        {
            ViewCollection = new ViewRepositoryCollection();
            LevelTree = new GridLevelTree();
            RepositoryItems = new RepositoryItemCollection();
            LookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel();
            BackColor = SystemColors.Window;
            AutoScroll = true;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public BaseView MainView
        {
            get { return _mainView; }
            set { _mainView = value; if (value != null) value.GridControl = this; }
        }

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; if (_mainView != null) _mainView.RefreshData(); LayoutChanged(); }
        }

        public string DataMember { get; set; }
        public ViewRepositoryCollection ViewCollection { get; private set; }
        public GridLevelTree LevelTree { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; private set; }
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        /// <summary>The view that takes the keyboard and the links: the main view or a detail view. A change
        /// while the grid has the focus raises LostFocus on the view before and GotFocus on the new one.</summary>
        public BaseView FocusedView
        {
            get { return _focusedView ?? _mainView; }
            set
            {
                BaseView before = FocusedView;
                _focusedView = value;
                if (before != FocusedView && Focused) { before?.OnLostFocus(); FocusedView?.OnGotFocus(); }
                Invalidate();
            }
        }
        public event ViewOperationEventHandler ViewRegistered;

        public void BeginInit() { }
        public void EndInit() { }
        public void RefreshDataSource() { if (_mainView != null) _mainView.RefreshData(); }
        public void BeginUpdate() { }
        public void EndUpdate() { }

        /// <summary>Takes the focus (Mono's Select leaves it elsewhere when the grid is already its container's
        /// active control).</summary>
        public new void Select() { base.Select(); Focus(); }

        /// <summary>The grid's focus is its focused view's: the view raises GotFocus and LostFocus.</summary>
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); FocusedView?.OnGotFocus(); Invalidate(); }

        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); FocusedView?.OnLostFocus(); Invalidate(); }

        protected internal void OnViewRegistered(BaseView view) { ViewRegistered?.Invoke(this, new ViewOperationEventArgs(view)); }

        private int RowHeight { get { return Font.Height + 6; } }

        /// <summary>The grid's lines from the top: per view a caption line (row handle InvalidRowHandle), then its
        /// rows, each expanded master row followed by its detail view's lines, indented by the master's LevelIndent.</summary>
        private List<Tuple<BaseView, int, int>> Lines()
        {
            List<Tuple<BaseView, int, int>> lines = new List<Tuple<BaseView, int, int>>();
            AddLines(lines, _mainView, 0);
            return lines;
        }

        private static void AddLines(List<Tuple<BaseView, int, int>> lines, BaseView view, int indent)
        {
            if (view == null) return;
            lines.Add(Tuple.Create(view, InvalidRowHandle, indent));
            DevExpress.XtraGrid.Views.Grid.GridView master = view as DevExpress.XtraGrid.Views.Grid.GridView;
            for (int row = 0; row < view.RowCount; row++)
            {
                lines.Add(Tuple.Create(view, row, indent));
                if (master != null) AddLines(lines, master.GetDetailView(row, 0), indent + Math.Max(master.LevelIndent, 16));
            }
        }

        private static int ColumnWidth(GridColumn column) { return column.Width > 0 ? column.Width : 75; }

        /// <summary>Sets the scroll size to the lines and repaints.</summary>
        internal void LayoutChanged()
        {
            List<Tuple<BaseView, int, int>> lines = Lines();
            int width = lines.Select(l => l.Item3 + l.Item1.VisibleColumns.Sum(c => ColumnWidth(c))).DefaultIfEmpty(0).Max();
            AutoScrollMinSize = new Size(width, lines.Count * RowHeight);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int height = RowHeight, y = AutoScrollPosition.Y;
            foreach (Tuple<BaseView, int, int> line in Lines())
            {
                BaseView view = line.Item1;
                int x = AutoScrollPosition.X + line.Item3;
                bool header = line.Item2 == InvalidRowHandle, focused = !header && line.Item2 == view.FocusedRowHandle;
                DevExpress.XtraGrid.Views.Grid.GridView gridView = view as DevExpress.XtraGrid.Views.Grid.GridView;
                bool highlight = focused && view == FocusedView && (gridView == null || gridView.OptionsSelection.EnableAppearanceFocusedRow);
                foreach (GridColumn column in view.VisibleColumns)
                {
                    Rectangle cell = new Rectangle(x, y, ColumnWidth(column), height);
                    Color back = header ? SystemColors.Control : highlight ? SystemColors.Highlight : focused ? SystemColors.ControlLight : BackColor;
                    using (Brush brush = new SolidBrush(back)) e.Graphics.FillRectangle(brush, cell);
                    ControlPaint.DrawBorder(e.Graphics, cell, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                    object value = header ? column.Caption : view.GetRowCellValue(line.Item2, column);
                    if (value is bool)
                        ControlPaint.DrawCheckBox(e.Graphics, x + 3, y + 3, height - 6, height - 6, (bool)value ? ButtonState.Checked : ButtonState.Normal);
                    else
                        TextRenderer.DrawText(e.Graphics, Convert.ToString(value), Font, Rectangle.Inflate(cell, -3, 0),
                            highlight ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                    x += cell.Width;
                }
                y += height;
            }
        }

        /// <summary>A click on a row makes its view the focused one, on that row and the column under the mouse,
        /// and gives the grid the focus.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            List<Tuple<BaseView, int, int>> lines = Lines();
            int index = (e.Y - AutoScrollPosition.Y) / RowHeight;
            if (index >= 0 && index < lines.Count && lines[index].Item2 != InvalidRowHandle)
            {
                BaseView view = lines[index].Item1;
                view.FocusedRowHandle = lines[index].Item2;
                DevExpress.XtraGrid.Views.Grid.GridView gridView = view as DevExpress.XtraGrid.Views.Grid.GridView;
                if (gridView != null)
                {
                    int x = e.X - AutoScrollPosition.X - lines[index].Item3;
                    gridView.FocusedColumn = view.VisibleColumns.SkipWhile(c => (x -= ColumnWidth(c)) >= 0).FirstOrDefault() ?? view.VisibleColumns.LastOrDefault();
                }
                FocusedView = view;
            }
            Select();
        }

        /// <summary>A double-click is the focused view's.</summary>
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); FocusedView?.OnDoubleClick(); }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public DevExpress.Utils.DefaultBoolean AllowSort { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
    }

    public class AppearanceObject
    {
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public StringAlignment TextAlignment { get; set; }
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public DevExpress.Utils.HKeyPrefix HotkeyPrefix { get; set; }
        public DevExpress.Utils.WordWrap WordWrap { get; set; }
    }

    public class AppearanceColumn
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject CellValue { get; } = new AppearanceObject();
    }

    /// <summary>
    /// A grid column shows the field of the rows named by FieldName.
    /// </summary>
    public class GridColumn : Component
    {
        public GridColumn() { OptionsColumn = new OptionsColumn(); AppearanceCell = new AppearanceObject(); }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public object Tag { get; set; }
        public OptionsColumn OptionsColumn { get; private set; }
        public AppearanceObject AppearanceCell { get; private set; }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
        public SortOrder SortOrder { get; set; }
        public string ToolTip { get; set; }
        public BaseView View { get; internal set; }
        public int AbsoluteIndex { get; internal set; }
        public int VisibleWidth { get { return Width; } }

        internal GridColumn Copy() { return (GridColumn)MemberwiseClone(); }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        private readonly BaseView _view;

        public GridColumnCollection(BaseView view) { _view = view; }

        public new void Add(GridColumn column) { column.View = _view; column.AbsoluteIndex = Count; base.Add(column); }

        public void AddRange(GridColumn[] columns) { foreach (GridColumn c in columns) Add(c); }

        public GridColumn this[string fieldName] { get { return Find(c => c.FieldName == fieldName); } }

    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object value, bool isGetData) { Column = column; ListSourceRowIndex = listSourceRowIndex; Value = value; IsGetData = isGetData; }
        public GridColumn Column { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public object Value { get; set; }
        public bool IsGetData { get; private set; }
        public object Row { get; internal set; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public class ColumnEventArgs : EventArgs
    {
        public ColumnEventArgs(GridColumn column) { Column = column; }
        public GridColumn Column { get; private set; }
    }

    public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(Graphics graphics, Rectangle bounds, int rowHandle, GridColumn column, object cellValue)
        { Graphics = graphics; Bounds = bounds; RowHandle = rowHandle; Column = column; CellValue = cellValue; Appearance = new DevExpress.XtraGrid.Columns.AppearanceObject(); }
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string DisplayText { get; set; }
        public bool Handled { get; set; }
        public DevExpress.XtraGrid.Columns.AppearanceObject Appearance { get; private set; }
        public object Cell { get; set; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    /// <summary>
    /// Base of the grid views: columns over the rows of the grid's DataSource.
    /// </summary>
    public class BaseView : Component, ISupportInitialize
    {
        private int _focusedRowHandle = DevExpress.XtraGrid.GridControl.InvalidRowHandle;

        public BaseView() { Columns = new GridColumnCollection(this); }

        public DevExpress.XtraGrid.GridControl GridControl { get; set; }
        public string Name { get; set; }
        public GridColumnCollection Columns { get; private set; }
        public object Tag { get; set; }

        public event CellValueChangedEventHandler CellValueChanged;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event EventHandler DoubleClick;
        public event EventHandler Click;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;

        /// <summary>
        /// Master view of a detail view, and the master row this detail view belongs to.
        /// </summary>
        public BaseView ParentView { get; internal set; }
        public int SourceRowHandle { get; internal set; } = DevExpress.XtraGrid.GridControl.InvalidRowHandle;
        /// <summary>A detail view's master row, and the name of the list property of that row that it shows.</summary>
        internal object MasterRow { get; set; }
        internal string RelationName { get; set; }

        internal IEnumerable<GridColumn> VisibleColumns { get { return Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex); } }

        /// <summary>A detail view made from this level template: its name, options, event handlers and a copy of
        /// each column.</summary>
        internal virtual BaseView CreateDetail(BaseView parentView, int sourceRowHandle, string relationName)
        {
            BaseView view = (BaseView)MemberwiseClone();
            view.Columns = new GridColumnCollection(view);
            foreach (GridColumn column in Columns) view.Columns.Add(column.Copy());
            view.ParentView = parentView;
            view.SourceRowHandle = sourceRowHandle;
            view.MasterRow = parentView.GetRow(sourceRowHandle);
            view.RelationName = relationName;
            view._focusedRowHandle = DevExpress.XtraGrid.GridControl.InvalidRowHandle;
            view.RefreshData();
            return view;
        }
        public bool ActiveFilterEnabled { get; set; } = true;

        public int GetFocusedDataSourceRowIndex() { return GetDataSourceRowIndex(_focusedRowHandle); }

        protected internal void OnGotFocus() { GotFocus?.Invoke(this, EventArgs.Empty); }

        protected internal void OnLostFocus() { LostFocus?.Invoke(this, EventArgs.Empty); }

        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        /// <summary>As the grid does on new data: a focus on no row or past the last one moves to the last
        /// row (the first of a grid that had none), or to none when the grid is empty.</summary>
        public virtual void RefreshData()
        {
            if (!IsValidRowHandle(_focusedRowHandle))
                _focusedRowHandle = RowCount == 0 ? DevExpress.XtraGrid.GridControl.InvalidRowHandle : Math.Max(0, Math.Min(_focusedRowHandle, RowCount - 1));
            GridControl?.LayoutChanged();
        }

        protected IList Rows
        {
            get
            {
                object source = MasterRow != null ? TypeDescriptor.GetProperties(MasterRow)[RelationName]?.GetValue(MasterRow)
                    : GridControl != null ? GridControl.DataSource : null;
                if (source is IListSource) return ((IListSource)source).GetList();
                return source as IList;
            }
        }

        public int RowCount { get { IList rows = Rows; return rows == null ? 0 : rows.Count; } }

        public int FocusedRowHandle
        {
            get { return _focusedRowHandle; }
            set
            {
                _focusedRowHandle = value;
                GridControl?.Invalidate();
            }
        }

        public bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }

        public object GetRow(int rowHandle) { return IsValidRowHandle(rowHandle) ? Rows[rowHandle] : null; }

        public object GetFocusedRow() { return GetRow(_focusedRowHandle); }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            object row = GetRow(rowHandle);
            if (row == null || column == null) return null;
            if (column.UnboundType != DevExpress.Data.UnboundColumnType.Bound)
            {
                CustomColumnDataEventArgs e = new CustomColumnDataEventArgs(column, rowHandle, null, true);
                e.Row = row;
                CustomUnboundColumnData?.Invoke(this, e);
                return e.Value;
            }
            PropertyDescriptor pd = TypeDescriptor.GetProperties(row)[column.FieldName];
            if (pd != null) return pd.GetValue(row);
            System.Reflection.FieldInfo fi = row.GetType().GetField(column.FieldName ?? string.Empty);
            return fi != null ? fi.GetValue(row) : null;
        }

        public object GetRowCellValue(int rowHandle, string fieldName) { return GetRowCellValue(rowHandle, Columns[fieldName]); }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            object row = GetRow(rowHandle);
            if (row == null || column == null) return;
            if (column.UnboundType != DevExpress.Data.UnboundColumnType.Bound)
            {
                CustomColumnDataEventArgs e = new CustomColumnDataEventArgs(column, rowHandle, value, false);
                e.Row = row;
                CustomUnboundColumnData?.Invoke(this, e);
            }
            else
            {
                PropertyDescriptor pd = TypeDescriptor.GetProperties(row)[column.FieldName];
                if (pd != null) pd.SetValue(row, value);
            }
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value) { SetRowCellValue(rowHandle, Columns[fieldName], value); }

        public int GetDataSourceRowIndex(int rowHandle) { return rowHandle; }

        public void DeleteRow(int rowHandle) { IList rows = Rows; if (rows != null && IsValidRowHandle(rowHandle)) rows.RemoveAt(rowHandle); }

        public void PostEditor() { }

        public bool UpdateCurrentRow() { return true; }

        public void CloseEditor() { }

        public void Focus() { }

        protected void OnClick() { Click?.Invoke(this, EventArgs.Empty); }

        protected internal void OnDoubleClick() { DoubleClick?.Invoke(this, EventArgs.Empty); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// A view made of columns.
    /// </summary>
    public class ColumnView : BaseView
    {
        /// <summary>
        /// True while the focused row has edits that are not posted yet (edits post at once here).
        /// </summary>
        public bool FocusedRowModified { get { return false; } }
    }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo { }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridCellInfo
    {
        public Rectangle CellButtonRect { get; set; }
        public DevExpress.XtraGrid.Columns.GridColumn Column { get; set; }
        public int RowHandle { get; set; }
        public Rectangle Bounds { get; set; }
    }

    public class GridHitInfo
    {
        public int RowHandle { get; set; } = DevExpress.XtraGrid.GridControl.InvalidRowHandle;
        public DevExpress.XtraGrid.Columns.GridColumn Column { get; set; }
        public bool InRow { get { return RowHandle >= 0; } }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle) { RowHandle = rowHandle; Appearance = new DevExpress.XtraGrid.Columns.AppearanceObject(); }
        public int RowHandle { get; private set; }
        public DevExpress.XtraGrid.Columns.AppearanceObject Appearance { get; private set; }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class CustomMasterRowEventArgs : EventArgs
    {
        public CustomMasterRowEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; }
        public int RowHandle { get; private set; }
        public int RelationIndex { get; private set; }
    }

    public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);

    public class MasterRowEmptyEventArgs : CustomMasterRowEventArgs
    {
        public MasterRowEmptyEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { }
        public bool IsEmpty { get; set; }
    }

    public delegate void MasterRowEmptyEventHandler(object sender, MasterRowEmptyEventArgs e);

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowFooter { get; set; }
    }

    public class GridOptionsNavigation
    {
        public bool UseTabKey { get; set; } = true;
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool MultiSelect { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
    }

    public class GridViewAppearances
    {
        public DevExpress.XtraGrid.Columns.AppearanceObject Row { get; } = new DevExpress.XtraGrid.Columns.AppearanceObject();
        public DevExpress.XtraGrid.Columns.AppearanceObject FocusedRow { get; } = new DevExpress.XtraGrid.Columns.AppearanceObject();
        public DevExpress.XtraGrid.Columns.AppearanceObject EvenRow { get; } = new DevExpress.XtraGrid.Columns.AppearanceObject();
        public DevExpress.XtraGrid.Columns.AppearanceObject OddRow { get; } = new DevExpress.XtraGrid.Columns.AppearanceObject();
        public DevExpress.XtraGrid.Columns.AppearanceObject Empty { get; } = new DevExpress.XtraGrid.Columns.AppearanceObject();
    }

    /// <summary>
    /// Table view of the grid.
    /// </summary>
    public class GridView : DevExpress.XtraGrid.Views.Base.ColumnView
    {
        public GridView() { }
        public GridView(DevExpress.XtraGrid.GridControl grid) { GridControl = grid; }

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public DevExpress.XtraGrid.Columns.GridColumn FocusedColumn { get; set; }
        public int LevelIndent { get; set; }
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();

        private Dictionary<int, BaseView> _details = new Dictionary<int, BaseView>();

        internal override DevExpress.XtraGrid.Views.Base.BaseView CreateDetail(DevExpress.XtraGrid.Views.Base.BaseView parentView, int sourceRowHandle, string relationName)
        {
            GridView view = (GridView)base.CreateDetail(parentView, sourceRowHandle, relationName);
            view._details = new Dictionary<int, BaseView>();
            return view;
        }

        /// <summary>
        /// The detail view of an expanded master row (only the first relation is kept).
        /// </summary>
        public BaseView GetDetailView(int rowHandle, int relationIndex)
        {
            BaseView view;
            return _details.TryGetValue(rowHandle, out view) ? view : null;
        }

        /// <summary>
        /// Expanding a master row of the main view makes its detail view from the grid's first level: a copy of
        /// the level's template showing the row's list property named by the level's RelationName. A row whose
        /// list is empty does not expand.
        /// </summary>
        public void SetMasterRowExpanded(int rowHandle, bool expand)
        {
            GridLevelNode level = GridControl != null && ParentView == null ? GridControl.LevelTree.Nodes.FirstOrDefault() : null;
            if (expand && !_details.ContainsKey(rowHandle) && IsValidRowHandle(rowHandle) && level?.LevelTemplate != null)
            {
                BaseView detail = level.LevelTemplate.CreateDetail(this, rowHandle, level.RelationName);
                if (detail.RowCount > 0) { _details[rowHandle] = detail; GridControl.OnViewRegistered(detail); }
            }
            else if (!expand) DropDetail(rowHandle);
            CustomMasterRowEventHandler handler = expand ? MasterRowExpanded : MasterRowCollapsed;
            handler?.Invoke(this, new CustomMasterRowEventArgs(rowHandle, 0));
            GridControl?.LayoutChanged();
        }

        public void ExpandMasterRow(int rowHandle) { SetMasterRowExpanded(rowHandle, true); }

        public void CollapseMasterRow(int rowHandle) { SetMasterRowExpanded(rowHandle, false); }

        private void DropDetail(int rowHandle)
        {
            BaseView view;
            if (!_details.TryGetValue(rowHandle, out view)) return;
            _details.Remove(rowHandle);
            if (GridControl != null && GridControl.FocusedView == view) GridControl.FocusedView = this;
        }

        /// <summary>New data closes the detail views whose master row is gone, is another row now or has no rows.</summary>
        public override void RefreshData()
        {
            foreach (KeyValuePair<int, BaseView> detail in _details.ToList())
                if (GetRow(detail.Key) != detail.Value.MasterRow || detail.Value.RowCount == 0) DropDetail(detail.Key);
            base.RefreshData();
        }

        public bool IsMasterRowEmpty(int rowHandle)
        {
            MasterRowEmptyEventArgs e = new MasterRowEmptyEventArgs(rowHandle, 0);
            MasterRowEmpty?.Invoke(this, e);
            return e.IsEmpty;
        }

        public void MakeRowVisible(int rowHandle, bool invalidate) { }

        public event RowStyleEventHandler RowStyle;
        public event DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler CustomDrawCell;
        public event MasterRowEmptyEventHandler MasterRowEmpty;
        public event CustomMasterRowEventHandler MasterRowExpanded;
        public event CustomMasterRowEventHandler MasterRowCollapsed;
        public event DevExpress.XtraGrid.Views.Base.ColumnEventHandler ColumnWidthChanged;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event KeyEventHandler KeyDown;

        public ViewInfo.GridHitInfo CalcHitInfo(Point point) { return new ViewInfo.GridHitInfo(); }

    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutView : DevExpress.XtraGrid.Views.Base.BaseView
    {
    }
}

namespace DevExpress.Utils
{
    public enum WordWrap { Default, Wrap, NoWrap }
}
