// Stand-in for the editors, navigation bar, vertical grid and tab controls of the commercial
// WinForms suite (see Controls.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003, Style }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(object value) { Value = value; Description = value == null ? string.Empty : value.ToString(); }
        public ImageComboBoxItem(string description, object value) { Description = description; Value = value; }
        public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() { return Description; }
    }

    public class ImageComboBoxItemCollection : List<ImageComboBoxItem>
    {
        public void AddRange(ImageComboBoxItem[] items) { base.AddRange(items); }
        public void Add(object value) { base.Add(value as ImageComboBoxItem ?? new ImageComboBoxItem(value)); }
        public ImageComboBoxItem GetItem(object value) { return Find(i => Equals(i.Value, value)); }

        /// <summary>
        /// One item per value of the enumeration, showing the value's name.
        /// </summary>
        public void AddEnum(Type enumType)
        {
            foreach (object value in Enum.GetValues(enumType)) base.Add(new ImageComboBoxItem(value.ToString(), value));
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo { }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXErrorProvider : ErrorProvider { }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// In-place editor settings of a grid column or vertical grid row.
    /// </summary>
    public class RepositoryItem : Component
    {
        public string Name { get; set; }
        public bool ReadOnly { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public event EventHandler EditValueChanged;
        public void BeginInit() { }
        public void EndInit() { }
        protected void OnEditValueChanged() { EditValueChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class RepositoryItemImageComboBox : RepositoryItem
    {
        public DevExpress.XtraEditors.Controls.ImageComboBoxItemCollection Items { get; } = new DevExpress.XtraEditors.Controls.ImageComboBoxItemCollection();
        public ImageList SmallImages { get; set; }
        public ImageList LargeImages { get; set; }
    }

    public class RepositoryItemSpinEdit : RepositoryItem
    {
        public decimal MaxValue { get; set; }
        public decimal MinValue { get; set; }
        public decimal Increment { get; set; } = 1;
        public bool IsFloatValue { get; set; } = true;
        public string EditMask { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowNullInput { get; set; }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public int MaxLength { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        public ArrayList Items { get; } = new ArrayList();
    }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form { }
}

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }
    public enum LinkSelectionModeType { None, OneInGroup, OneInControl }

    public enum NavBarImage { Default, Small, Large }

    /// <summary>
    /// Drawing information of a navigation bar element.
    /// </summary>
    public class ObjectInfoArgs
    {
        public DevExpress.Utils.Drawing.ObjectState State { get; set; }
        public Rectangle Bounds { get; set; }
    }

    public class NavLinkInfoArgs : ObjectInfoArgs
    {
        public NavLinkInfoArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; private set; }
    }

    public class NavGroupInfoArgs : ObjectInfoArgs
    {
        public NavGroupInfoArgs(NavBarGroup group) { Group = group; }
        public NavBarGroup Group { get; private set; }
    }

    /// <summary>
    /// Layout state of the navigation bar.
    /// </summary>
    public class NavBarViewInfo
    {
        public void MakeLinkVisible(NavBarItemLink link) { }
    }

    public class NavBarImageOptions
    {
        public int SmallImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
    }

    public class NavBarAppearances
    {
        public DevExpress.XtraGrid.Columns.AppearanceObject Background { get; } = new DevExpress.XtraGrid.Columns.AppearanceObject();
        public DevExpress.XtraGrid.Columns.AppearanceObject Item { get; } = new DevExpress.XtraGrid.Columns.AppearanceObject();
    }

    public class OptionsNavPane
    {
        public int ExpandedWidth { get; set; }
    }

    public class CustomDrawObjectEventArgs : EventArgs
    {
        public Graphics Graphics { get; set; }
        public Rectangle RealBounds { get; set; }
        public bool Handled { get; set; }
        public ObjectInfoArgs ObjectInfo { get; set; }
        public Image Image { get; set; }
        public DevExpress.XtraGrid.Columns.AppearanceObject Appearance { get; } = new DevExpress.XtraGrid.Columns.AppearanceObject();
        public string Caption { get; set; }
        public DevExpress.Utils.Drawing.ObjectState State { get; set; }
    }

    public delegate void CustomDrawNavBarElementEventHandler(object sender, CustomDrawObjectEventArgs e);

    /// <summary>
    /// An entry (command) of the navigation bar; it is shown through its links.
    /// </summary>
    public class NavBarItem : Component
    {
        public NavBarItem() { }
        public NavBarItem(string caption) { Caption = caption; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public string Hint { get; set; }
        private bool enabled = true, visible = true;
        public bool Enabled { get { return enabled; } set { enabled = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool Visible { get { return visible; } set { visible = value; Changed?.Invoke(this, EventArgs.Empty); } }
        /// <summary>Enabled or Visible changed: the bar that shows the item's links repaints.</summary>
        internal event EventHandler Changed;
        public int SmallImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public object Tag { get; set; }
        public bool CanDrag { get; set; } = true;
        public DevExpress.XtraGrid.Columns.AppearanceObject Appearance { get; } = new DevExpress.XtraGrid.Columns.AppearanceObject();
        public DevExpress.XtraGrid.Columns.AppearanceObject AppearancePressed { get; } = new DevExpress.XtraGrid.Columns.AppearanceObject();
        public NavBarImageOptions ImageOptions { get; } = new NavBarImageOptions();
        public event NavBarLinkEventHandler LinkClicked;

        internal void RaiseLinkClicked(NavBarItemLink link)
        {
            NavBarLinkEventArgs e = new NavBarLinkEventArgs(link);
            LinkClicked?.Invoke(this, e);
        }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; private set; }
        public NavBarGroup Group { get; internal set; }
        public string Caption { get { return Item.Caption; } }
        public bool Visible { get { return Item.Visible; } set { Item.Visible = value; } }
        public bool Enabled { get { return Item.Enabled; } set { Item.Enabled = value; } }
        public void PerformClick() { Item.RaiseLinkClicked(this); }
    }

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; private set; }
    }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavLinkCollection : List<NavBarItemLink>
    {
        private readonly NavBarGroup _group;
        public NavLinkCollection(NavBarGroup group) { _group = group; }
        public new NavBarItemLink Add(NavBarItemLink link) { link.Group = _group; base.Add(link); return link; }
        public NavBarItemLink Add(NavBarItem item) { return Add(new NavBarItemLink(item)); }
        public void AddRange(NavBarItemLink[] links) { foreach (NavBarItemLink l in links) Add(l); }
    }

    public class NavBarGroup : Component
    {
        public NavBarGroup() { ItemLinks = new NavLinkCollection(this); }
        public NavBarGroup(string caption) : this() { Caption = caption; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public bool Expanded { get; set; } = true;
        public bool Visible { get; set; } = true;
        public NavBarGroupStyle GroupStyle { get; set; }
        public NavLinkCollection ItemLinks { get; private set; }
        public int SmallImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public NavBarItemLink SelectedLink { get; set; }
        public object Tag { get; set; }
        public string Hint { get; set; }
        public NavBarImage GroupCaptionUseImage { get; set; }
    }

    public class NavGroupCollection : List<NavBarGroup>
    {
        public void AddRange(NavBarGroup[] groups) { base.AddRange(groups); }
    }

    public class NavItemCollection : List<NavBarItem>
    {
        private readonly Control _bar;
        internal NavItemCollection(Control bar) { _bar = bar; }
        public void AddRange(NavBarItem[] items)
        {
            base.AddRange(items);
            foreach (NavBarItem item in items) item.Changed += (sender, e) => _bar.Invalidate();
        }
    }

    /// <summary>
    /// Navigation bar: groups of item links (drawn here as a plain list: group captions, then their links).
    /// </summary>
    public class NavBarControl : UserControl, ISupportInitialize
    {
        public NavBarControl()
        {
            Groups = new NavGroupCollection();
            Items = new NavItemCollection(this);
            LookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel();
        }

        public NavGroupCollection Groups { get; private set; }
        public NavItemCollection Items { get; private set; }
        public NavBarGroup ActiveGroup { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; private set; }
        public LinkSelectionModeType LinkSelectionMode { get; set; }
        public ImageList SmallImages { get; set; }
        public ImageList LargeImages { get; set; }
        public object View { get; set; }
        public bool AllowSelectedLink { get; set; }
        public NavBarItemLink SelectedLink { get; set; }
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public NavBarAppearances Appearance { get; } = new NavBarAppearances();
        public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        protected NavBarViewInfo ViewInfo { get; } = new NavBarViewInfo();
        public event CustomDrawNavBarElementEventHandler CustomDrawLink;
        public event CustomDrawNavBarElementEventHandler CustomDrawGroupCaption;

        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }

        protected void OnCustomDrawLink(CustomDrawObjectEventArgs e) { CustomDrawLink?.Invoke(this, e); }

        protected void OnCustomDrawGroupCaption(CustomDrawObjectEventArgs e) { CustomDrawGroupCaption?.Invoke(this, e); }

        private const int RowHeight = 22;
        private const TextFormatFlags RowFormat = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;

        /// <summary>Each visible group's caption, then its visible links, one row each, from the top.</summary>
        private IEnumerable<KeyValuePair<int, object>> Rows()
        {
            int y = 0;
            foreach (NavBarGroup group in Groups)
            {
                if (!group.Visible) continue;
                yield return new KeyValuePair<int, object>(y, group);
                y += RowHeight;
                foreach (NavBarItemLink link in group.ItemLinks)
                {
                    if (!link.Visible) continue;
                    yield return new KeyValuePair<int, object>(y, link);
                    y += RowHeight;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (KeyValuePair<int, object> row in Rows())
            {
                NavBarItemLink link = row.Value as NavBarItemLink;
                Rectangle bounds = new Rectangle(link == null ? 4 : 16, row.Key, Math.Max(0, Width - 20), RowHeight);
                if (link == null)
                {
                    using (Font bold = new Font(Font, FontStyle.Bold))
                        TextRenderer.DrawText(e.Graphics, ((NavBarGroup)row.Value).Caption, bold, bounds, ForeColor, RowFormat);
                }
                else
                {
                    Color color = !link.Enabled ? SystemColors.GrayText : link == SelectedLink ? SystemColors.HotTrack : ForeColor;
                    TextRenderer.DrawText(e.Graphics, link.Caption, Font, bounds, color, RowFormat);
                }
            }
        }

        /// <summary>A click takes the focus from the form's other controls; one on an enabled link selects it
        /// and raises its item's LinkClicked.</summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Select();
            foreach (KeyValuePair<int, object> row in Rows())
            {
                NavBarItemLink link = row.Value as NavBarItemLink;
                if (link != null && link.Enabled && e.Y >= row.Key && e.Y < row.Key + RowHeight)
                {
                    SelectedLink = link;
                    Invalidate();
                    link.PerformClick();
                    return;
                }
            }
        }
    }
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    public class BaseViewInfoRegistrator { }

    public class ExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator { }
}

namespace DevExpress.XtraVerticalGrid
{
    public enum TreeButtonStyle { Default, ExplorerBar, TreeView }
    public enum HitInfoTypeEnum { None, ValueCell, HeaderCell, ExpandButton, Row, Empty }

    public class VGridOptionsBehavior
    {
        public bool CopyToClipboardWithRowHeaders { get; set; } = true;
        public bool ResizeRowHeaders { get; set; } = true;
        public bool UseTabKey { get; set; } = true;
        public bool Editable { get; set; } = true;
    }

    public class VGridHitInfo
    {
        public HitInfoTypeEnum HitInfoType { get; set; }
        public DevExpress.XtraVerticalGrid.Rows.BaseRow Row { get; set; }
    }

    public class VGridRows : List<DevExpress.XtraVerticalGrid.Rows.BaseRow>
    {
        public void AddRange(DevExpress.XtraVerticalGrid.Rows.BaseRow[] rows) { base.AddRange(rows); }

        public DevExpress.XtraVerticalGrid.Rows.BaseRow this[string name] { get { return Find(r => r.Name == name); } }

        public DevExpress.XtraVerticalGrid.Rows.BaseRow GetRowByFieldName(string fieldName, bool recursive)
        {
            foreach (DevExpress.XtraVerticalGrid.Rows.BaseRow row in this)
            {
                if (row.Properties.FieldName == fieldName) return row;
                if (recursive)
                {
                    DevExpress.XtraVerticalGrid.Rows.BaseRow child = row.ChildRows.GetRowByFieldName(fieldName, true);
                    if (child != null) return child;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Property grid: rows bound to the properties of SelectedObject.
    /// </summary>
    public class PropertyGridControl : UserControl, ISupportInitialize
    {
        public PropertyGridControl() { Rows = new VGridRows(); }
        public object SelectedObject { get; set; }
        public VGridRows Rows { get; private set; }
        public DevExpress.XtraEditors.Repository.RepositoryItem[] RepositoryItems { get; set; }
        public TreeButtonStyle TreeButtonStyle { get; set; }
        public DevExpress.XtraVerticalGrid.Rows.BaseRow FocusedRow { get; set; }
        public bool AutoGenerateRows { get; set; } = true;
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public VGridOptionsBehavior OptionsBehavior { get; } = new VGridOptionsBehavior();
        public Dictionary<Type, DevExpress.XtraEditors.Repository.RepositoryItem> DefaultEditors { get; } = new Dictionary<Type, DevExpress.XtraEditors.Repository.RepositoryItem>();
        public event DevExpress.XtraVerticalGrid.Events.GetCustomRowCellStyleEventHandler RecordCellStyle;
        public event CancelEventHandler ShowingEditor;
        public event DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler CellValueChanged;

        public void PostEditor() { }

        public void CloseEditor() { }

        /// <summary>
        /// Value of the row's property in the selected object.
        /// </summary>
        public object GetCellValue(DevExpress.XtraVerticalGrid.Rows.BaseRow row, int recordIndex)
        {
            if (SelectedObject == null || row == null || string.IsNullOrEmpty(row.Properties.FieldName)) return null;
            PropertyDescriptor pd = TypeDescriptor.GetProperties(SelectedObject)[row.Properties.FieldName];
            return pd == null ? null : pd.GetValue(SelectedObject);
        }

        protected void OnRecordCellStyle(DevExpress.XtraVerticalGrid.Events.GetCustomRowCellStyleEventArgs e) { RecordCellStyle?.Invoke(this, e); }

        protected void OnShowingEditor(CancelEventArgs e) { ShowingEditor?.Invoke(this, e); }
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public VGridHitInfo CalcHitInfo(Point point) { return new VGridHitInfo(); }
        public DevExpress.XtraVerticalGrid.Rows.BaseRow GetRowByFieldName(string fieldName) { return FindRow(Rows, fieldName); }

        private static DevExpress.XtraVerticalGrid.Rows.BaseRow FindRow(IEnumerable<DevExpress.XtraVerticalGrid.Rows.BaseRow> rows, string fieldName)
        {
            foreach (DevExpress.XtraVerticalGrid.Rows.BaseRow row in rows)
            {
                if (row.Properties.FieldName == fieldName) return row;
                DevExpress.XtraVerticalGrid.Rows.BaseRow child = FindRow(row.ChildRows, fieldName);
                if (child != null) return child;
            }
            return null;
        }

        protected void OnCellValueChanged(DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e) { CellValueChanged?.Invoke(this, e); }
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public bool ReadOnly { get; set; }
        public object Value { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItem RowEdit { get; set; }
        public string ToolTip { get; set; }
    }

    public class BaseRowOptions
    {
        public bool AllowFocus { get; set; } = true;
    }

    public class BaseRow
    {
        public BaseRow() { ChildRows = new DevExpress.XtraVerticalGrid.VGridRows(); Properties = new RowProperties(); }
        public string Name { get; set; }
        public bool Expanded { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public int Height { get; set; }
        public DevExpress.XtraVerticalGrid.VGridRows ChildRows { get; private set; }
        public RowProperties Properties { get; private set; }
        public BaseRowOptions OptionsRow { get; } = new BaseRowOptions();
        public object Tag { get; set; }
    }

    public class CategoryRow : BaseRow
    {
        public CategoryRow() { }
        public CategoryRow(string caption) { Properties.Caption = caption; }
    }

    public class EditorRow : BaseRow
    {
        public EditorRow() { }
        public EditorRow(string fieldName) { Properties.FieldName = fieldName; }
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(DevExpress.XtraVerticalGrid.Rows.BaseRow row, object value) { Row = row; Value = value; }
        public DevExpress.XtraVerticalGrid.Rows.BaseRow Row { get; private set; }
        public object Value { get; private set; }
        public int RecordIndex { get; set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class GetCustomRowCellStyleEventArgs : EventArgs
    {
        public GetCustomRowCellStyleEventArgs(DevExpress.XtraVerticalGrid.Rows.BaseRow row) { Row = row; Appearance = new DevExpress.XtraGrid.Columns.AppearanceObject(); }
        public DevExpress.XtraVerticalGrid.Rows.BaseRow Row { get; private set; }
        public DevExpress.XtraGrid.Columns.AppearanceObject Appearance { get; private set; }
        public int RecordIndex { get; set; }
        public Graphics Graphics { get; set; }
        public Rectangle Bounds { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void GetCustomRowCellStyleEventHandler(object sender, GetCustomRowCellStyleEventArgs e);
}

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        public XtraTabPage() { }
        public XtraTabPage(string text) : base(text) { }
        public bool PageVisible { get; set; } = true;
        public string Tooltip { get; set; }
    }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabPageCollection : List<XtraTabPage>
    {
        private readonly XtraTabControl _owner;
        public XtraTabPageCollection(XtraTabControl owner) { _owner = owner; }
        public new void Add(XtraTabPage page) { base.Add(page); ((TabControl)_owner).TabPages.Add(page); }
        public void AddRange(XtraTabPage[] pages) { foreach (XtraTabPage p in pages) Add(p); }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage _previous;

        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }

        public new XtraTabPageCollection TabPages { get; private set; }

        public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }

        public int SelectedTabPageIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }

        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();

        public DevExpress.Utils.DefaultBoolean ShowHeaderFocus { get; set; }

        public event TabPageChangedEventHandler SelectedPageChanged;

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(_previous, SelectedTabPage));
            _previous = SelectedTabPage;
        }
    }
}
