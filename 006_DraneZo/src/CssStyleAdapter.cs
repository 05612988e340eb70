/*
 * Exposes a property set through IDocumentInfo2 by reading the set on every property access.
 * Enumeration properties are translated case by case into the interface's own enumerations, with a
 * fallback member when no case matches. Text properties are either passed through or fetched
 * through IStyleSettings. Create wraps the given set without checking it.
 */
using DraneZo.Text;
using DraneZo;
using System.Collections.Concurrent;

sealed class CssStyleAdapter : IDocumentInfo2
{
    /// <summary>
    /// The wrapped set, read afresh by every getter; nothing is cached in the adapter.
    /// </summary>
    readonly IPropertySet source;
    protected CssStyleAdapter(IPropertySet properties) { source = properties; }
    public static IDocumentInfo2 Create(IPropertySet properties)
    {
        var value = properties;
        var adapter = new CssStyleAdapter(value);
        return adapter;
    }
    public ActionKind ItemKind
    {
        get
        {
            // Each NodeKind8 member listed maps to the ActionKind member of the same name, e.g.
            // NodeKind8.TBRL gives ActionKind.TBRL; any NodeKind8 value not listed falls through
            // to Unknown.
            switch (source.Font)
            {
                case NodeKind8.LRTB: return ActionKind.LRTB;
                case NodeKind8.RLTB: return ActionKind.RLTB;
                case NodeKind8.LR: return ActionKind.LR;
                case NodeKind8.RL: return ActionKind.RL;
                case NodeKind8.TB: return ActionKind.TB;
                case NodeKind8.BT: return ActionKind.BT;
                case NodeKind8.LTRB: return ActionKind.LTRB;
                case NodeKind8.RTLB: return ActionKind.RTLB;
                case NodeKind8.TBRL: return ActionKind.TBRL;
                case NodeKind8.TBLR: return ActionKind.TBLR;
                case NodeKind8.BTRL: return ActionKind.BTRL;
                case NodeKind8.BTLR: return ActionKind.BTLR;
                case NodeKind8.HorizontalTB: return ActionKind.HorizontalTB;
                case NodeKind8.VerticalRL: return ActionKind.VerticalRL;
                case NodeKind8.VerticalLR: return ActionKind.VerticalLR;
                case NodeKind8.SidewaysRL: return ActionKind.SidewaysRL;
                case NodeKind8.SidewaysLR: return ActionKind.SidewaysLR;
                case NodeKind8.HorizontalBT: return ActionKind.HorizontalBT;
                case NodeKind8.Horizontal: return ActionKind.Horizontal;
                case NodeKind8.Vertical: return ActionKind.Vertical;
                case NodeKind8.Lr: return ActionKind.Lr;
                case NodeKind8.Rl: return ActionKind.Rl;
            }
            return ActionKind.Unknown;
        }
    }
    public bool IsVisible
    {
        get
        {
            var adapter = this;
            // global:: is needed because inside this class the bare name ItemKind resolves to the
            // ActionKind property above, not to the enumeration that GetVisibility is compared
            // against. Any visibility other than Visible reports false.
            return adapter.source.Style.GetVisibility() == global::ItemKind.Visible;
        }
    }
    public string Name
    {
        get
        {
            var adapter = this;
            return adapter.source.Name;
        }
    }
    public DisplayModeValue DisplayMode
    {
        get
        {
            // Same-name mapping from Brush2 to DisplayModeValue, e.g. Brush2.InlineFlex gives
            // DisplayModeValue.InlineFlex; any unlisted value yields None.
            switch (source.Style.GetDisplay())
            {
                case Brush2.Inline: return DisplayModeValue.Inline;
                case Brush2.Block: return DisplayModeValue.Block;
                case Brush2.ListItem: return DisplayModeValue.ListItem;
                case Brush2.Compact: return DisplayModeValue.Compact;
                case Brush2.InlineBlock: return DisplayModeValue.InlineBlock;
                case Brush2.Table: return DisplayModeValue.Table;
                case Brush2.InlineTable: return DisplayModeValue.InlineTable;
                case Brush2.TableRowGroup: return DisplayModeValue.TableRowGroup;
                case Brush2.TableHeaderGroup: return DisplayModeValue.TableHeaderGroup;
                case Brush2.TableFooterGroup: return DisplayModeValue.TableFooterGroup;
                case Brush2.TableRow: return DisplayModeValue.TableRow;
                case Brush2.TableColumnGroup: return DisplayModeValue.TableColumnGroup;
                case Brush2.TableColumn: return DisplayModeValue.TableColumn;
                case Brush2.TableCell: return DisplayModeValue.TableCell;
                case Brush2.TableCaption: return DisplayModeValue.TableCaption;
                case Brush2.Box: return DisplayModeValue.Box;
                case Brush2.InlineBox: return DisplayModeValue.InlineBox;
                case Brush2.Flex: return DisplayModeValue.Flex;
                case Brush2.WebKitFlex: return DisplayModeValue.WebKitFlex;
                case Brush2.InlineFlex: return DisplayModeValue.InlineFlex;
                case Brush2.WebKitInlineFlex: return DisplayModeValue.WebKitInlineFlex;
                case Brush2.Contents: return DisplayModeValue.Contents;
                case Brush2.Grid: return DisplayModeValue.Grid;
                case Brush2.InlineGrid: return DisplayModeValue.InlineGrid;
            }
            return DisplayModeValue.None;
        }
    }
    public string Id
    {
        get
        {
            // Consults the set's Root, not the set itself: a Root that is null or not an
            // IStyleSettings gives a null id rather than an error.
            var settings = source.Root as IStyleSettings;
            if (settings == null)
            {
                return null;
            }
            return settings.GetTitle();
        }
    }
    public string ParentName
    {
        get
        {
            var adapter = this;
            // Only a set whose Font is exactly NodeKind8.Rl has a parent name. The title then
            // comes from the set itself, unlike Id, which asks Root. It is null when the set does
            // not implement IStyleSettings.
            if (!(adapter.source.Font == NodeKind8.Rl)) return null;
            return (adapter.source as IStyleSettings)?.GetTitle();
        }
    }
    public string ClassNames
    {
        get
        {
            var adapter = this;
            return StyleUtility.ToName(adapter.source.Style.GetClassList());
        }
    }
}
