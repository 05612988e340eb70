/*
 * Lays out and draws an item list. It collects the owner element's child items, sizes the control
 * to the widest item, and draws only the selected item's text plus a filled triangle marker.
 * EnsureItems builds the item set once, lazily, and is called from GetBoundsX, GetBoundsY and
 * RenderPrimitive. ResolveRange, MeasureValue and DrawWithOptions read selectedItem, so they rely
 * on one of those calls having run first.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal sealed class ItemListLayout : LayoutBase {
    private IStyleSettings selectedItem;
    /// <summary>
    /// Set at the start of EnsureItems so the item scan runs at most once per instance.
    /// </summary>
    private bool itemsLoaded;
    private readonly IPropertySet owner;

    public ItemListLayout(IPropertySet properties) {
        owner = properties;
    }

    public override float GetBoundsX(TextLayoutEngine3 engine, IPropertySet box, bool flag) {
        EnsureItems(engine);
        return base.GetBoundsX(engine, box, flag);
    }

    public override float GetBoundsY(TextLayoutEngine3 engine, IPropertySet box, bool flag) {
        EnsureItems(engine);
        return base.GetBoundsY(engine, box, flag);
    }

    /// <summary>
    /// Width is the selected item's Front (the widest item's width after EnsureItems) plus 17.25,
    /// and height is its Host plus 1.5. For example, Front 40 and Host 12 give (57.25, 13.5).
    /// </summary>
    public override System.Tuple<float?, float?> ResolveRange(float available) {
        return new System.Tuple<float?, float?>(
            (float)selectedItem.Front() + 3f + 0.75f + 13.5f,
            (float)selectedItem.Host() + 0.75f + 0.75f);
    }

    public override float MeasureValue(IPropertySet box, float available) {
        // Centres the selected item vertically. With box Host 20 and item Host 10.5, left is (20 -
        // 1.5 - 10.5) / 2 = 4, so Vertical becomes 4.75.
        CssValue left = (box.Host() - (CssValue)0.75f - (CssValue)0.75f - this.selectedItem.Host()) / (CssValue)2;
        IStyleSettings item = this.selectedItem;
        // Mutates the shared selectedItem, replacing the 0.75 that LayoutItem stored.
        item.Vertical((CssValue)0.75f + left);
        return (float)(box.Mass() + box.Skew() + box.Ratio() + (CssValue)0.75f +
            (CssValue)selectedItem.Opacity().Value + left);
    }

    public override void DrawWithOptions(PageRenderer4 renderer, IPrintSession session, float x, float y, RenderOptions9 options, bool flag, TextLayoutEngine3 engine) { renderer.DrawText(selectedItem, flag, engine); }

    public override void DrawMarker(IGraphicsFactory factory, IPropertySet box, IPrintSession session) {
        // The marker origin sits 6.75 in from the sum of Delta, Front and Cursor, and dy is
        // Ceiling plus half of Floor.
        CssValue dx = box.Delta() + box.Front() + box.Cursor() - (CssValue)6.75f;
        CssValue dy = box.Ceiling() +
            box.Floor() / (CssValue)2f;
        session.BeginPage();
        session.GetGraphics()
            .Transform(factory.SetMatrix(1.0f, 0.0f, 0.0f, 1.0f, (float)dx, (float)dy));
        session.GetGraphics().SetBrush(factory.CreateSolidBrush(Color.Black));
        // Triangle with two points 2.5 either side of the origin and a tip on the vertical axis,
        // filled black.
        session.MoveTo(new PointF(-2.5f, -2.0f));
        session.LineTo(new PointF(2.5f, -2.0f));
        session.LineTo(new PointF(0.0f, 2.5f));
        session.ClosePath();
        session.SetFill(FillRule3.NonZero);
        session.EndPage();
    }

    public override void RenderPrimitive(TextLayoutEngine3 engine, IPropertySet box, TreeNode7 node, float width, IPropertySet parent, bool flag, System.Collections.Generic.List<SpriteDecorator> before,
        System.Collections.Generic.List<SpriteDecorator> inner, System.Collections.Generic.List<SpriteDecorator> after) { EnsureItems(engine); }

    private void EnsureItems(TextLayoutEngine3 engine) {
        if (itemsLoaded) {
            return;
        }

        itemsLoaded = true;
        // Select runs inside ToList in document order, so if several elements carry the selected
        // attribute, the last one wins.
        List<IStyleSettings> list = owner.Style().GetElement().GetElementsByTagName(Config2.ActionKeys.ActionNames.ActionName097).Select(delegate (Element6 element) {
            IStyleSettings item = this.CreateItem(engine, element.TextContent);
            if (element.HasAttribute(Config2.CatalogKeys.SelectedKey.GetName())) {
                this.selectedItem = item;
            }

            new TextRunBuilder().Visit(item);
            return item;
        }).ToList();
        // With no items, a placeholder is laid out only to obtain a height. Its width is zeroed
        // and its title and runs are cleared, so the control keeps a height but has no width or
        // text.
        if (list.Count == 0) {
            selectedItem = CreateItem(engine, StringDecoder2.GetString(1580719855));
            LayoutItem(engine, selectedItem);
            selectedItem.Front((CssValue)0f);
            selectedItem.SetTitle(string.Empty);
            selectedItem.SetTabStops(new System.Collections.Generic.List<TextSegment8>());
            return;
        }

        // When no element is marked as selected, the first item in document order is used.
        if (selectedItem == null) {
            selectedItem = list.First();
        }

        // The selected item takes the widest item's width. Items with empty titles are measured
        // with placeholder text to get a height, then cleared, and count as width 0.
        selectedItem.Front(list.Max<IStyleSettings, CssValue>((IStyleSettings item) => {
            if (string.IsNullOrEmpty(item.GetTitle())) {
                item.SetTitle(StringDecoder2.GetString(1580719855));
                new TextRunBuilder().Visit(item);
                LayoutItem(engine, item);
                item.SetTitle(string.Empty);
                item.SetTabStops(null);
                return (CssValue)0f;
            }

            LayoutItem(engine, item);
            return item.Front();
        }));
    }

    private IStyleSettings CreateItem(TextLayoutEngine3 engine, string text) {
        IStyleSettings item = ElementFactory10.CreateAttributeFor(owner, text, engine.GetOptions());
        HtmlConverter.TrimCollapsibleWhitespace(item, true);
        // Trailing spaces are removed after whitespace collapsing so they don't add to the
        // measured width.
        item.SetTitle(item.GetTitle().TrimEnd(' '));
        new TextRunBuilder().Visit(item);
        return item;
    }

    private void LayoutItem(TextLayoutEngine3 engine, IStyleSettings item) {
        // Breaks the item's runs within its max width and indent, then stores the resulting width,
        // height and spacing on the item and swaps in the broken runs.
        TextLayoutInfo info = LineBreaker2.BreakLines(item.GetTabStops().ToList(), item.Style(), engine, CssValue.Zero,
            item.GetMaxWidth(), item.GetIndent());
        item.SetAlignment(info.GetFont());
        item.SetTabStops(info.GetRuns());
        item.Front((CssValue)info.GetWidth());
        item.Host((CssValue)info.GetHeight());
        item.Opacity(info.GetSpacing());
        // Fixed offsets; for the selected item, MeasureValue later overwrites Vertical.
        item.Horizontal((CssValue)3f);
        item.Vertical((CssValue)0.75f);
    }
}
