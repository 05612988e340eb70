/*
 * Holds the computed style of one DOM node as twelve cached style groups, each obtained from its
 * own singleton provider, and exposes typed getters and setters over them. It also has static
 * parsers that turn CSS values into enums and structured values. The constructor builds every
 * group from a CssStyleDeclaration. Each setter reads its group, returns when the value is
 * unchanged, otherwise changes it, writes nested parts back outward and hands the group to the
 * same provider, keeping the CachedResult returned. Parent links, set by the constructor and
 * CloneForElement, feed root and relative font-size resolution; Dispose clears all state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using Palette = ValueCatalog.Palette;

internal sealed partial class NodeOptions : IDisposable
{
    /// <summary>
    /// The DOM node whose style this is. The code treats node type 9 as a DomDocument and type 1 as
    /// an Element6; the constructor and GetDocumentFontName cast every other type to Element6.
    /// </summary>
    private Node4 node;

    /// <summary>
    /// Style of the enclosing node, or null at the root. ResolveRootFontSize follows these links
    /// upward until it finds a null, so the chain must end; ResolveSizeValue reads the parent's
    /// font size for relative keywords and length results.
    /// </summary>
    internal NodeOptions parentStyle;

    /// <summary>
    /// StyleKey3 group from DefaultRegistry, behind the font, fill, border, align, number, margin
    /// and shadow accessors and the theme. ResolveFontSize and ResolveBorderFill fall back to its
    /// font and fill values.
    /// </summary>
    private CachedResult<StyleKey3> fontStyleState;

    /// <summary>
    /// EdgeStyle group from SingletonHost, holding a RectangleQuad of edge colors plus a separate
    /// offset.
    /// </summary>
    private CachedResult<EdgeStyle> edgeState;

    /// <summary>
    /// ColorState group from InstanceProvider: a ColorStyle for background color, offsets and line
    /// style, a ColorRequest for layouts, orientations, lengths, references and the text style key,
    /// and a color of its own.
    /// </summary>
    private CachedResult<ColorState> colorState;

    /// <summary>
    /// Cursor3 group from RasterProvider: a ShapeStyle2 with fill, stroke, hover and focus brushes
    /// and endpoint pairs, plus three RectangleQuads reached by the stroke, text and fill brush
    /// side accessors.
    /// </summary>
    private CachedResult<Cursor3> cursorState;

    /// <summary>
    /// CachedTextStyle group from SingletonHolder2, the widest one: a layout store, a style store,
    /// a theme store, flags, border and indent modes, font size, line spacing, highlight, shading,
    /// item lists and the font name.
    /// </summary>
    private CachedResult<CachedTextStyle> textStyleState;

    /// <summary>
    /// CellKey group from JsxSingleton with the column and row indexes, brush, pen, layout, style,
    /// margin, label and a name-value list.
    /// </summary>
    private CachedResult<CellKey> cellState;

    /// <summary>
    /// StyleSnapshot2 group from DefaultInstanceProvider; its TextStyle options carry the font size
    /// that ResolveRootFontSize and ResolveSizeValue read, along with the text, names and offsets.
    /// </summary>
    private CachedResult<StyleSnapshot2> snapshotState;

    /// <summary>
    /// StrokeStyle4 group from StrokeStyleProvider: brushes, blend, two overflow rules, dash,
    /// spacing, mode, alignment, weight, cap and join.
    /// </summary>
    private CachedResult<StrokeStyle4> strokeState;

    /// <summary>
    /// StyleKey5 group from YflProvider with origin, target, identifier, bounds, item style,
    /// border, alignment, spacing, shading, font, color, effects, padding and margin.
    /// </summary>
    private CachedResult<StyleKey5> layoutState;

    /// <summary>
    /// RenderKey2 group from IsoSingleton.GetShared: fill, stroke, transform, clip and the key
    /// holding point styles.
    /// </summary>
    private CachedResult<RenderKey2> renderState;

    /// <summary>
    /// TextStyleSet group from KeyedSingleton: anchors, paint values, tags, stop arrays, stroke
    /// style and four border style sets.
    /// </summary>
    private CachedResult<TextStyleSet> textSetState;

    /// <summary>
    /// BorderSet group from VecSingletonProvider; its outline and fill are read through
    /// ResolveFontSize and ResolveBorderFill, which substitute other values when they are zero.
    /// </summary>
    private CachedResult<BorderSet> borderState;

    /// <summary>
    /// Opaque extra value that the constructor never sets; it is assigned only through
    /// SetExtraState, shared by Clone and CloneForElement, and cleared by Dispose.
    /// </summary>
    private OperatorBase2 extraState;

    /// <summary>
    /// Builds all twelve groups from the declaration, each through its own provider, snapshot first
    /// and border last. Every group constructor receives this while the fields assigned after it
    /// are still null, so a group that reads other groups back through this instance during
    /// construction finds only the earlier ones. The node must be a DomDocument or an Element6 with
    /// an owner document, or the context lookup throws.
    /// </summary>
    public NodeOptions(Node4 node, CssStyleDeclaration declaration, NodeOptions parent)
    {
        this.node = node;
        // Passing null makes this a root: ResolveRootFontSize then returns its fixed default, and
        // ResolveSizeValue uses 16 as its base size.
        this.parentStyle = parent;
        // The document context is taken from the node itself when it is the document and from the
        // element's owner document otherwise; only the snapshot and color groups receive it.
        DocumentContext context = node.NodeType == 9 ? ((DomDocument)node).Context : ((Element6)node).OwnerDocument.Context;
        // Each line below wraps a freshly built group in its provider's Get and stores the
        // returned CachedResult; later setters go through the same provider for the same group
        // type so lookups stay consistent.
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(new StyleSnapshot2(this, context, declaration));
        this.fontStyleState = DefaultRegistry.GetInstance().Get(new StyleKey3(this, declaration));
        this.edgeState = SingletonHost.GetInstance().Get(new EdgeStyle(this, declaration));
        this.colorState = InstanceProvider.GetInstance().Get(new ColorState(this, context, declaration));
        this.cursorState = RasterProvider.Instance().Get(new Cursor3(this, declaration));
        this.textStyleState = SingletonHolder2.GetInstance().Get(new CachedTextStyle(this, declaration));
        this.cellState = JsxSingleton.GetInstance().Get(new CellKey(this, declaration));
        this.strokeState = StrokeStyleProvider.GetInstance().Get(new StrokeStyle4(this, declaration));
        this.layoutState = YflProvider.GetInstance().Get(new StyleKey5(this, declaration));
        this.renderState = IsoSingleton.GetShared().Get(new RenderKey2(this, declaration));
        this.textSetState = KeyedSingleton.GetInstance().Get(new TextStyleSet(this, declaration));
        this.borderState = VecSingletonProvider.GetInstance().Get(new BorderSet(this, declaration));
    }

    /// <summary>
    /// Returns the whole cursor group, the same object the brush, endpoint and quad accessors below
    /// reach into.
    /// </summary>
    internal Cursor3 GetCursor()
    {
        return this.cursorState.GetValue();
    }

    /// <summary>
    /// Replaces the whole cursor group. The check uses Equals instead of ==, so a value equal by
    /// Equals leaves the field untouched; any difference hands value itself to RasterProvider.
    /// </summary>
    internal void SetCursor(Cursor3 value)
    {
        // GetValue is read once here for the comparison; on inequality the stored CachedResult is
        // swapped for the one the provider returns for value.
        if (!this.cursorState.GetValue().Equals(value))
        {
            this.cursorState = RasterProvider.Instance().Get(value);
        }
    }

    /// <summary>
    /// Returns the whole snapshot group, which holds the text options used for font size, text,
    /// names and offsets.
    /// </summary>
    internal StyleSnapshot2 GetSnapshot()
    {
        return this.snapshotState.GetValue();
    }

    /// <summary>
    /// Replaces the whole snapshot group; like SetCursor it compares with Equals and only calls
    /// DefaultInstanceProvider when the new group differs.
    /// </summary>
    internal void SetSnapshot(StyleSnapshot2 value)
    {
        if (!this.snapshotState.GetValue().Equals(value))
        {
            this.snapshotState = DefaultInstanceProvider.GetInstance().Get(value);
        }
    }

    /// <summary>
    /// Returns the node as an Element6 only for node type 1. A document or any other node yields
    /// null, which ResolveInheritedValue answers with an empty string.
    /// </summary>
    internal Element6 GetElement()
    {
        if (this.node.NodeType == 1)
        {
            return (Element6)this.node;
        }
        return null;
    }

    /// <summary>
    /// Font size lives in the snapshot's TextStyle options under the member named GetColor;
    /// ResolveRootFontSize and ResolveSizeValue read other styles' sizes through this getter.
    /// </summary>
    internal CssValue GetFontSize()
    {
        return this.snapshotState.GetValue().GetOptions().GetColor();
    }

    /// <summary>
    /// Three-step write: change the value on the options, put the options back into the snapshot,
    /// then pass the snapshot to DefaultInstanceProvider and keep the result.
    /// </summary>
    internal void SetFontSize(CssValue value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        // Equal values return before any lookup, so repeated sets of the same size do no provider
        // work.
        if (snapshot.GetOptions().GetColor() == value)
        {
            return;
        }
        TextStyle options = snapshot.GetOptions();
        options.SetColor(value);
        snapshot.SetOptions(options);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    /// <summary>
    /// Flag read by ResolveSizeValue on the parent: when it holds, the Smaller keyword keeps the
    /// parent's size instead of dividing it by 1.2.
    /// </summary>
    internal bool IsKindOne()
    {
        return this.snapshotState.GetValue().GetOptions().IsKindOne();
    }

    /// <summary>
    /// Flag read by ResolveSizeValue on the parent: when it holds, the Larger keyword keeps the
    /// parent's size instead of multiplying it by 1.2.
    /// </summary>
    internal bool IsKindTwo()
    {
        return this.snapshotState.GetValue().GetOptions().IsKindTwo();
    }

    /// <summary>
    /// Also the fallback of ResolveFontSize in horizontal writing modes and of ResolveBorderFill in
    /// vertical ones whenever the border group holds zero.
    /// </summary>
    internal CssValue GetFontStyle()
    {
        return this.fontStyleState.GetValue().GetFontStyle();
    }

    /// <summary>
    /// Every StyleKey3 setter runs the same steps: read the group, leave when the field already
    /// equals value, change that one field, then pass the group back to DefaultRegistry and store
    /// the CachedResult it returns.
    /// </summary>
    internal void SetFontStyle(CssValue value)
    {
        StyleKey3 key = this.fontStyleState.GetValue();
        if (key.GetFontStyle() == value)
        {
            return;
        }
        key.SetFontStyle(value);
        // Reassigning the field is what makes later getters on this instance see the new group.
        this.fontStyleState = DefaultRegistry.GetInstance().Get(key);
    }

    /// <summary>
    /// Also the fallback of ResolveFontSize in vertical writing modes and of ResolveBorderFill in
    /// horizontal ones.
    /// </summary>
    internal CssValue GetFillStyle()
    {
        return this.fontStyleState.GetValue().GetFillStyle();
    }

    /// <summary>
    /// Same update sequence applied to the fill field; ResolveFontSize and ResolveBorderFill pick
    /// up the change on their next call.
    /// </summary>
    internal void SetFillStyle(CssValue value)
    {
        StyleKey3 key = this.fontStyleState.GetValue();
        if (key.GetFillStyle() == value)
        {
            return;
        }
        key.SetFillStyle(value);
        this.fontStyleState = DefaultRegistry.GetInstance().Get(key);
    }

    internal CssValue GetBorderStyle()
    {
        return this.fontStyleState.GetValue().GetBorderStyle();
    }

    /// <summary>
    /// Same read, compare, change and re-register sequence as the font-style setter, for the border
    /// field of StyleKey3.
    /// </summary>
    internal void SetBorderStyle(CssValue value)
    {
        StyleKey3 key = this.fontStyleState.GetValue();
        if (key.GetBorderStyle() == value)
        {
            return;
        }
        key.SetBorderStyle(value);
        this.fontStyleState = DefaultRegistry.GetInstance().Get(key);
    }

    internal CssValue GetAlignStyle()
    {
        return this.fontStyleState.GetValue().GetAlignStyle();
    }

    /// <summary>
    /// Applies the StyleKey3 update sequence to the align field.
    /// </summary>
    internal void SetAlignStyle(CssValue value)
    {
        StyleKey3 key = this.fontStyleState.GetValue();
        if (this.fontStyleState.GetValue().GetAlignStyle() == value)
        {
            return;
        }
        key.SetAlignStyle(value);
        this.fontStyleState = DefaultRegistry.GetInstance().Get(key);
    }

    internal CssValue GetNumberStyle()
    {
        return this.fontStyleState.GetValue().GetNumberStyle();
    }

    /// <summary>
    /// Applies the StyleKey3 update sequence to the number field.
    /// </summary>
    internal void SetNumberStyle(CssValue value)
    {
        StyleKey3 key = this.fontStyleState.GetValue();
        if (key.GetNumberStyle() == value)
        {
            return;
        }
        key.SetNumberStyle(value);
        this.fontStyleState = DefaultRegistry.GetInstance().Get(key);
    }

    internal CssValue GetMarginStyle()
    {
        return this.fontStyleState.GetValue().GetMarginStyle();
    }

    /// <summary>
    /// Applies the StyleKey3 update sequence to the margin field.
    /// </summary>
    internal void SetMarginStyle(CssValue value)
    {
        StyleKey3 key = this.fontStyleState.GetValue();
        if (key.GetMarginStyle() == value)
        {
            return;
        }
        key.SetMarginStyle(value);
        this.fontStyleState = DefaultRegistry.GetInstance().Get(key);
    }

    internal CssValue GetShadowStyle()
    {
        return this.fontStyleState.GetValue().GetShadowStyle();
    }

    /// <summary>
    /// Applies the StyleKey3 update sequence to the shadow field.
    /// </summary>
    internal void SetShadowStyle(CssValue value)
    {
        StyleKey3 key = this.fontStyleState.GetValue();
        if (key.GetShadowStyle() == value)
        {
            return;
        }
        key.SetShadowStyle(value);
        this.fontStyleState = DefaultRegistry.GetInstance().Get(key);
    }

    /// <summary>
    /// Theme is stored in the StyleKey3 group as a PositionKind; ParseOverflowX produces the same
    /// enum from a declaration.
    /// </summary>
    internal PositionKind GetTheme()
    {
        return this.fontStyleState.GetValue().GetTheme();
    }

    /// <summary>
    /// Enum comparison, so the early return is exact; otherwise the group goes back through
    /// DefaultRegistry like the other StyleKey3 fields.
    /// </summary>
    internal void SetTheme(PositionKind value)
    {
        StyleKey3 key = this.fontStyleState.GetValue();
        if (key.GetTheme() == value)
        {
            return;
        }
        key.SetTheme(value);
        this.fontStyleState = DefaultRegistry.GetInstance().Get(key);
    }

    /// <summary>
    /// Reaches through the render group's key to its item list; there is no setter, so the entries
    /// are whatever the render group was built with.
    /// </summary>
    internal IEnumerable<PointStyleSet.StyleEntry> GetPointStyles()
    {
        return this.renderState.GetValue().GetKey().GetItems();
    }

    internal Brush2 GetPrimaryBrush()
    {
        return this.strokeState.GetValue().GetPrimaryBrush();
    }

    /// <summary>
    /// Every StrokeStyle4 setter follows one pattern: compare the current field with value, return
    /// when equal, otherwise set the field and pass the group to StrokeStyleProvider, storing the
    /// CachedResult it returns.
    /// </summary>
    internal void SetPrimaryBrush(Brush2 value)
    {
        StrokeStyle4 stroke = this.strokeState.GetValue();
        if (stroke.GetPrimaryBrush() == value)
        {
            return;
        }
        stroke.SetPrimaryBrush(value);
        // ParseDisplayMode yields the same Brush2 type, so a parsed display value can be passed
        // straight to this setter.
        this.strokeState = StrokeStyleProvider.GetInstance().Get(stroke);
    }

    internal Brush2 GetSecondaryBrush()
    {
        return this.strokeState.GetValue().GetSecondaryBrush();
    }

    /// <summary>
    /// Same stroke-group update as the primary brush, for the secondary brush field.
    /// </summary>
    internal void SetSecondaryBrush(Brush2 value)
    {
        StrokeStyle4 stroke = this.strokeState.GetValue();
        if (stroke.GetSecondaryBrush() == value)
        {
            return;
        }
        stroke.SetSecondaryBrush(value);
        this.strokeState = StrokeStyleProvider.GetInstance().Get(stroke);
    }

    internal Blend2 GetBlend()
    {
        return this.strokeState.GetValue().GetBlend();
    }

    /// <summary>
    /// Blend2 is the type ParseVerticalAlign returns; only a different value reaches
    /// StrokeStyleProvider.
    /// </summary>
    internal void SetBlend(Blend2 value)
    {
        StrokeStyle4 stroke = this.strokeState.GetValue();
        if (stroke.GetBlend() == value)
        {
            return;
        }
        stroke.SetBlend(value);
        this.strokeState = StrokeStyleProvider.GetInstance().Get(stroke);
    }

    /// <summary>
    /// IsFirstRuleVisible tests this value against OverflowMode.Visible.
    /// </summary>
    internal OverflowMode GetFirstRule()
    {
        return this.strokeState.GetValue().GetFirstRule();
    }

    /// <summary>
    /// Changing this rule changes what IsFirstRuleVisible reports on the next call.
    /// </summary>
    internal void SetFirstRule(OverflowMode value)
    {
        StrokeStyle4 stroke = this.strokeState.GetValue();
        if (stroke.GetFirstRule() == value)
        {
            return;
        }
        stroke.SetFirstRule(value);
        this.strokeState = StrokeStyleProvider.GetInstance().Get(stroke);
    }

    internal OverflowMode GetSecondRule()
    {
        return this.strokeState.GetValue().GetSecondRule();
    }

    /// <summary>
    /// Stroke-group update for the second rule, read by IsSecondRuleVisible.
    /// </summary>
    internal void SetSecondRule(OverflowMode value)
    {
        StrokeStyle4 stroke = this.strokeState.GetValue();
        if (stroke.GetSecondRule() == value)
        {
            return;
        }
        stroke.SetSecondRule(value);
        this.strokeState = StrokeStyleProvider.GetInstance().Get(stroke);
    }

    internal Dash2 GetDash()
    {
        return this.strokeState.GetValue().GetDash();
    }

    /// <summary>
    /// Dash2 comes from ParseDash, which maps only the True keyword to Dash2.True; CloneForElement
    /// copies this value from the parent into the child's new stroke group.
    /// </summary>
    internal void SetDash(Dash2 value)
    {
        StrokeStyle4 stroke = this.strokeState.GetValue();
        if (stroke.GetDash() == value)
        {
            return;
        }
        stroke.SetDash(value);
        this.strokeState = StrokeStyleProvider.GetInstance().Get(stroke);
    }

    /// <summary>
    /// Fill mode lives in the render group, not the stroke group; CloneForElement carries it over
    /// to children.
    /// </summary>
    internal JustifyMode2 GetFill()
    {
        return this.renderState.GetValue().GetFill();
    }

    /// <summary>
    /// Every RenderKey2 setter compares, returns on equality, otherwise changes the field and
    /// passes the group to IsoSingleton.GetShared, keeping the result.
    /// </summary>
    internal void SetFill(JustifyMode2 value)
    {
        RenderKey2 render = this.renderState.GetValue();
        if (render.GetFill() == value)
        {
            return;
        }
        render.SetFill(value);
        this.renderState = IsoSingleton.GetShared().Get(render);
    }

    internal JustifyMode2 GetStroke()
    {
        return this.renderState.GetValue().GetStroke();
    }

    /// <summary>
    /// Same render-group update for the stroke mode, which CloneForElement also copies to child
    /// styles.
    /// </summary>
    internal void SetStroke(JustifyMode2 value)
    {
        RenderKey2 render = this.renderState.GetValue();
        if (render.GetStroke() == value)
        {
            return;
        }
        render.SetStroke(value);
        this.renderState = IsoSingleton.GetShared().Get(render);
    }

    /// <summary>
    /// True only for OverflowMode.Visible; Hidden, Scroll and Auto all give false.
    /// </summary>
    internal bool IsFirstRuleVisible()
    {
        return this.GetFirstRule() == OverflowMode.Visible;
    }

    /// <summary>
    /// Same test as IsFirstRuleVisible applied to the second rule.
    /// </summary>
    internal bool IsSecondRuleVisible()
    {
        return this.GetSecondRule() == OverflowMode.Visible;
    }

    internal CssValue GetSpacing()
    {
        return this.strokeState.GetValue().GetSpacing();
    }

    /// <summary>
    /// CssValue compared with ==; a different value re-registers the stroke group.
    /// </summary>
    internal void SetSpacing(CssValue value)
    {
        StrokeStyle4 stroke = this.strokeState.GetValue();
        if (stroke.GetSpacing() == value)
        {
            return;
        }
        stroke.SetSpacing(value);
        this.strokeState = StrokeStyleProvider.GetInstance().Get(stroke);
    }

    internal DisplayMode2 GetStrokeMode()
    {
        return this.strokeState.GetValue().GetMode();
    }

    /// <summary>
    /// Stroke mode is the DisplayMode2 value that ParseAlignment produces.
    /// </summary>
    internal void SetStrokeMode(DisplayMode2 value)
    {
        StrokeStyle4 stroke = this.strokeState.GetValue();
        if (stroke.GetMode() == value)
        {
            return;
        }
        stroke.SetMode(value);
        this.strokeState = StrokeStyleProvider.GetInstance().Get(stroke);
    }

    internal DisplayKind GetStrokeAlignment()
    {
        return this.strokeState.GetValue().GetAlignment();
    }

    /// <summary>
    /// Stroke alignment holds the DisplayKind that ParseDirection produces from a declaration.
    /// </summary>
    internal void SetStrokeAlignment(DisplayKind value)
    {
        StrokeStyle4 stroke = this.strokeState.GetValue();
        if (stroke.GetAlignment() == value)
        {
            return;
        }
        stroke.SetAlignment(value);
        this.strokeState = StrokeStyleProvider.GetInstance().Get(stroke);
    }

    internal Weight GetWeight()
    {
        return this.strokeState.GetValue().GetWeight();
    }

    /// <summary>
    /// CloneForElement copies this weight from the parent into the child's freshly built stroke
    /// group, overriding what the child's declaration gave.
    /// </summary>
    internal void SetWeight(Weight value)
    {
        StrokeStyle4 stroke = this.strokeState.GetValue();
        if (stroke.GetWeight() == value)
        {
            return;
        }
        stroke.SetWeight(value);
        this.strokeState = StrokeStyleProvider.GetInstance().Get(stroke);
    }

    internal Cap GetCap()
    {
        return this.strokeState.GetValue().GetCap();
    }

    /// <summary>
    /// Stroke-group update for the cap, the enum ParseCapValue returns.
    /// </summary>
    internal void SetCap(Cap value)
    {
        StrokeStyle4 stroke = this.strokeState.GetValue();
        if (stroke.GetCap() == value)
        {
            return;
        }
        stroke.SetCap(value);
        this.strokeState = StrokeStyleProvider.GetInstance().Get(stroke);
    }

    internal Join GetJoin()
    {
        return this.strokeState.GetValue().GetJoin();
    }

    /// <summary>
    /// Stroke-group update for the join, the enum ParseJoin returns.
    /// </summary>
    internal void SetJoin(Join value)
    {
        StrokeStyle4 stroke = this.strokeState.GetValue();
        if (stroke.GetJoin() == value)
        {
            return;
        }
        stroke.SetJoin(value);
        this.strokeState = StrokeStyleProvider.GetInstance().Get(stroke);
    }

    internal OriginKind2 GetOrigin()
    {
        return this.layoutState.GetValue().GetOrigin();
    }

    /// <summary>
    /// Every StyleKey5 setter compares the field, returns when equal, otherwise sets it and passes
    /// the layout group to YflProvider, storing the returned CachedResult. CloneForElement shares
    /// this whole group between parent and child.
    /// </summary>
    internal void SetOrigin(OriginKind2 value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (layout.GetOrigin() == value)
        {
            return;
        }
        layout.SetOrigin(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    internal TargetKind GetTarget()
    {
        return this.layoutState.GetValue().GetTarget();
    }

    /// <summary>
    /// Layout update for the TargetKind that ParseFloatValue yields.
    /// </summary>
    internal void SetTarget(TargetKind value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (layout.GetTarget() == value)
        {
            return;
        }
        layout.SetTarget(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    internal string GetIdentifier()
    {
        return this.layoutState.GetValue().GetIdentifier();
    }

    /// <summary>
    /// string.Equals with two arguments treats two nulls as equal and compares ordinally, so null
    /// to null returns early and a case change still updates.
    /// </summary>
    internal void SetIdentifier(string value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (string.Equals(layout.GetIdentifier(), value))
        {
            return;
        }
        layout.SetIdentifier(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    internal BoundsInfo GetBounds()
    {
        return this.layoutState.GetValue().GetBounds();
    }

    /// <summary>
    /// Layout update for the BoundsInfo that ParseFontStyle yields.
    /// </summary>
    internal void SetBounds(BoundsInfo value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (layout.GetBounds() == value)
        {
            return;
        }
        layout.SetBounds(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    internal ItemKind GetItemStyle()
    {
        return this.layoutState.GetValue().GetStyle();
    }

    /// <summary>
    /// Layout update for the ItemKind that ParseItemKind yields.
    /// </summary>
    internal void SetItemStyle(ItemKind value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (layout.GetStyle() == value)
        {
            return;
        }
        layout.SetStyle(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    internal Alignment8 GetLayoutBorder()
    {
        return this.layoutState.GetValue().GetBorder();
    }

    /// <summary>
    /// Layout update for the Alignment8 that ParseLayoutBorder yields.
    /// </summary>
    internal void SetLayoutBorder(Alignment8 value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (layout.GetBorder() == value)
        {
            return;
        }
        layout.SetBorder(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    internal AlignmentInfo GetLayoutAlignment()
    {
        return this.layoutState.GetValue().GetAlignment();
    }

    /// <summary>
    /// Layout update for the AlignmentInfo that ParseAlignmentInfo yields.
    /// </summary>
    internal void SetLayoutAlignment(AlignmentInfo value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (layout.GetAlignment() == value)
        {
            return;
        }
        layout.SetAlignment(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    internal SpacingInfo GetLayoutSpacing()
    {
        return this.layoutState.GetValue().GetSpacing();
    }

    /// <summary>
    /// Layout update for the SpacingInfo that ParseSpacingInfo yields.
    /// </summary>
    internal void SetLayoutSpacing(SpacingInfo value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (layout.GetSpacing() == value)
        {
            return;
        }
        layout.SetSpacing(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    internal Alignment7 GetShading()
    {
        return this.layoutState.GetValue().GetShading();
    }

    /// <summary>
    /// Layout update for the Alignment7 that ParseTextOverflow yields.
    /// </summary>
    internal void SetShading(Alignment7 value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (layout.GetShading() == value)
        {
            return;
        }
        layout.SetShading(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    internal AlignMode GetLayoutFont()
    {
        return this.layoutState.GetValue().GetFont();
    }

    /// <summary>
    /// Layout update for the AlignMode that ParseAlignMode yields.
    /// </summary>
    internal void SetLayoutFont(AlignMode value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (layout.GetFont() == value)
        {
            return;
        }
        layout.SetFont(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    /// <summary>
    /// Transform is kept in the render group; CloneForElement copies it into each child's new
    /// render group.
    /// </summary>
    internal DisplayMode GetTransform()
    {
        return this.renderState.GetValue().GetTransform();
    }

    /// <summary>
    /// Render-group update for the DisplayMode that ParseBoxMode yields.
    /// </summary>
    internal void SetTransform(DisplayMode value)
    {
        RenderKey2 render = this.renderState.GetValue();
        if (render.GetTransform() == value)
        {
            return;
        }
        render.SetTransform(value);
        this.renderState = IsoSingleton.GetShared().Get(render);
    }

    internal ColorInfo GetLayoutColor()
    {
        return this.layoutState.GetValue().GetColor();
    }

    /// <summary>
    /// Layout update for the ColorInfo that ParseBorderStyle yields.
    /// </summary>
    internal void SetLayoutColor(ColorInfo value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (layout.GetColor() == value)
        {
            return;
        }
        layout.SetColor(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    /// <summary>
    /// Returns the layout field named Effects as a DirectionKind; ResolveFontSize and
    /// ResolveBorderFill branch on it.
    /// </summary>
    internal DirectionKind GetDirection()
    {
        return this.layoutState.GetValue().GetEffects();
    }

    /// <summary>
    /// Changing the direction between horizontal and vertical kinds swaps which StyleKey3 field
    /// ResolveFontSize and ResolveBorderFill fall back to.
    /// </summary>
    internal void SetDirection(DirectionKind value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (layout.GetEffects() == value)
        {
            return;
        }
        layout.SetEffects(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    /// <summary>
    /// Reads three levels down: cursor group, its ShapeStyle2, the fill brush, then the brush tint.
    /// </summary>
    internal Color GetFillBrushColor()
    {
        return this.cursorState.GetValue().GetFontSet().GetFillBrush().GetTint();
    }

    /// <summary>
    /// Writes run innermost outward: tint into the brush, brush into the shape, shape into the
    /// cursor, and only then the cursor through RasterProvider. Color == compares the ARGB value
    /// and the name, so Color.Red and an ARGB color with the same channels are unequal and still
    /// trigger the update.
    /// </summary>
    internal void SetFillBrushColor(Color value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        ColorOffsetStyle brush = shape.GetFillBrush();
        if (brush.GetTint() == value)
        {
            return;
        }
        brush.SetTint(value);
        shape.SetFillBrush(brush);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal Color GetStrokeBrushColor()
    {
        return this.cursorState.GetValue().GetFontSet().GetStrokeBrush().GetTint();
    }

    /// <summary>
    /// Same inside-out write as the fill brush tint, for the stroke brush inside the shape.
    /// </summary>
    internal void SetStrokeBrushColor(Color value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        ColorOffsetStyle brush = shape.GetStrokeBrush();
        if (brush.GetTint() == value)
        {
            return;
        }
        brush.SetTint(value);
        shape.SetStrokeBrush(brush);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal Color GetHoverBrushColor()
    {
        return this.cursorState.GetValue().GetFontSet().GetHoverBrush().GetTint();
    }

    /// <summary>
    /// Same inside-out write for the hover brush tint.
    /// </summary>
    internal void SetHoverBrushColor(Color value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        ColorOffsetStyle brush = shape.GetHoverBrush();
        if (brush.GetTint() == value)
        {
            return;
        }
        brush.SetTint(value);
        shape.SetHoverBrush(brush);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal Color GetFocusBrushColor()
    {
        return this.cursorState.GetValue().GetFontSet().GetFocusBrush().GetTint();
    }

    /// <summary>
    /// Same inside-out write for the focus brush tint.
    /// </summary>
    internal void SetFocusBrushColor(Color value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        ColorOffsetStyle brush = shape.GetFocusBrush();
        if (brush.GetTint() == value)
        {
            return;
        }
        brush.SetTint(value);
        shape.SetFocusBrush(brush);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetFillBrushOffset()
    {
        return this.cursorState.GetValue().GetFontSet().GetFillBrush().GetOffset();
    }

    /// <summary>
    /// Offset edit on the fill brush; the brush goes back into the shape and the shape into the
    /// cursor before RasterProvider sees the group.
    /// </summary>
    internal void SetFillBrushOffset(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        ColorOffsetStyle brush = shape.GetFillBrush();
        if (brush.GetOffset() == value)
        {
            return;
        }
        brush.SetOffset(value);
        shape.SetFillBrush(brush);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetStrokeBrushOffset()
    {
        return this.cursorState.GetValue().GetFontSet().GetStrokeBrush().GetOffset();
    }

    /// <summary>
    /// Offset edit on the stroke brush, written back through the shape and cursor in the same
    /// order.
    /// </summary>
    internal void SetStrokeBrushOffset(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        ColorOffsetStyle brush = shape.GetStrokeBrush();
        if (brush.GetOffset() == value)
        {
            return;
        }
        brush.SetOffset(value);
        shape.SetStrokeBrush(brush);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetHoverBrushOffset()
    {
        return this.cursorState.GetValue().GetFontSet().GetHoverBrush().GetOffset();
    }

    /// <summary>
    /// Offset edit on the hover brush, written back through the shape and cursor in the same order.
    /// </summary>
    internal void SetHoverBrushOffset(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        ColorOffsetStyle brush = shape.GetHoverBrush();
        if (brush.GetOffset() == value)
        {
            return;
        }
        brush.SetOffset(value);
        shape.SetHoverBrush(brush);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetFocusBrushOffset()
    {
        return this.cursorState.GetValue().GetFontSet().GetFocusBrush().GetOffset();
    }

    /// <summary>
    /// Offset edit on the focus brush, written back through the shape and cursor in the same order.
    /// </summary>
    internal void SetFocusBrushOffset(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        ColorOffsetStyle brush = shape.GetFocusBrush();
        if (brush.GetOffset() == value)
        {
            return;
        }
        brush.SetOffset(value);
        shape.SetFocusBrush(brush);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal Border2 GetFillBrushStyle()
    {
        return this.cursorState.GetValue().GetFontSet().GetFillBrush().GetStyle();
    }

    /// <summary>
    /// Border2 line style for the fill brush; ParseBorderLineStyle turns a CSS keyword into this
    /// type. Same three-level write-back.
    /// </summary>
    internal void SetFillBrushStyle(Border2 value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        ColorOffsetStyle brush = shape.GetFillBrush();
        if (brush.GetStyle() == value)
        {
            return;
        }
        brush.SetStyle(value);
        shape.SetFillBrush(brush);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal Border2 GetStrokeBrushStyle()
    {
        return this.cursorState.GetValue().GetFontSet().GetStrokeBrush().GetStyle();
    }

    /// <summary>
    /// Border2 line style for the stroke brush, with the same three-level write-back.
    /// </summary>
    internal void SetStrokeBrushStyle(Border2 value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        ColorOffsetStyle brush = shape.GetStrokeBrush();
        if (brush.GetStyle() == value)
        {
            return;
        }
        brush.SetStyle(value);
        shape.SetStrokeBrush(brush);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal Border2 GetHoverBrushStyle()
    {
        return this.cursorState.GetValue().GetFontSet().GetHoverBrush().GetStyle();
    }

    /// <summary>
    /// Border2 line style for the hover brush, with the same three-level write-back.
    /// </summary>
    internal void SetHoverBrushStyle(Border2 value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        ColorOffsetStyle brush = shape.GetHoverBrush();
        if (brush.GetStyle() == value)
        {
            return;
        }
        brush.SetStyle(value);
        shape.SetHoverBrush(brush);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal Border2 GetFocusBrushStyle()
    {
        return this.cursorState.GetValue().GetFontSet().GetFocusBrush().GetStyle();
    }

    /// <summary>
    /// Border2 line style for the focus brush, with the same three-level write-back.
    /// </summary>
    internal void SetFocusBrushStyle(Border2 value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        ColorOffsetStyle brush = shape.GetFocusBrush();
        if (brush.GetStyle() == value)
        {
            return;
        }
        brush.SetStyle(value);
        shape.SetFocusBrush(brush);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal EndpointPair GetFillEndpoints()
    {
        return this.cursorState.GetValue().GetFontSet().GetFillStyle();
    }

    /// <summary>
    /// Endpoint pairs sit directly on the shape, so only two levels are written back: shape into
    /// cursor, then cursor through RasterProvider.
    /// </summary>
    internal void SetFillEndpoints(EndpointPair value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        if (shape.GetFillStyle() == value)
        {
            return;
        }
        shape.SetFillStyle(value);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal EndpointPair GetStrokeEndpoints()
    {
        return this.cursorState.GetValue().GetFontSet().GetStrokeStyle();
    }

    /// <summary>
    /// Two-level write-back for the stroke endpoint pair.
    /// </summary>
    internal void SetStrokeEndpoints(EndpointPair value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        if (shape.GetStrokeStyle() == value)
        {
            return;
        }
        shape.SetStrokeStyle(value);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal EndpointPair GetHoverEndpoints()
    {
        return this.cursorState.GetValue().GetFontSet().GetHoverStyle();
    }

    /// <summary>
    /// Two-level write-back for the hover endpoint pair.
    /// </summary>
    internal void SetHoverEndpoints(EndpointPair value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        if (shape.GetHoverStyle() == value)
        {
            return;
        }
        shape.SetHoverStyle(value);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal EndpointPair GetFocusEndpoints()
    {
        return this.cursorState.GetValue().GetFontSet().GetFocusStyle();
    }

    /// <summary>
    /// Two-level write-back for the focus endpoint pair.
    /// </summary>
    internal void SetFocusEndpoints(EndpointPair value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        ShapeStyle2 shape = cursor.GetFontSet();
        if (shape.GetFocusStyle() == value)
        {
            return;
        }
        shape.SetFocusStyle(value);
        cursor.SetFontSet(shape);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    /// <summary>
    /// This quad is a cursor member separate from the shape's stroke brush read by
    /// GetStrokeBrushColor; its sides use Top, Bottom, Left and Right without a Get prefix.
    /// </summary>
    internal CssValue GetStrokeBrushTop()
    {
        return this.cursorState.GetValue().GetStrokeBrush().Top();
    }

    /// <summary>
    /// Edits one side of the quad, sets the quad back on the cursor, then re-registers the cursor;
    /// other sides keep their values.
    /// </summary>
    internal void SetStrokeBrushTop(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        RectangleQuad quad = cursor.GetStrokeBrush();
        if (quad.Top() == value)
        {
            return;
        }
        quad.SetTop(value);
        cursor.SetStrokeBrush(quad);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetStrokeBrushBottom()
    {
        return this.cursorState.GetValue().GetStrokeBrush().Bottom();
    }

    /// <summary>
    /// Bottom side of the stroke-brush quad, same two-level write-back.
    /// </summary>
    internal void SetStrokeBrushBottom(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        RectangleQuad quad = cursor.GetStrokeBrush();
        if (quad.Bottom() == value)
        {
            return;
        }
        quad.SetBottom(value);
        cursor.SetStrokeBrush(quad);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetStrokeBrushLeft()
    {
        return this.cursorState.GetValue().GetStrokeBrush().Left();
    }

    /// <summary>
    /// Left side of the stroke-brush quad, same two-level write-back.
    /// </summary>
    internal void SetStrokeBrushLeft(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        RectangleQuad quad = cursor.GetStrokeBrush();
        if (quad.Left() == value)
        {
            return;
        }
        quad.SetLeft(value);
        cursor.SetStrokeBrush(quad);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetStrokeBrushRight()
    {
        return this.cursorState.GetValue().GetStrokeBrush().Right();
    }

    /// <summary>
    /// Right side of the stroke-brush quad, same two-level write-back.
    /// </summary>
    internal void SetStrokeBrushRight(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        RectangleQuad quad = cursor.GetStrokeBrush();
        if (quad.Right() == value)
        {
            return;
        }
        quad.SetRight(value);
        cursor.SetStrokeBrush(quad);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetTextBrushTop()
    {
        return this.cursorState.GetValue().GetTextBrush().Top();
    }

    /// <summary>
    /// Top side of the text-brush quad; the quad goes back through SetTextBrush before
    /// RasterProvider is called.
    /// </summary>
    internal void SetTextBrushTop(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        RectangleQuad quad = cursor.GetTextBrush();
        if (quad.Top() == value)
        {
            return;
        }
        quad.SetTop(value);
        cursor.SetTextBrush(quad);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetTextBrushBottom()
    {
        return this.cursorState.GetValue().GetTextBrush().Bottom();
    }

    /// <summary>
    /// Bottom side of the text-brush quad, same write-back order.
    /// </summary>
    internal void SetTextBrushBottom(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        RectangleQuad quad = cursor.GetTextBrush();
        if (quad.Bottom() == value)
        {
            return;
        }
        quad.SetBottom(value);
        cursor.SetTextBrush(quad);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetTextBrushLeft()
    {
        return this.cursorState.GetValue().GetTextBrush().Left();
    }

    /// <summary>
    /// Left side of the text-brush quad, same write-back order.
    /// </summary>
    internal void SetTextBrushLeft(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        RectangleQuad quad = cursor.GetTextBrush();
        if (quad.Left() == value)
        {
            return;
        }
        quad.SetLeft(value);
        cursor.SetTextBrush(quad);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetTextBrushRight()
    {
        return this.cursorState.GetValue().GetTextBrush().Right();
    }

    /// <summary>
    /// Right side of the text-brush quad, same write-back order.
    /// </summary>
    internal void SetTextBrushRight(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        RectangleQuad quad = cursor.GetTextBrush();
        if (quad.Right() == value)
        {
            return;
        }
        quad.SetRight(value);
        cursor.SetTextBrush(quad);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetFillBrushLeft()
    {
        return this.cursorState.GetValue().GetFillBrush().Left();
    }

    /// <summary>
    /// Left side of the fill-brush quad; the quad goes back through SetFillBrush before
    /// RasterProvider is called.
    /// </summary>
    internal void SetFillBrushLeft(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        RectangleQuad quad = cursor.GetFillBrush();
        if (quad.Left() == value)
        {
            return;
        }
        quad.SetLeft(value);
        cursor.SetFillBrush(quad);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetFillBrushRight()
    {
        return this.cursorState.GetValue().GetFillBrush().Right();
    }

    /// <summary>
    /// Right side of the fill-brush quad, same write-back order.
    /// </summary>
    internal void SetFillBrushRight(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        RectangleQuad quad = cursor.GetFillBrush();
        if (quad.Right() == value)
        {
            return;
        }
        quad.SetRight(value);
        cursor.SetFillBrush(quad);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetFillBrushTop()
    {
        return this.cursorState.GetValue().GetFillBrush().Top();
    }

    /// <summary>
    /// Top side of the fill-brush quad, same write-back order.
    /// </summary>
    internal void SetFillBrushTop(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        RectangleQuad quad = cursor.GetFillBrush();
        if (quad.Top() == value)
        {
            return;
        }
        quad.SetTop(value);
        cursor.SetFillBrush(quad);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    internal CssValue GetFillBrushBottom()
    {
        return this.cursorState.GetValue().GetFillBrush().Bottom();
    }

    /// <summary>
    /// Bottom side of the fill-brush quad, same write-back order.
    /// </summary>
    internal void SetFillBrushBottom(CssValue value)
    {
        Cursor3 cursor = this.cursorState.GetValue();
        RectangleQuad quad = cursor.GetFillBrush();
        if (quad.Bottom() == value)
        {
            return;
        }
        quad.SetBottom(value);
        cursor.SetFillBrush(quad);
        this.cursorState = RasterProvider.Instance().Get(cursor);
    }

    /// <summary>
    /// Answers from the edge group's own HasColors test; the four side getters below return values
    /// whatever this reports.
    /// </summary>
    internal bool HasEdgeColors()
    {
        return this.edgeState.GetValue().HasColors();
    }

    internal CssValue GetEdgeLeft()
    {
        return this.edgeState.GetValue().GetColors().Left();
    }

    /// <summary>
    /// Edits one side of the edge color quad, sets the quad back on the EdgeStyle, then passes the
    /// edge group to SingletonHost.
    /// </summary>
    internal void SetEdgeLeft(CssValue value)
    {
        EdgeStyle edge = this.edgeState.GetValue();
        RectangleQuad quad = edge.GetColors();
        if (quad.Left() == value)
        {
            return;
        }
        quad.SetLeft(value);
        edge.SetColors(quad);
        this.edgeState = SingletonHost.GetInstance().Get(edge);
    }

    internal CssValue GetEdgeRight()
    {
        return this.edgeState.GetValue().GetColors().Right();
    }

    /// <summary>
    /// Right edge color, with the quad written back before the SingletonHost lookup.
    /// </summary>
    internal void SetEdgeRight(CssValue value)
    {
        EdgeStyle edge = this.edgeState.GetValue();
        RectangleQuad quad = edge.GetColors();
        if (quad.Right() == value)
        {
            return;
        }
        quad.SetRight(value);
        edge.SetColors(quad);
        this.edgeState = SingletonHost.GetInstance().Get(edge);
    }

    internal CssValue GetEdgeTop()
    {
        return this.edgeState.GetValue().GetColors().Top();
    }

    /// <summary>
    /// Top edge color, with the quad written back before the SingletonHost lookup.
    /// </summary>
    internal void SetEdgeTop(CssValue value)
    {
        EdgeStyle edge = this.edgeState.GetValue();
        RectangleQuad quad = edge.GetColors();
        if (quad.Top() == value)
        {
            return;
        }
        quad.SetTop(value);
        edge.SetColors(quad);
        this.edgeState = SingletonHost.GetInstance().Get(edge);
    }

    internal CssValue GetEdgeBottom()
    {
        return this.edgeState.GetValue().GetColors().Bottom();
    }

    /// <summary>
    /// Bottom edge color, with the quad written back before the SingletonHost lookup.
    /// </summary>
    internal void SetEdgeBottom(CssValue value)
    {
        EdgeStyle edge = this.edgeState.GetValue();
        RectangleQuad quad = edge.GetColors();
        if (quad.Bottom() == value)
        {
            return;
        }
        quad.SetBottom(value);
        edge.SetColors(quad);
        this.edgeState = SingletonHost.GetInstance().Get(edge);
    }

    internal CssValue GetEdgeOffset()
    {
        return this.edgeState.GetValue().GetOffset();
    }

    /// <summary>
    /// The offset sits directly on the EdgeStyle, so only the group goes back to SingletonHost.
    /// </summary>
    internal void SetEdgeOffset(CssValue value)
    {
        EdgeStyle edge = this.edgeState.GetValue();
        if (edge.GetOffset() == value)
        {
            return;
        }
        edge.SetOffset(value);
        this.edgeState = SingletonHost.GetInstance().Get(edge);
    }

    internal CssValue GetSnapshotPrimaryBrush()
    {
        return this.snapshotState.GetValue().GetPrimaryBrush();
    }

    /// <summary>
    /// Snapshot-level brush, separate from the stroke group's Brush2 of the same name; updates go
    /// through DefaultInstanceProvider.
    /// </summary>
    internal void SetSnapshotPrimaryBrush(CssValue value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        if (snapshot.GetPrimaryBrush() == value)
        {
            return;
        }
        snapshot.SetPrimaryBrush(value);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    internal CssValue GetSnapshotSecondaryBrush()
    {
        return this.snapshotState.GetValue().GetSecondaryBrush();
    }

    /// <summary>
    /// Snapshot-level secondary brush; equal values return before the provider call.
    /// </summary>
    internal void SetSnapshotSecondaryBrush(CssValue value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        if (snapshot.GetSecondaryBrush() == value)
        {
            return;
        }
        snapshot.SetSecondaryBrush(value);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    internal CssValue GetOutlineBrush()
    {
        return this.snapshotState.GetValue().GetOutlineBrush();
    }

    /// <summary>
    /// Snapshot outline brush, with the same compare and re-register steps.
    /// </summary>
    internal void SetOutlineBrush(CssValue value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        if (snapshot.GetOutlineBrush() == value)
        {
            return;
        }
        snapshot.SetOutlineBrush(value);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    internal Color GetTint()
    {
        return this.snapshotState.GetValue().GetTint();
    }

    /// <summary>
    /// Color == compares value and name, so a named color and an ARGB equivalent count as different
    /// here.
    /// </summary>
    internal void SetTint(Color value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        if (snapshot.GetTint() == value)
        {
            return;
        }
        snapshot.SetTint(value);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    internal CssValue GetShadowBrush()
    {
        return this.snapshotState.GetValue().GetShadowBrush();
    }

    /// <summary>
    /// Snapshot shadow brush, with the same compare and re-register steps.
    /// </summary>
    internal void SetShadowBrush(CssValue value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        if (snapshot.GetShadowBrush() == value)
        {
            return;
        }
        snapshot.SetShadowBrush(value);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    /// <summary>
    /// Reads the primary value of the text style's CacheKey3 layout store.
    /// </summary>
    internal CssValue GetLayoutPrimary()
    {
        return this.textStyleState.GetValue().GetLayoutStore().GetPrimary();
    }

    /// <summary>
    /// Two-level write: change the store, set it back on the CachedTextStyle, then pass the style
    /// to SingletonHolder2 and keep the result.
    /// </summary>
    internal void SetLayoutPrimary(CssValue value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        CacheKey3 store = style.GetLayoutStore();
        if (store.GetPrimary() == value)
        {
            return;
        }
        store.SetPrimary(value);
        style.SetLayoutStore(store);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal CssValue GetLayoutSecondary()
    {
        return this.textStyleState.GetValue().GetLayoutStore().GetSecondary();
    }

    /// <summary>
    /// Secondary value of the layout store, written back through the style the same way.
    /// </summary>
    internal void SetLayoutSecondary(CssValue value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        CacheKey3 store = style.GetLayoutStore();
        if (store.GetSecondary() == value)
        {
            return;
        }
        store.SetSecondary(value);
        style.SetLayoutStore(store);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    /// <summary>
    /// Read-only; the flags come from whatever CacheKey3 the text style was built with, and
    /// ParseVisibilityValue produces the same CellVisibility type.
    /// </summary>
    internal CellVisibility GetLayoutFlags()
    {
        return this.textStyleState.GetValue().GetLayoutStore().GetFlags();
    }

    internal Border2 GetRangeStyle()
    {
        return this.textStyleState.GetValue().GetLayoutStore().GetRange().GetStyle();
    }

    /// <summary>
    /// Four levels: the range style inside the store inside the text style. The range is modified,
    /// put back on the store, the store on the style, and the style goes through SingletonHolder2.
    /// </summary>
    internal void SetRangeStyle(Border2 value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        CacheKey3 store = style.GetLayoutStore();
        if (store.GetRange().GetStyle() == value)
        {
            return;
        }
        ColorOffsetStyle range = store.GetRange();
        range.SetStyle(value);
        store.SetRange(range);
        style.SetLayoutStore(store);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal CssValue GetRangeOffset()
    {
        return this.textStyleState.GetValue().GetLayoutStore().GetRange().GetOffset();
    }

    /// <summary>
    /// Range offset, written back through range, store and style in that order.
    /// </summary>
    internal void SetRangeOffset(CssValue value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        CacheKey3 store = style.GetLayoutStore();
        if (store.GetRange().GetOffset() == value)
        {
            return;
        }
        ColorOffsetStyle range = store.GetRange();
        range.SetOffset(value);
        store.SetRange(range);
        style.SetLayoutStore(store);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal Color GetRangeTint()
    {
        return this.textStyleState.GetValue().GetLayoutStore().GetRange().GetTint();
    }

    /// <summary>
    /// Range tint; Color == compares value and name, and the write-back order matches the other
    /// range setters.
    /// </summary>
    internal void SetRangeTint(Color value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        CacheKey3 store = style.GetLayoutStore();
        if (store.GetRange().GetTint() == value)
        {
            return;
        }
        ColorOffsetStyle range = store.GetRange();
        range.SetTint(value);
        store.SetRange(range);
        style.SetLayoutStore(store);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal CaptionSide GetLayoutMode()
    {
        return this.textStyleState.GetValue().GetLayoutStore().GetMode();
    }

    /// <summary>
    /// Layout store mode as a CaptionSide, the type ParseCaptionSide returns; two-level write-back.
    /// </summary>
    internal void SetLayoutMode(CaptionSide value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        CacheKey3 store = style.GetLayoutStore();
        if (store.GetMode() == value)
        {
            return;
        }
        store.SetMode(value);
        style.SetLayoutStore(store);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal BreakType GetBoldFlag()
    {
        return this.textStyleState.GetValue().GetBoldFlag();
    }

    /// <summary>
    /// Direct field on the text style, so only the style goes back to SingletonHolder2. BreakType
    /// is what ParseListStyle returns.
    /// </summary>
    internal void SetBoldFlag(BreakType value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (style.GetBoldFlag() == value)
        {
            return;
        }
        style.SetBoldFlag(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal BreakType GetItalicFlag()
    {
        return this.textStyleState.GetValue().GetItalicFlag();
    }

    /// <summary>
    /// Same direct text-style update for the italic flag.
    /// </summary>
    internal void SetItalicFlag(BreakType value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (style.GetItalicFlag() == value)
        {
            return;
        }
        style.SetItalicFlag(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal FloatMode GetAlignmentMode()
    {
        return this.textStyleState.GetValue().GetAlignmentMode();
    }

    /// <summary>
    /// FloatMode from ParseClearValue, stored directly on the text style.
    /// </summary>
    internal void SetAlignmentMode(FloatMode value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (style.GetAlignmentMode() == value)
        {
            return;
        }
        style.SetAlignmentMode(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal CssValue GetAnchorTop()
    {
        return this.textSetState.GetValue().GetAnchorTop();
    }

    /// <summary>
    /// Every TextStyleSet setter compares, returns on equality, otherwise changes the field and
    /// passes the set to KeyedSingleton. CloneForElement shares this whole group with the child.
    /// </summary>
    internal void SetAnchorTop(CssValue value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (set.GetAnchorTop() == value)
        {
            return;
        }
        set.SetAnchorTop(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal CssValue GetAnchorBottom()
    {
        return this.textSetState.GetValue().GetAnchorBottom();
    }

    /// <summary>
    /// Anchor bottom, same text-set update.
    /// </summary>
    internal void SetAnchorBottom(CssValue value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (set.GetAnchorBottom() == value)
        {
            return;
        }
        set.SetAnchorBottom(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal CssValue GetAnchorLeading()
    {
        return this.textSetState.GetValue().GetAnchorLeading();
    }

    /// <summary>
    /// Leading anchor, same text-set update.
    /// </summary>
    internal void SetAnchorLeading(CssValue value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (set.GetAnchorLeading() == value)
        {
            return;
        }
        set.SetAnchorLeading(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal CssValue GetAnchorTrailing()
    {
        return this.textSetState.GetValue().GetAnchorTrailing();
    }

    /// <summary>
    /// Trailing anchor, same text-set update.
    /// </summary>
    internal void SetAnchorTrailing(CssValue value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (set.GetAnchorTrailing() == value)
        {
            return;
        }
        set.SetAnchorTrailing(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal LayoutKey GetSpacingKey()
    {
        return this.textStyleState.GetValue().GetSpacing();
    }

    /// <summary>
    /// Compared with ReferenceEquals, so an equal but separate LayoutKey still updates.
    /// ParseSpacing creates a new LayoutKey on each call, so its result always passes this check.
    /// </summary>
    internal void SetSpacingKey(LayoutKey value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (ReferenceEquals(style.GetSpacing(), value))
        {
            return;
        }
        style.SetSpacing(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal CssValue GetStyleFirst()
    {
        return this.textStyleState.GetValue().GetStyleStore().GetFirst();
    }

    /// <summary>
    /// First value of the StyleKey2 store; the store is set back on the text style before the
    /// SingletonHolder2 lookup.
    /// </summary>
    internal void SetStyleFirst(CssValue value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        StyleKey2 store = style.GetStyleStore();
        if (store.GetFirst() == value)
        {
            return;
        }
        store.SetFirst(value);
        style.SetStyleStore(store);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal CssValue GetStyleSecond()
    {
        return this.textStyleState.GetValue().GetStyleStore().GetSecond();
    }

    /// <summary>
    /// Second value of the style store, same two-level write-back.
    /// </summary>
    internal void SetStyleSecond(CssValue value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        StyleKey2 store = style.GetStyleStore();
        if (store.GetSecond() == value)
        {
            return;
        }
        store.SetSecond(value);
        style.SetStyleStore(store);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal CssValue GetStyleThird()
    {
        return this.textStyleState.GetValue().GetStyleStore().GetThird();
    }

    /// <summary>
    /// Third value of the style store, same two-level write-back.
    /// </summary>
    internal void SetStyleThird(CssValue value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        StyleKey2 store = style.GetStyleStore();
        if (store.GetThird() == value)
        {
            return;
        }
        store.SetThird(value);
        style.SetStyleStore(store);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal WritingMode2 GetStyleFlags()
    {
        return this.textStyleState.GetValue().GetStyleStore().GetFlags();
    }

    /// <summary>
    /// WritingMode2 from ParseTextTransform, stored in the style store with the same write-back.
    /// </summary>
    internal void SetStyleFlags(WritingMode2 value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        StyleKey2 store = style.GetStyleStore();
        if (store.GetFlags() == value)
        {
            return;
        }
        store.SetFlags(value);
        style.SetStyleStore(store);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal WrapMode2 GetStyleMode()
    {
        return this.textStyleState.GetValue().GetStyleStore().GetMode();
    }

    /// <summary>
    /// WrapMode2 from ParseDecorationStyle, stored in the style store with the same write-back.
    /// </summary>
    internal void SetStyleMode(WrapMode2 value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        StyleKey2 store = style.GetStyleStore();
        if (store.GetMode() == value)
        {
            return;
        }
        store.SetMode(value);
        style.SetStyleStore(store);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    /// <summary>
    /// Finds the owning document the same way the constructor does, then asks its context for the
    /// render state's font name.
    /// </summary>
    internal string GetDocumentFontName()
    {
        DomDocument document;
        if (this.node.NodeType == 9)
        {
            document = (DomDocument)this.node;
        }
        else
        {
            document = ((Element6)this.node).OwnerDocument;
        }
        // The context must be a DocumentSession2 and its render state an IFontCatalog2; other
        // types throw InvalidCastException on these casts.
        return ((IFontCatalog2)((DocumentSession2)document.Context).GetRenderState()).GetFontName();
    }

    /// <summary>
    /// Delegates to the ColorStyle inside the color group; there is no setter for transparency
    /// here, only for the color itself.
    /// </summary>
    internal bool IsColorTransparent()
    {
        return this.colorState.GetValue().GetStyle().IsTransparent();
    }

    internal Color GetBackgroundColor()
    {
        return this.colorState.GetValue().GetStyle().GetColor();
    }

    /// <summary>
    /// Three steps: change the color on the ColorStyle, set the style back on the ColorState, then
    /// pass the state to InstanceProvider.
    /// </summary>
    internal void SetBackgroundColor(Color value)
    {
        ColorState state = this.colorState.GetValue();
        if (state.GetStyle().GetColor() == value)
        {
            return;
        }
        ColorStyle style = state.GetStyle();
        style.SetColor(value);
        state.SetStyle(style);
        this.colorState = InstanceProvider.GetInstance().Get(state);
    }

    internal CssValue GetBackgroundOffsetX()
    {
        return this.colorState.GetValue().GetStyle().GetOffsetX();
    }

    /// <summary>
    /// Horizontal background offset, written back through the style and state in the same order.
    /// </summary>
    internal void SetBackgroundOffsetX(CssValue value)
    {
        ColorState state = this.colorState.GetValue();
        if (state.GetStyle().GetOffsetX() == value)
        {
            return;
        }
        ColorStyle style = state.GetStyle();
        style.SetOffsetX(value);
        state.SetStyle(style);
        this.colorState = InstanceProvider.GetInstance().Get(state);
    }

    internal Border2 GetBackgroundStyle()
    {
        return this.colorState.GetValue().GetStyle().GetStyle();
    }

    /// <summary>
    /// Border2 background line style; ParseBorderLineStyle gives this type. Same write-back through
    /// style and state.
    /// </summary>
    internal void SetBackgroundStyle(Border2 value)
    {
        ColorState state = this.colorState.GetValue();
        if (state.GetStyle().GetStyle() == value)
        {
            return;
        }
        ColorStyle style = state.GetStyle();
        style.SetStyle(value);
        state.SetStyle(style);
        this.colorState = InstanceProvider.GetInstance().Get(state);
    }

    internal CssValue GetBackgroundOffsetY()
    {
        return this.colorState.GetValue().GetStyle().GetOffsetY();
    }

    /// <summary>
    /// Vertical background offset, written back through the style and state in the same order.
    /// </summary>
    internal void SetBackgroundOffsetY(CssValue value)
    {
        ColorState state = this.colorState.GetValue();
        if (state.GetStyle().GetOffsetY() == value)
        {
            return;
        }
        ColorStyle style = state.GetStyle();
        style.SetOffsetY(value);
        state.SetStyle(style);
        this.colorState = InstanceProvider.GetInstance().Get(state);
    }

    /// <summary>
    /// Read from the ColorRequest that ColorState exposes through GetValue, not from the ColorStyle
    /// used by the background setters.
    /// </summary>
    internal LayoutInfo GetPrimaryLayout()
    {
        return this.colorState.GetValue().GetValue().GetPrimaryLayout();
    }

    /// <summary>
    /// Changes the request, sets it back on the state, then passes the state to InstanceProvider.
    /// LayoutInfo comes from ParseLayoutInfo.
    /// </summary>
    internal void SetPrimaryLayout(LayoutInfo value)
    {
        ColorState state = this.colorState.GetValue();
        if (state.GetValue().GetPrimaryLayout() == value)
        {
            return;
        }
        ColorRequest request = state.GetValue();
        request.SetPrimaryLayout(value);
        state.SetValue(request);
        this.colorState = InstanceProvider.GetInstance().Get(state);
    }

    internal LayoutInfo GetSecondaryLayout()
    {
        return this.colorState.GetValue().GetValue().GetSecondaryLayout();
    }

    /// <summary>
    /// Secondary layout, with the same request write-back.
    /// </summary>
    internal void SetSecondaryLayout(LayoutInfo value)
    {
        ColorState state = this.colorState.GetValue();
        if (state.GetValue().GetSecondaryLayout() == value)
        {
            return;
        }
        ColorRequest request = state.GetValue();
        request.SetSecondaryLayout(value);
        state.SetValue(request);
        this.colorState = InstanceProvider.GetInstance().Get(state);
    }

    internal FixedMode GetFixedMode()
    {
        return this.colorState.GetValue().GetValue().GetFixedMode();
    }

    /// <summary>
    /// FixedMode from ParseFixedMode, stored in the request with the same write-back.
    /// </summary>
    internal void SetFixedMode(FixedMode value)
    {
        ColorState state = this.colorState.GetValue();
        if (state.GetValue().GetFixedMode() == value)
        {
            return;
        }
        ColorRequest request = state.GetValue();
        request.SetFixedMode(value);
        state.SetValue(request);
        this.colorState = InstanceProvider.GetInstance().Get(state);
    }

    internal Orientation GetPrimaryOrientation()
    {
        return this.colorState.GetValue().GetValue().GetPrimaryOrientation();
    }

    /// <summary>
    /// Orientation from ParseOrientation, stored in the request with the same write-back.
    /// </summary>
    internal void SetPrimaryOrientation(Orientation value)
    {
        ColorState state = this.colorState.GetValue();
        if (state.GetValue().GetPrimaryOrientation() == value)
        {
            return;
        }
        ColorRequest request = state.GetValue();
        request.SetPrimaryOrientation(value);
        state.SetValue(request);
        this.colorState = InstanceProvider.GetInstance().Get(state);
    }

    internal Orientation GetSecondaryOrientation()
    {
        return this.colorState.GetValue().GetValue().GetSecondaryOrientation();
    }

    /// <summary>
    /// Secondary orientation, stored in the request with the same write-back.
    /// </summary>
    internal void SetSecondaryOrientation(Orientation value)
    {
        ColorState state = this.colorState.GetValue();
        if (state.GetValue().GetSecondaryOrientation() == value)
        {
            return;
        }
        ColorRequest request = state.GetValue();
        request.SetSecondaryOrientation(value);
        state.SetValue(request);
        this.colorState = InstanceProvider.GetInstance().Get(state);
    }

    internal ReadOnlyCollection<CssValue> GetLengths()
    {
        return this.colorState.GetValue().GetValue().GetLengths();
    }

    /// <summary>
    /// Compared with ReferenceEquals, so a new collection with the same items still triggers the
    /// update.
    /// </summary>
    internal void SetLengths(ReadOnlyCollection<CssValue> value)
    {
        ColorState state = this.colorState.GetValue();
        if (ReferenceEquals(state.GetValue().GetLengths(), value))
        {
            return;
        }
        ColorRequest request = state.GetValue();
        request.SetLengths(value);
        state.SetValue(request);
        this.colorState = InstanceProvider.GetInstance().Get(state);
    }

    internal ReadOnlyCollection<ContentReference> GetReferences()
    {
        return this.colorState.GetValue().GetValue().GetReferences();
    }

    /// <summary>
    /// Compared item by item with SequenceEqual, so a new collection with equal items returns
    /// early; neither collection may be null, since SequenceEqual throws on a null argument.
    /// </summary>
    internal void SetReferences(ReadOnlyCollection<ContentReference> value)
    {
        ColorState state = this.colorState.GetValue();
        if (Enumerable.SequenceEqual<ContentReference>(state.GetValue().GetReferences(), value))
        {
            return;
        }
        ColorRequest request = state.GetValue();
        request.SetReferences(value);
        state.SetValue(request);
        this.colorState = InstanceProvider.GetInstance().Get(state);
    }

    internal Color GetStateColor()
    {
        return this.colorState.GetValue().GetColor();
    }

    /// <summary>
    /// This color sits directly on the ColorState, so only the state goes to InstanceProvider.
    /// </summary>
    internal void SetStateColor(Color value)
    {
        ColorState state = this.colorState.GetValue();
        if (state.GetColor() == value)
        {
            return;
        }
        state.SetColor(value);
        this.colorState = InstanceProvider.GetInstance().Get(state);
    }

    internal TextStyleKey2 GetTextStyleKey()
    {
        return this.colorState.GetValue().GetValue().GetTextStyleKey();
    }

    /// <summary>
    /// Text style key inside the color request, written back through the request and state.
    /// </summary>
    internal void SetTextStyleKey(TextStyleKey2 value)
    {
        ColorState state = this.colorState.GetValue();
        if (state.GetValue().GetTextStyleKey() == value)
        {
            return;
        }
        ColorRequest request = state.GetValue();
        request.SetTextStyleKey(value);
        state.SetValue(request);
        this.colorState = InstanceProvider.GetInstance().Get(state);
    }

    internal CssValue GetTextSize()
    {
        return this.snapshotState.GetValue().GetOptions().GetSize();
    }

    /// <summary>
    /// Text size in the snapshot options, separate from the font size stored under GetColor;
    /// written back through options then snapshot.
    /// </summary>
    internal void SetTextSize(CssValue value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        if (snapshot.GetOptions().GetSize() == value)
        {
            return;
        }
        TextStyle options = snapshot.GetOptions();
        options.SetSize(value);
        snapshot.SetOptions(options);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    internal CssValue GetLineWidth()
    {
        return this.snapshotState.GetValue().GetOptions().GetLineWidth();
    }

    /// <summary>
    /// Line width in the snapshot options, same write-back order.
    /// </summary>
    internal void SetLineWidth(CssValue value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        if (snapshot.GetOptions().GetLineWidth() == value)
        {
            return;
        }
        TextStyle options = snapshot.GetOptions();
        options.SetLineWidth(value);
        snapshot.SetOptions(options);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    internal ReadOnlyCollection<string> GetFontNames()
    {
        return this.snapshotState.GetValue().GetOptions().GetNames();
    }

    /// <summary>
    /// Compared with SequenceEqual, so equal name lists in a new collection return early; both
    /// lists must be non-null or SequenceEqual throws.
    /// </summary>
    internal void SetFontNames(ReadOnlyCollection<string> value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        if (Enumerable.SequenceEqual<string>(snapshot.GetOptions().GetNames(), value))
        {
            return;
        }
        TextStyle options = snapshot.GetOptions();
        options.SetNames(value);
        snapshot.SetOptions(options);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    internal string GetText()
    {
        return this.snapshotState.GetValue().GetOptions().GetText();
    }

    /// <summary>
    /// String == compares contents, so only a different text reaches DefaultInstanceProvider.
    /// </summary>
    internal void SetText(string value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        if (snapshot.GetOptions().GetText() == value)
        {
            return;
        }
        TextStyle options = snapshot.GetOptions();
        options.SetText(value);
        snapshot.SetOptions(options);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    internal ScriptCode GetScriptAlignment()
    {
        return this.snapshotState.GetValue().GetOptions().GetAlignment();
    }

    /// <summary>
    /// ScriptCode from ParseScriptCode, written back through options then snapshot.
    /// </summary>
    internal void SetScriptAlignment(ScriptCode value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        if (snapshot.GetOptions().GetAlignment() == value)
        {
            return;
        }
        TextStyle options = snapshot.GetOptions();
        options.SetAlignment(value);
        snapshot.SetOptions(options);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    internal OverflowMode2 GetClip()
    {
        return this.renderState.GetValue().GetClip();
    }

    /// <summary>
    /// OverflowMode2 from ParseClipMode; CloneForElement copies this clip into each child's render
    /// group.
    /// </summary>
    internal void SetClip(OverflowMode2 value)
    {
        RenderKey2 render = this.renderState.GetValue();
        if (render.GetClip() == value)
        {
            return;
        }
        render.SetClip(value);
        this.renderState = IsoSingleton.GetShared().Get(render);
    }

    internal CssValue GetTextOffset()
    {
        return this.snapshotState.GetValue().GetOptions().GetOffset();
    }

    /// <summary>
    /// Text offset in the snapshot options, same write-back order.
    /// </summary>
    internal void SetTextOffset(CssValue value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        if (snapshot.GetOptions().GetOffset() == value)
        {
            return;
        }
        TextStyle options = snapshot.GetOptions();
        options.SetOffset(value);
        snapshot.SetOptions(options);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    internal Binding GetTextMode()
    {
        return this.snapshotState.GetValue().GetOptions().GetMode();
    }

    /// <summary>
    /// Binding from ParsePointerEvents, written back through options then snapshot.
    /// </summary>
    internal void SetTextMode(Binding value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        if (snapshot.GetOptions().GetMode() == value)
        {
            return;
        }
        TextStyle options = snapshot.GetOptions();
        options.SetMode(value);
        snapshot.SetOptions(options);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    internal StyleOption GetTextOption()
    {
        return this.snapshotState.GetValue().GetOptions().GetOption();
    }

    /// <summary>
    /// StyleOption from ParseSizingOption, written back through options then snapshot.
    /// </summary>
    internal void SetTextOption(StyleOption value)
    {
        StyleSnapshot2 snapshot = this.snapshotState.GetValue();
        if (snapshot.GetOptions().GetOption() == value)
        {
            return;
        }
        TextStyle options = snapshot.GetOptions();
        options.SetOption(value);
        snapshot.SetOptions(options);
        this.snapshotState = DefaultInstanceProvider.GetInstance().Get(snapshot);
    }

    internal PaintValue GetPrimaryPaint()
    {
        return this.textSetState.GetValue().GetPrimaryPaint();
    }

    /// <summary>
    /// Compared with ReferenceEquals. ResolvePaintValue builds a new PaintValue on each call, so
    /// passing its result always replaces the text set.
    /// </summary>
    internal void SetPrimaryPaint(PaintValue value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (ReferenceEquals(set.GetPrimaryPaint(), value))
        {
            return;
        }
        set.SetPrimaryPaint(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal PaintValue GetSecondaryPaint()
    {
        return this.textSetState.GetValue().GetSecondaryPaint();
    }

    /// <summary>
    /// Secondary paint, with the same reference comparison.
    /// </summary>
    internal void SetSecondaryPaint(PaintValue value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (ReferenceEquals(set.GetSecondaryPaint(), value))
        {
            return;
        }
        set.SetSecondaryPaint(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal string[] GetTags()
    {
        return this.textSetState.GetValue().GetTags();
    }

    /// <summary>
    /// Arrays compare by reference under ==, so a new array with the same strings still updates;
    /// GetStringArrayValues returns a new array on each call.
    /// </summary>
    internal void SetTags(string[] value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (set.GetTags() == value)
        {
            return;
        }
        set.SetTags(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal ConstraintSet[] GetPrimaryStops()
    {
        return this.textSetState.GetValue().GetPrimaryStops();
    }

    /// <summary>
    /// Array reference comparison as for the tags; ParseConstraints builds a new array on each
    /// call.
    /// </summary>
    internal void SetPrimaryStops(ConstraintSet[] value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (set.GetPrimaryStops() == value)
        {
            return;
        }
        set.SetPrimaryStops(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal ConstraintSet[] GetSecondaryStops()
    {
        return this.textSetState.GetValue().GetSecondaryStops();
    }

    /// <summary>
    /// Secondary stops, compared by array reference.
    /// </summary>
    internal void SetSecondaryStops(ConstraintSet[] value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (set.GetSecondaryStops() == value)
        {
            return;
        }
        set.SetSecondaryStops(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal StrokeStyle GetStrokeStyle()
    {
        return this.textSetState.GetValue().GetStrokeStyle();
    }

    /// <summary>
    /// StrokeStyle from GetOverflowMode, stored in the text set.
    /// </summary>
    internal void SetStrokeStyle(StrokeStyle value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (set.GetStrokeStyle() == value)
        {
            return;
        }
        set.SetStrokeStyle(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal StyleSet GetTextBorderTop()
    {
        return this.textSetState.GetValue().GetBorderTop();
    }

    /// <summary>
    /// Reference comparison; ParseStyleSet returns a new StyleSet on each call, so its results
    /// always update.
    /// </summary>
    internal void SetTextBorderTop(StyleSet value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (ReferenceEquals(set.GetBorderTop(), value))
        {
            return;
        }
        set.SetBorderTop(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal StyleSet GetTextBorderRight()
    {
        return this.textSetState.GetValue().GetBorderRight();
    }

    /// <summary>
    /// Right border style set, with the same reference comparison.
    /// </summary>
    internal void SetTextBorderRight(StyleSet value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (ReferenceEquals(set.GetBorderRight(), value))
        {
            return;
        }
        set.SetBorderRight(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal StyleSet GetTextBorderBottom()
    {
        return this.textSetState.GetValue().GetBorderBottom();
    }

    /// <summary>
    /// Bottom border style set, with the same reference comparison.
    /// </summary>
    internal void SetTextBorderBottom(StyleSet value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (ReferenceEquals(set.GetBorderBottom(), value))
        {
            return;
        }
        set.SetBorderBottom(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal StyleSet GetTextBorderLeft()
    {
        return this.textSetState.GetValue().GetBorderLeft();
    }

    /// <summary>
    /// Left border style set, with the same reference comparison.
    /// </summary>
    internal void SetTextBorderLeft(StyleSet value)
    {
        TextStyleSet set = this.textSetState.GetValue();
        if (ReferenceEquals(set.GetBorderLeft(), value))
        {
            return;
        }
        set.SetBorderLeft(value);
        this.textSetState = KeyedSingleton.GetInstance().Get(set);
    }

    internal short GetColumnIndex()
    {
        return this.cellState.GetValue().GetColumnIndex();
    }

    /// <summary>
    /// Every CellKey setter compares, returns on equality, otherwise changes the field and passes
    /// the cell group to JsxSingleton. CloneForElement shares the cell group between parent and
    /// child.
    /// </summary>
    internal void SetColumnIndex(short value)
    {
        CellKey cell = this.cellState.GetValue();
        if (cell.GetColumnIndex() == value)
        {
            return;
        }
        cell.SetColumnIndex(value);
        this.cellState = JsxSingleton.GetInstance().Get(cell);
    }

    internal short GetRowIndex()
    {
        return this.cellState.GetValue().GetRowIndex();
    }

    /// <summary>
    /// Row index, same cell-group update.
    /// </summary>
    internal void SetRowIndex(short value)
    {
        CellKey cell = this.cellState.GetValue();
        if (cell.GetRowIndex() == value)
        {
            return;
        }
        cell.SetRowIndex(value);
        this.cellState = JsxSingleton.GetInstance().Get(cell);
    }

    internal CssValue GetCellBrush()
    {
        return this.cellState.GetValue().GetBrush();
    }

    /// <summary>
    /// Cell brush, same cell-group update.
    /// </summary>
    internal void SetCellBrush(CssValue value)
    {
        CellKey cell = this.cellState.GetValue();
        if (cell.GetBrush() == value)
        {
            return;
        }
        cell.SetBrush(value);
        this.cellState = JsxSingleton.GetInstance().Get(cell);
    }

    internal JustifyMode GetBorderLeftMode()
    {
        return this.textStyleState.GetValue().GetBorderLeft();
    }

    /// <summary>
    /// Direct JustifyMode field on the text style; ParseJustifyMode and AdjustJustifyMode produce
    /// this type.
    /// </summary>
    internal void SetBorderLeftMode(JustifyMode value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (style.GetBorderLeft() == value)
        {
            return;
        }
        style.SetBorderLeft(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal JustifyMode GetBorderRightMode()
    {
        return this.textStyleState.GetValue().GetBorderRight();
    }

    /// <summary>
    /// Right border mode, direct text-style update.
    /// </summary>
    internal void SetBorderRightMode(JustifyMode value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (style.GetBorderRight() == value)
        {
            return;
        }
        style.SetBorderRight(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal JustifyMode GetBorderTopMode()
    {
        return this.textStyleState.GetValue().GetBorderTop();
    }

    /// <summary>
    /// Top border mode, direct text-style update.
    /// </summary>
    internal void SetBorderTopMode(JustifyMode value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (style.GetBorderTop() == value)
        {
            return;
        }
        style.SetBorderTop(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal JustifyMode GetBorderBottomMode()
    {
        return this.textStyleState.GetValue().GetBorderBottom();
    }

    /// <summary>
    /// Bottom border mode, direct text-style update.
    /// </summary>
    internal void SetBorderBottomMode(JustifyMode value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (style.GetBorderBottom() == value)
        {
            return;
        }
        style.SetBorderBottom(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal JustifyMode GetIndentMode()
    {
        return this.textStyleState.GetValue().GetIndent();
    }

    /// <summary>
    /// Indent mode, direct text-style update.
    /// </summary>
    internal void SetIndentMode(JustifyMode value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (style.GetIndent() == value)
        {
            return;
        }
        style.SetIndent(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal JustifyMode GetPaddingMode()
    {
        return this.textStyleState.GetValue().GetPadding();
    }

    /// <summary>
    /// Padding mode, direct text-style update.
    /// </summary>
    internal void SetPaddingMode(JustifyMode value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (style.GetPadding() == value)
        {
            return;
        }
        style.SetPadding(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal float GetTextFontSize()
    {
        return this.textStyleState.GetValue().GetFontSize();
    }

    /// <summary>
    /// Float ==, so NaN never equals itself and setting NaN always goes to SingletonHolder2.
    /// </summary>
    internal void SetTextFontSize(float value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (style.GetFontSize() == value)
        {
            return;
        }
        style.SetFontSize(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal int GetLineSpacing()
    {
        return this.textStyleState.GetValue().GetLineSpacing();
    }

    /// <summary>
    /// Integer line spacing on the text style, direct update.
    /// </summary>
    internal void SetLineSpacing(int value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (style.GetLineSpacing() == value)
        {
            return;
        }
        style.SetLineSpacing(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    /// <summary>
    /// CloneForElement copies this highlight into each child's new text style.
    /// </summary>
    internal Color GetHighlight()
    {
        return this.textStyleState.GetValue().GetHighlight();
    }

    /// <summary>
    /// Color == compares value and name; a difference re-registers the text style.
    /// </summary>
    internal void SetHighlight(Color value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (style.GetHighlight() == value)
        {
            return;
        }
        style.SetHighlight(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal ShadingKind GetShadingKind()
    {
        return this.textStyleState.GetValue().GetShading();
    }

    /// <summary>
    /// ShadingKind from ParseShadingKind, direct text-style update.
    /// </summary>
    internal void SetShadingKind(ShadingKind value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (style.GetShading() == value)
        {
            return;
        }
        style.SetShading(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal WrapBalance GetCellLayout()
    {
        return this.cellState.GetValue().GetLayout();
    }

    /// <summary>
    /// WrapBalance from ParseWrapBalance, stored in the cell group.
    /// </summary>
    internal void SetCellLayout(WrapBalance value)
    {
        CellKey cell = this.cellState.GetValue();
        if (cell.GetLayout() == value)
        {
            return;
        }
        cell.SetLayout(value);
        this.cellState = JsxSingleton.GetInstance().Get(cell);
    }

    internal CssValue GetCellPen()
    {
        return this.cellState.GetValue().GetPen();
    }

    /// <summary>
    /// Cell pen, same cell-group update.
    /// </summary>
    internal void SetCellPen(CssValue value)
    {
        CellKey cell = this.cellState.GetValue();
        if (cell.GetPen() == value)
        {
            return;
        }
        cell.SetPen(value);
        this.cellState = JsxSingleton.GetInstance().Get(cell);
    }

    internal ContentVisibility GetCellStyle()
    {
        return this.cellState.GetValue().GetStyle();
    }

    /// <summary>
    /// ContentVisibility from ParseContentVisibility, stored in the cell group.
    /// </summary>
    internal void SetCellStyle(ContentVisibility value)
    {
        CellKey cell = this.cellState.GetValue();
        if (cell.GetStyle() == value)
        {
            return;
        }
        cell.SetStyle(value);
        this.cellState = JsxSingleton.GetInstance().Get(cell);
    }

    internal PaddingInfo GetPadding()
    {
        return this.layoutState.GetValue().GetPadding();
    }

    /// <summary>
    /// PaddingInfo flags from ParseFlagSet, stored in the layout group.
    /// </summary>
    internal void SetPadding(PaddingInfo value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (layout.GetPadding() == value)
        {
            return;
        }
        layout.SetPadding(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    internal MarginInfo2 GetMargin()
    {
        return this.layoutState.GetValue().GetMargin();
    }

    /// <summary>
    /// MarginInfo2 flags from ParseFontFlags, stored in the layout group.
    /// </summary>
    internal void SetMargin(MarginInfo2 value)
    {
        StyleKey5 layout = this.layoutState.GetValue();
        if (layout.GetMargin() == value)
        {
            return;
        }
        layout.SetMargin(value);
        this.layoutState = YflProvider.GetInstance().Get(layout);
    }

    internal string GetAlternateText()
    {
        return null;
    }

    /// <summary>
    /// Reads the ShapeDescriptor kept as the text style's theme store.
    /// </summary>
    internal CssValue GetFirstTransform()
    {
        return this.textStyleState.GetValue().GetThemeStore().GetFirstTransform();
    }

    /// <summary>
    /// Changes the descriptor, sets it back as the theme store, then passes the style to
    /// SingletonHolder2.
    /// </summary>
    internal void SetFirstTransform(CssValue value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        ShapeDescriptor shape = style.GetThemeStore();
        if (shape.GetFirstTransform() == value)
        {
            return;
        }
        shape.SetFirstTransform(value);
        style.SetThemeStore(shape);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal CssValue GetSecondTransform()
    {
        return this.textStyleState.GetValue().GetThemeStore().GetSecondTransform();
    }

    /// <summary>
    /// Second transform, with the same descriptor write-back.
    /// </summary>
    internal void SetSecondTransform(CssValue value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        ShapeDescriptor shape = style.GetThemeStore();
        if (shape.GetSecondTransform() == value)
        {
            return;
        }
        shape.SetSecondTransform(value);
        style.SetThemeStore(shape);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    /// <summary>
    /// Asks the element list itself whether it has items, without reading them.
    /// </summary>
    internal bool HasTransformElements()
    {
        return this.textStyleState.GetValue().GetThemeStore().GetElements().HasItems();
    }

    internal TokenList2 GetTransformElements()
    {
        return this.textStyleState.GetValue().GetThemeStore().GetElements();
    }

    /// <summary>
    /// Compared item by item as CompositeKey6 values; both sequences must be non-null for
    /// SequenceEqual.
    /// </summary>
    internal void SetTransformElements(TokenList2 value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        ShapeDescriptor shape = style.GetThemeStore();
        if (Enumerable.SequenceEqual<CompositeKey6>(shape.GetElements(), value))
        {
            return;
        }
        shape.SetElements(value);
        style.SetThemeStore(shape);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    /// <summary>
    /// The cell field named Margin holds a RenderOptions9, the type ParseWhiteSpace returns.
    /// </summary>
    internal RenderOptions9 GetRenderOptions()
    {
        return this.cellState.GetValue().GetMargin();
    }

    /// <summary>
    /// Cell-group update for that RenderOptions9 value.
    /// </summary>
    internal void SetRenderOptions(RenderOptions9 value)
    {
        CellKey cell = this.cellState.GetValue();
        if (cell.GetMargin() == value)
        {
            return;
        }
        cell.SetMargin(value);
        this.cellState = JsxSingleton.GetInstance().Get(cell);
    }

    internal string GetLabel()
    {
        return this.cellState.GetValue().GetLabel();
    }

    /// <summary>
    /// String == compares contents; a different label re-registers the cell group.
    /// </summary>
    internal void SetLabel(string value)
    {
        CellKey cell = this.cellState.GetValue();
        if (cell.GetLabel() == value)
        {
            return;
        }
        cell.SetLabel(value);
        this.cellState = JsxSingleton.GetInstance().Get(cell);
    }

    internal ReadOnlyCollection<DimensionBase> GetListLevels()
    {
        return this.textStyleState.GetValue().GetListLevels();
    }

    /// <summary>
    /// SequenceEqual comparison, so equal levels in a new collection return early; null on either
    /// side throws.
    /// </summary>
    internal void SetListLevels(ReadOnlyCollection<DimensionBase> value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (Enumerable.SequenceEqual<DimensionBase>(style.GetListLevels(), value))
        {
            return;
        }
        style.SetListLevels(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal ReadOnlyCollection<ResourceKey4> GetHeaderItems()
    {
        return this.textStyleState.GetValue().GetHeaderItems();
    }

    /// <summary>
    /// Header items, compared with SequenceEqual under the same non-null precondition.
    /// </summary>
    internal void SetHeaderItems(ReadOnlyCollection<ResourceKey4> value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (Enumerable.SequenceEqual<ResourceKey4>(style.GetHeaderItems(), value))
        {
            return;
        }
        style.SetHeaderItems(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal ReadOnlyCollection<ResourceKey4> GetFooterItems()
    {
        return this.textStyleState.GetValue().GetFooterItems();
    }

    /// <summary>
    /// Footer items, compared with SequenceEqual under the same non-null precondition.
    /// </summary>
    internal void SetFooterItems(ReadOnlyCollection<ResourceKey4> value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (Enumerable.SequenceEqual<ResourceKey4>(style.GetFooterItems(), value))
        {
            return;
        }
        style.SetFooterItems(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    internal ReadOnlyCollection<ResourceKey4> GetNoteItems()
    {
        return this.textStyleState.GetValue().GetNoteItems();
    }

    /// <summary>
    /// Note items, compared with SequenceEqual under the same non-null precondition.
    /// </summary>
    internal void SetNoteItems(ReadOnlyCollection<ResourceKey4> value)
    {
        CachedTextStyle style = this.textStyleState.GetValue();
        if (Enumerable.SequenceEqual<ResourceKey4>(style.GetNoteItems(), value))
        {
            return;
        }
        style.SetNoteItems(value);
        this.textStyleState = SingletonHolder2.GetInstance().Get(style);
    }

    /// <summary>
    /// A null font name on the text style is returned as an empty string, so callers never see null
    /// here.
    /// </summary>
    internal string GetFontName()
    {
        return this.textStyleState.GetValue().GetFontName() ?? string.Empty;
    }

    internal ReadOnlyCollection<NameValueItem> GetCellItems()
    {
        return this.cellState.GetValue().GetValue().GetItems();
    }

    /// <summary>
    /// Items live in a NameValueList inside the cell group: the list is changed, set back on the
    /// cell, then the cell goes to JsxSingleton. SequenceEqual requires both sides non-null.
    /// </summary>
    internal void SetCellItems(ReadOnlyCollection<NameValueItem> value)
    {
        CellKey cell = this.cellState.GetValue();
        NameValueList list = cell.GetValue();
        if (Enumerable.SequenceEqual<NameValueItem>(list.GetItems(), value))
        {
            return;
        }
        list.SetItems(value);
        cell.SetValue(list);
        this.cellState = JsxSingleton.GetInstance().Get(cell);
    }

    /// <summary>
    /// Returns a new pair with the fixed values 700 and 800 on each call, independent of any style
    /// group.
    /// </summary>
    internal FloatPair4 DefaultViewport()
    {
        return new FloatPair4(700f, 800f);
    }

    /// <summary>
    /// A root style returns the fixed default from FromRoundedPercent(16f) rather than its own font
    /// size; any other style walks parent links to the top and returns that root's font size.
    /// </summary>
    internal CssValue ResolveRootFontSize()
    {
        if (this.parentStyle == null)
        {
            return CssValue.FromRoundedPercent(16f);
        }
        NodeOptions root = this;
        // Stops at the first style with no parent, so a three-level chain returns the
        // grandparent's size.
        while (root.parentStyle != null)
        {
            root = root.parentStyle;
        }
        return root.GetFontSize();
    }

    /// <summary>
    /// Uses the border group's outline when it is non-zero. At zero, horizontal writing modes
    /// (HorizontalTb or HorizontalBt) take GetFontStyle and every other mode takes GetFillStyle;
    /// for example a zero outline with VerticalRl returns the fill style.
    /// </summary>
    internal CssValue ResolveFontSize()
    {
        BorderSet border = this.borderState.GetValue();
        CssValue result = border.GetOutline();
        if (result.IsZero())
        {
            if (this.GetDirection() == DirectionKind.HorizontalTb || this.GetDirection() == DirectionKind.HorizontalBt)
            {
                result = this.GetFontStyle();
            }
            else
            {
                result = this.GetFillStyle();
            }
        }
        return result;
    }

    /// <summary>
    /// Storing a value for which IsZero holds makes ResolveFontSize fall back to the StyleKey3
    /// values again.
    /// </summary>
    internal void SetBorderOutline(CssValue value)
    {
        BorderSet border = this.borderState.GetValue();
        if (border.GetOutline() == value)
        {
            return;
        }
        border.SetOutline(value);
        this.borderState = VecSingletonProvider.GetInstance().Get(border);
    }

    /// <summary>
    /// Mirror of ResolveFontSize: a zero border fill takes GetFillStyle in horizontal modes and
    /// GetFontStyle otherwise, so with HorizontalTb and a zero fill the fill style comes back.
    /// </summary>
    internal CssValue ResolveBorderFill()
    {
        BorderSet border = this.borderState.GetValue();
        CssValue result = border.GetFill();
        if (result.IsZero())
        {
            if (this.GetDirection() == DirectionKind.HorizontalTb || this.GetDirection() == DirectionKind.HorizontalBt)
            {
                result = this.GetFillStyle();
            }
            else
            {
                result = this.GetFontStyle();
            }
        }
        return result;
    }

    /// <summary>
    /// Border-fill update through VecSingletonProvider; a zero value re-enables the fallback in
    /// ResolveBorderFill.
    /// </summary>
    internal void SetBorderFill(CssValue value)
    {
        BorderSet border = this.borderState.GetValue();
        if (border.GetFill() == value)
        {
            return;
        }
        border.SetFill(value);
        this.borderState = VecSingletonProvider.GetInstance().Get(border);
    }

    internal CssValue GetBorderHover()
    {
        return this.borderState.GetValue().GetHover();
    }

    /// <summary>
    /// Every BorderSet setter compares, returns on equality, otherwise changes the field and passes
    /// the set to VecSingletonProvider.
    /// </summary>
    internal void SetBorderHover(CssValue value)
    {
        BorderSet border = this.borderState.GetValue();
        if (border.GetHover() == value)
        {
            return;
        }
        border.SetHover(value);
        this.borderState = VecSingletonProvider.GetInstance().Get(border);
    }

    internal CssValue GetBorderShadow()
    {
        return this.borderState.GetValue().GetShadow();
    }

    /// <summary>
    /// Border shadow, same BorderSet update.
    /// </summary>
    internal void SetBorderShadow(CssValue value)
    {
        BorderSet border = this.borderState.GetValue();
        if (border.GetShadow() == value)
        {
            return;
        }
        border.SetShadow(value);
        this.borderState = VecSingletonProvider.GetInstance().Get(border);
    }

    internal CssValue GetBorderGlow()
    {
        return this.borderState.GetValue().GetGlow();
    }

    /// <summary>
    /// Border glow, same BorderSet update.
    /// </summary>
    internal void SetBorderGlow(CssValue value)
    {
        BorderSet border = this.borderState.GetValue();
        if (border.GetGlow() == value)
        {
            return;
        }
        border.SetGlow(value);
        this.borderState = VecSingletonProvider.GetInstance().Get(border);
    }

    internal CssValue GetBorderFocus()
    {
        return this.borderState.GetValue().GetFocus();
    }

    /// <summary>
    /// Border focus, same BorderSet update.
    /// </summary>
    internal void SetBorderFocus(CssValue value)
    {
        BorderSet border = this.borderState.GetValue();
        if (border.GetFocus() == value)
        {
            return;
        }
        border.SetFocus(value);
        this.borderState = VecSingletonProvider.GetInstance().Get(border);
    }

    /// <summary>
    /// Divides the font family metrics' Flags by their Left as floats; for 30 and 20 the result is
    /// 1.5. A zero Left gives infinity or NaN rather than an exception, because this is float
    /// division.
    /// </summary>
    public float AspectRatio()
    {
        IFontMetrics metrics = this.GetTextMetrics().GetFontFamily();
        return (float)metrics.GetFlags() / (float)metrics.GetLeft();
    }

    internal OperatorBase2 GetExtraState()
    {
        return this.extraState;
    }

    /// <summary>
    /// Plain assignment with no provider involved; null clears it, as Dispose does.
    /// </summary>
    internal void SetExtraState(OperatorBase2 value)
    {
        this.extraState = value;
    }

    /// <summary>
    /// Shallow copy: the new instance holds the same node, parent, extra state and CachedResult
    /// references as this one, so no provider lookups happen. Later setters on either instance
    /// replace only that instance's fields.
    /// </summary>
    public NodeOptions Clone()
    {
        NodeOptions result = new NodeOptions();
        result.node = this.node;
        result.parentStyle = this.parentStyle;
        result.SetExtraState(this.GetExtraState());
        result.fontStyleState = this.fontStyleState;
        result.edgeState = this.edgeState;
        result.colorState = this.colorState;
        result.cursorState = this.cursorState;
        result.textStyleState = this.textStyleState;
        result.cellState = this.cellState;
        result.snapshotState = this.snapshotState;
        result.strokeState = this.strokeState;
        result.layoutState = this.layoutState;
        result.renderState = this.renderState;
        result.textSetState = this.textSetState;
        result.borderState = this.borderState;
        return result;
    }

    /// <summary>
    /// Builds a child style under this one. The cell, snapshot, layout and text set groups and the
    /// extra state are taken from this instance; the font, edge, color, cursor and border groups
    /// are built fresh from the child's declaration.
    /// </summary>
    public NodeOptions CloneForElement(Element6 element, CssStyleDeclaration declaration)
    {
        NodeOptions result = new NodeOptions();
        result.node = element;
        result.parentStyle = this;
        result.SetExtraState(this.GetExtraState());
        // These three groups come from the parent, so the child starts with the parent's font size
        // and text options even when its declaration differs.
        result.cellState = this.cellState;
        result.snapshotState = this.snapshotState;
        result.layoutState = this.layoutState;
        result.fontStyleState = DefaultRegistry.GetInstance().Get(new StyleKey3(result, declaration));
        result.edgeState = SingletonHost.GetInstance().Get(new EdgeStyle(result, declaration));
        // The color group uses the element's owner document context; element must therefore have
        // an OwnerDocument.
        result.colorState = InstanceProvider.GetInstance().Get(new ColorState(result, element.OwnerDocument.Context, declaration));
        result.cursorState = RasterProvider.Instance().Get(new Cursor3(result, declaration));
        // The text style is built from the child's declaration, then the parent's highlight
        // overwrites the one it produced.
        CachedTextStyle textStyle = new CachedTextStyle(result, declaration);
        textStyle.SetHighlight(this.GetHighlight());
        result.textStyleState = SingletonHolder2.GetInstance().Get(textStyle);
        // The stroke group is built from the declaration, then the parent's weight and dash
        // replace the built values before registration.
        StrokeStyle4 stroke = new StrokeStyle4(result, declaration);
        stroke.SetWeight(this.GetWeight());
        stroke.SetDash(this.GetDash());
        result.strokeState = StrokeStyleProvider.GetInstance().Get(stroke);
        // The render group takes clip, transform, fill and stroke from the parent; only its
        // remaining fields come from the declaration.
        RenderKey2 render = new RenderKey2(result, declaration);
        render.SetClip(this.GetClip());
        render.SetTransform(this.GetTransform());
        render.SetFill(this.GetFill());
        render.SetStroke(this.GetStroke());
        result.renderState = IsoSingleton.GetShared().Get(render);
        result.textSetState = this.textSetState;
        result.borderState = VecSingletonProvider.GetInstance().Get(new BorderSet(result, declaration));
        return result;
    }

    /// <summary>
    /// Drops every reference, including the parent link, without disposing the parent or the
    /// groups. After this, every accessor that reads a group throws NullReferenceException.
    /// </summary>
    public void Dispose()
    {
        this.node = null;
        this.parentStyle = null;
        this.SetExtraState(null);
        this.fontStyleState = null;
        this.edgeState = null;
        this.colorState = null;
        this.cursorState = null;
        this.textStyleState = null;
        this.cellState = null;
        this.snapshotState = null;
        this.strokeState = null;
        this.layoutState = null;
        this.renderState = null;
        this.textSetState = null;
        this.borderState = null;
    }

    /// <summary>
    /// Collects the padding values from the declaration and hands them, with value scaled by 1000
    /// to an int and a fixed BlockStart and InlineStart list, to SignatureCache.GetOrCreate. For
    /// 0.25 the scaled key is 250.
    /// </summary>
    public static OperatorBase2 ResolvePadding(CssValue value, CssStyleDeclaration declaration)
    {
        // The Padding value must be a CssValueList; any other type throws InvalidCastException on
        // this cast.
        CssValueList padding = (CssValueList)declaration.GetValueByKey(ValueKind2.Padding);
        CssValue3 paddingLeft = declaration.GetValueByKey(ValueKind2.PaddingLeft);
        // The argument order matters to the cache: the combined padding list, left, top, right,
        // the scaled value, the fixed list, then bottom.
        CacheEntry4 entry = SignatureCache.GetOrCreate(
            padding,
            paddingLeft,
            declaration.GetValueByKey(ValueKind2.PaddingTop),
            declaration.GetValueByKey(ValueKind2.PaddingRight),
            (int)(value * (CssValue)1000),
            new CssValueList(new CssValue3[] { Palette.BlockStart, Palette.InlineStart }),
            declaration.GetValueByKey(ValueKind2.PaddingBottom));
        return entry;
    }

    /// <summary>
    /// Resolves the named value against store. When it is the Normal keyword it becomes Zero if
    /// either margin resolves to something other than inherit, and Standard2 only when both margins
    /// are inherit.
    /// </summary>
    public static CssValue ResolveLengthValue(ValueKind2 name, CssStyleDeclaration declaration, NodeOptions store)
    {
        CssValue3 cssValue = declaration.GetValueByKey(name);
        // The left margin is normalized first, so thin, medium and thick become 0.5, 1 and 2
        // before resolution; the right margin is resolved as given.
        CssValue marginLeft = CssValue.Resolve(NormalizeDisplayValue(declaration.GetValueByKey(ValueKind2.MarginLeft)), store);
        CssValue marginRight = CssValue.Resolve(declaration.GetValueByKey(ValueKind2.MarginRight), store);
        // Both margins are resolved even when this branch is not taken.
        if (cssValue == Palette.Normal)
        {
            cssValue = !marginLeft.IsInherit() || !marginRight.IsInherit() ? Palette.Zero : Palette.Standard2;
        }
        return CssValue.Resolve(cssValue, store);
    }

    /// <summary>
    /// Reads the aspect ratio list. A single Auto gives a LayoutKey marked auto; otherwise the
    /// non-auto entry supplies either one number or a number, separator and number whose quotient
    /// is the ratio. Every list with two or more entries sets hasAuto.
    /// </summary>
    public static LayoutKey ParseSpacing(CssStyleDeclaration declaration, NodeOptions store)
    {
        CssValueList aspect = (CssValueList)declaration.GetValueByKey(ValueKind2.AspectRatio);
        bool hasAuto = false;
        CssValueList ratio;
        // With one entry that is not Auto, that entry must itself be a CssValueList or the cast
        // throws.
        if (aspect.Length == 1)
        {
            if (aspect[0] == Palette.Auto)
            {
                return new LayoutKey(true);
            }
            ratio = (CssValueList)aspect[0];
        }
        else
        {
            // With two or more entries, the first is used unless it is Auto, in which case the
            // second is; entries past the second are ignored.
            ratio = aspect[0] == Palette.Auto ? (CssValueList)aspect[1] : (CssValueList)aspect[0];
            hasAuto = true;
        }
        CssValue result;
        // A list of one or two items uses its first number, so a ratio of just 2 yields 2.
        if (ratio.Length != 3)
        {
            result = (CssValue)((CssPrimitiveValue)ratio[0]).GetFloatValue(1);
        }
        else
        {
            // A three-item list divides the first by the third and skips the middle item; 4 and 3
            // give about 1.333, and a zero height gives infinity through float division.
            float width = ((CssPrimitiveValue)ratio[0]).GetFloatValue(1);
            float height = ((CssPrimitiveValue)ratio[2]).GetFloatValue(1);
            result = (CssValue)(width / height);
        }
        return new LayoutKey(result, hasAuto);
    }

    /// <summary>
    /// Converts each item into a ContentReference: a function value whose name matches one
    /// StringDecoder2 string becomes a GradientFill2 reference, a primitive of type 22 becomes a
    /// string reference, and anything else is dropped. A single non-list value is handled as a
    /// one-item list.
    /// </summary>
    public static ContentReference[] ResolveFontFamilies(IGraphicsContext context, CssValue3 cssValue)
    {
        Func<CssValue3, ContentReference> convert = (CssValue3 item) =>
        {
            if (item.CSSValueType == 3)
            {
                FunctionValue function = (FunctionValue)item;
                if (function.GetFunctionName() != StringDecoder2.GetString(1580381954))
                {
                    return null;
                }
                return new ContentReference(new GradientFill2(context, function.GetArguments()));
            }
            // Items that are neither type 3 nor a CssPrimitiveValue throw InvalidCastException
            // here rather than being skipped.
            CssPrimitiveValue primitive = (CssPrimitiveValue)item;
            if (primitive.PrimitiveType != 22)
            {
                return null;
            }
            return new ContentReference(primitive.GetStringValue());
        };
        IEnumerable<ContentReference> references;
        // Type 2 is the only case treated as a list; it is cast to CssValueList and each entry
        // converted.
        if (cssValue.CSSValueType != 2)
        {
            references = new ContentReference[] { convert(cssValue) };
        }
        else
        {
            references = ((CssValueList)cssValue).Select(convert);
        }
        // Nulls from rejected items are filtered out, so the array can be empty but has no null
        // entries.
        return references.Where(x => x != null).ToArray();
    }

    /// <summary>
    /// Primitive type 23 with the Larger keyword gives Relative, any other type 23 value gives
    /// Keyword, and every other primitive type gives Length. The Smaller keyword therefore counts
    /// as Keyword. The font size value must be a CssPrimitiveValue.
    /// </summary>
    public static StyleKind2 ParseSizeKind(CssStyleDeclaration declaration)
    {
        CssPrimitiveValue size = (CssPrimitiveValue)declaration.GetValueByKey(ValueKind2.FontSize);
        if (size.PrimitiveType != 23)
        {
            return StyleKind2.Length;
        }
        if (!((CssValue3)size == Palette.Larger))
        {
            return StyleKind2.Keyword;
        }
        return StyleKind2.Relative;
    }

    /// <summary>
    /// Turns the FontSize value into a size. Primitive types 21 and 23 go through a keyword table
    /// and the relative Larger and Smaller cases; all other values are resolved against the parent
    /// size, with 16 at the root.
    /// </summary>
    public static CssValue ResolveSizeValue(NodeOptions store, CssStyleDeclaration declaration)
    {
        // The scope carries the declaration so the ResolveMetrics callback passed to
        // CssValue.Resolve can reach it.
        SizeScope scope = new SizeScope();
        scope.style = declaration;
        CssPrimitiveValue size = (CssPrimitiveValue)scope.style.GetValueByKey(ValueKind2.FontSize);
        if (size.PrimitiveType == 21 || size.PrimitiveType == 23)
        {
            CssValue3 keyword = size;
            // Absolute keywords map to fixed sizes via FromRoundedPercent: 9, 10, 13, 16, 18, 24,
            // 32 and 48 from XxSmall up to XxxLarge; Large, for example, gives 18.
            if (keyword == Palette.XxSmall)
            {
                return CssValue.FromRoundedPercent(9f);
            }
            if (keyword == Palette.XSmall)
            {
                return CssValue.FromRoundedPercent(10f);
            }
            if (keyword == Palette.Small)
            {
                return CssValue.FromRoundedPercent(13f);
            }
            if (keyword == Palette.Medium)
            {
                return CssValue.FromRoundedPercent(16f);
            }
            if (keyword == Palette.Large)
            {
                return CssValue.FromRoundedPercent(18f);
            }
            if (keyword == Palette.XLarge)
            {
                return CssValue.FromRoundedPercent(24f);
            }
            if (keyword == Palette.XxLarge)
            {
                return CssValue.FromRoundedPercent(32f);
            }
            if (keyword == Palette.XxxLarge)
            {
                return CssValue.FromRoundedPercent(48f);
            }
            // Larger scales the parent's size by 1.2, so a parent of 20 gives 24, unless the
            // parent's IsKindTwo holds, in which case the parent's size is kept. store.parentStyle
            // must be non-null or this throws NullReferenceException.
            if (keyword == Palette.Larger)
            {
                if (!store.parentStyle.IsKindTwo())
                {
                    return store.parentStyle.GetFontSize() * (CssValue)1.2f;
                }
                return store.parentStyle.GetFontSize();
            }
            // Smaller divides the parent's size by 1.2, so 24 gives 20, unless the parent's
            // IsKindOne holds. It also needs a non-null parent.
            if (keyword == Palette.Smaller)
            {
                if (!store.parentStyle.IsKindOne())
                {
                    return store.parentStyle.GetFontSize() / (CssValue)1.2f;
                }
                return store.parentStyle.GetFontSize();
            }
            // Any other keyword of these two primitive types falls back to the value for 10.
            return CssValue.FromRoundedPercent(10f);
        }
        // The base is the parent's font size, or FromRoundedPercent(16f) at the root; no integer
        // callback is given, and the metrics callback comes from the scope.
        CssValue result = CssValue.Resolve(
            size,
            store,
            store.parentStyle == null ? CssValue.FromRoundedPercent(16f) : store.parentStyle.GetFontSize(),
            (Func<CssValue3, int>)null,
            false,
            new Func<NodeOptions, ITextMetrics>(scope.ResolveMetrics));
        // A length result is treated as a factor of the parent size, so 1.5 with a parent of 16
        // gives 24. A reference result is resolved against the parent size, and if it is still a
        // reference the parent size itself is returned.
        if (result.IsLength() || result.IsReference())
        {
            CssValue parentSize = store.parentStyle == null ? CssValue.FromRoundedPercent(16f) : store.parentStyle.GetFontSize();
            if (result.IsLength())
            {
                return result * parentSize;
            }
            result = FilterLengthExtensions.ResolveLength(result, parentSize);
            if (result.IsReference())
            {
                return parentSize;
            }
        }
        return result;
    }

    /// <summary>
    /// Reads one property named by a StringDecoder2 string; OverflowVisible and OverflowHidden map
    /// to Visible and Hidden, and any other value, including an unrecognized one, gives Visible.
    /// </summary>
    private static VisibilityMode ParseVisibilityMode(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580377831));
        if (value == Palette.OverflowVisible)
        {
            return VisibilityMode.Visible;
        }
        if (value == Palette.OverflowHidden)
        {
            return VisibilityMode.Hidden;
        }
        return VisibilityMode.Visible;
    }

    /// <summary>
    /// Reads one property; BlockAxis gives Block, and InlineAxis or anything else gives Inline.
    /// </summary>
    public static ColorInfo ParseBorderStyle(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580725400));
        if (value == Palette.InlineAxis)
        {
            return ColorInfo.Inline;
        }
        if (value == Palette.BlockAxis)
        {
            return ColorInfo.Block;
        }
        return ColorInfo.Inline;
    }

    /// <summary>
    /// Maps a line style keyword to Border2. OverflowHidden is the keyword that yields Hidden, and
    /// any value not in the list, such as a length, gives None.
    /// </summary>
    public static Border2 ParseBorderLineStyle(CssValue3 value)
    {
        if (value == Palette.None)
        {
            return Border2.None;
        }
        if (value == Palette.OverflowHidden)
        {
            return Border2.Hidden;
        }
        if (value == Palette.Dotted)
        {
            return Border2.Dotted;
        }
        if (value == Palette.Dashed)
        {
            return Border2.Dashed;
        }
        if (value == Palette.Solid)
        {
            return Border2.Solid;
        }
        if (value == Palette.Double)
        {
            return Border2.Double;
        }
        if (value == Palette.Groove)
        {
            return Border2.Groove;
        }
        if (value == Palette.Ridge)
        {
            return Border2.Ridge;
        }
        if (value == Palette.Inset)
        {
            return Border2.Inset;
        }
        if (value == Palette.Outset)
        {
            return Border2.Outset;
        }
        return Border2.None;
    }

    /// <summary>
    /// Reads one property; Vertical gives Vertical, and Horizontal or any other value gives
    /// Horizontal.
    /// </summary>
    public static PositionKind ParseOverflowX(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580376278));
        if (value == Palette.Horizontal)
        {
            return PositionKind.Horizontal;
        }
        if (value == Palette.Vertical)
        {
            return PositionKind.Vertical;
        }
        return PositionKind.Horizontal;
    }

    /// <summary>
    /// Maps break keywords to BreakType. Both Column and Always give Column; unrecognized values
    /// give Auto.
    /// </summary>
    public static BreakType ParseListStyle(CssValue3 value)
    {
        if (value == Palette.Auto)
        {
            return BreakType.Auto;
        }
        if (value == Palette.Avoid)
        {
            return BreakType.Avoid;
        }
        if (value == Palette.Column)
        {
            return BreakType.Column;
        }
        if (value == Palette.Always)
        {
            return BreakType.Column;
        }
        if (value == Palette.Left)
        {
            return BreakType.Left;
        }
        if (value == Palette.Right)
        {
            return BreakType.Right;
        }
        if (value == Palette.Recto)
        {
            return BreakType.Recto;
        }
        if (value == Palette.Verso)
        {
            return BreakType.Verso;
        }
        if (value == Palette.Page)
        {
            return BreakType.Page;
        }
        if (value == Palette.AvoidColumn)
        {
            return BreakType.AvoidColumn;
        }
        if (value == Palette.AvoidPage)
        {
            return BreakType.AvoidPage;
        }
        return BreakType.Auto;
    }

    /// <summary>
    /// Only the four avoid-related keywords and Auto are recognized; everything else gives Auto.
    /// </summary>
    public static FloatMode ParseClearValue(CssValue3 value)
    {
        if (value == Palette.Auto)
        {
            return FloatMode.Auto;
        }
        if (value == Palette.Avoid)
        {
            return FloatMode.Avoid;
        }
        if (value == Palette.AvoidPage)
        {
            return FloatMode.AvoidPage;
        }
        if (value == Palette.AvoidColumn)
        {
            return FloatMode.AvoidColumn;
        }
        return FloatMode.Auto;
    }

    /// <summary>
    /// Reads one property and maps Contain, Cover, Left and Right; any other value gives Contain.
    /// </summary>
    public static TargetKind ParseFloatValue(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580695103));
        if (value == Palette.Contain)
        {
            return TargetKind.Contain;
        }
        if (value == Palette.Cover)
        {
            return TargetKind.Cover;
        }
        if (value == Palette.Left)
        {
            return TargetKind.Left;
        }
        if (value == Palette.Right)
        {
            return TargetKind.Right;
        }
        return TargetKind.Contain;
    }

    /// <summary>
    /// Reads one property; None, Left, Right and Both are recognized and any other value gives
    /// None.
    /// </summary>
    public static DisplayMode2 ParseAlignment(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580719223));
        if (value == Palette.None)
        {
            return DisplayMode2.None;
        }
        if (value == Palette.Left)
        {
            return DisplayMode2.Left;
        }
        if (value == Palette.Right)
        {
            return DisplayMode2.Right;
        }
        if (value == Palette.Both)
        {
            return DisplayMode2.Both;
        }
        return DisplayMode2.None;
    }

    /// <summary>
    /// Show and Auto are the only recognized values; anything else, including an unknown keyword,
    /// gives Show.
    /// </summary>
    public static CellVisibility ParseVisibilityValue(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580376915));
        if (value == Palette.Show)
        {
            return CellVisibility.Show;
        }
        if (value == Palette.Auto)
        {
            return CellVisibility.Auto;
        }
        return CellVisibility.Show;
    }

    /// <summary>
    /// None and any unrecognized value both give Top; only Bottom gives Bottom.
    /// </summary>
    public static CaptionSide ParseCaptionSide(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580377031));
        if (value == Palette.None)
        {
            return CaptionSide.Top;
        }
        if (value == Palette.Bottom)
        {
            return CaptionSide.Bottom;
        }
        return CaptionSide.Top;
    }

    /// <summary>
    /// Maps display keywords read from one named property to Brush2, one keyword per member; an
    /// unrecognized value gives Inline. GetDisplayMode uses the same table on a different source.
    /// </summary>
    public static Brush2 ParseDisplayMode(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580726235));
        if (value == Palette.Inline)
            return Brush2.Inline;
        if (value == Palette.Block)
            return Brush2.Block;
        if (value == Palette.ListItem)
            return Brush2.ListItem;
        if (value == Palette.InlineBlock)
            return Brush2.InlineBlock;
        if (value == Palette.Table)
            return Brush2.Table;
        if (value == Palette.InlineTable)
            return Brush2.InlineTable;
        if (value == Palette.TableRowGroup)
            return Brush2.TableRowGroup;
        if (value == Palette.TableHeaderGroup)
            return Brush2.TableHeaderGroup;
        if (value == Palette.TableFooterGroup)
            return Brush2.TableFooterGroup;
        if (value == Palette.TableRow)
            return Brush2.TableRow;
        if (value == Palette.TableColumnGroup)
            return Brush2.TableColumnGroup;
        if (value == Palette.TableColumn)
            return Brush2.TableColumn;
        if (value == Palette.TableCell)
            return Brush2.TableCell;
        if (value == Palette.TableCaption)
            return Brush2.TableCaption;
        if (value == Palette.Flex)
            return Brush2.Flex;
        if (value == Palette.InlineFlex)
            return Brush2.InlineFlex;
        if (value == Palette.Grid)
            return Brush2.Grid;
        if (value == Palette.InlineGrid)
            return Brush2.InlineGrid;
        if (value == Palette.None)
            return Brush2.None;
        return Brush2.Inline;
    }

    /// <summary>
    /// Same table as ParseDisplayMode, but the value comes from the declaration's active value
    /// instead of a named property; unrecognized values give Inline.
    /// </summary>
    public static Brush2 GetDisplayMode(CssStyleDeclaration declaration)
    {
        CssValue3 value = declaration.GetActiveValue();
        if (value == Palette.Inline)
            return Brush2.Inline;
        if (value == Palette.Block)
            return Brush2.Block;
        if (value == Palette.ListItem)
            return Brush2.ListItem;
        if (value == Palette.InlineBlock)
            return Brush2.InlineBlock;
        if (value == Palette.Table)
            return Brush2.Table;
        if (value == Palette.InlineTable)
            return Brush2.InlineTable;
        if (value == Palette.TableRowGroup)
            return Brush2.TableRowGroup;
        if (value == Palette.TableHeaderGroup)
            return Brush2.TableHeaderGroup;
        if (value == Palette.TableFooterGroup)
            return Brush2.TableFooterGroup;
        if (value == Palette.TableRow)
            return Brush2.TableRow;
        if (value == Palette.TableColumnGroup)
            return Brush2.TableColumnGroup;
        if (value == Palette.TableColumn)
            return Brush2.TableColumn;
        if (value == Palette.TableCell)
            return Brush2.TableCell;
        if (value == Palette.TableCaption)
            return Brush2.TableCaption;
        if (value == Palette.Flex)
            return Brush2.Flex;
        if (value == Palette.InlineFlex)
            return Brush2.InlineFlex;
        if (value == Palette.Grid)
            return Brush2.Grid;
        if (value == Palette.InlineGrid)
            return Brush2.InlineGrid;
        if (value == Palette.None)
            return Brush2.None;
        return Brush2.Inline;
    }

    /// <summary>
    /// ShowCells and HideCells are recognized; any other value gives Show.
    /// </summary>
    public static OriginKind2 ParseEmptyCells(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580633952));
        if (value == Palette.ShowCells)
        {
            return OriginKind2.Show;
        }
        if (value == Palette.HideCells)
        {
            return OriginKind2.Hide;
        }
        return OriginKind2.Show;
    }

    /// <summary>
    /// Maps case keywords to WritingMode2; the Page keyword gives FullWidth, and unrecognized
    /// values give Capitalize.
    /// </summary>
    public static WritingMode2 ParseTextTransform(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580376713));
        if (value == Palette.Capitalize)
        {
            return WritingMode2.Capitalize;
        }
        if (value == Palette.Lowercase)
        {
            return WritingMode2.Lowercase;
        }
        if (value == Palette.Page)
        {
            return WritingMode2.FullWidth;
        }
        if (value == Palette.Uppercase)
        {
            return WritingMode2.Uppercase;
        }
        return WritingMode2.Capitalize;
    }

    /// <summary>
    /// SingleLine, DottedLine and DashedLine map to Plain, Dotted and Dashed; anything else gives
    /// Plain.
    /// </summary>
    public static WrapMode2 ParseDecorationStyle(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580376740));
        if (value == Palette.SingleLine)
        {
            return WrapMode2.Plain;
        }
        if (value == Palette.DottedLine)
        {
            return WrapMode2.Dotted;
        }
        if (value == Palette.DashedLine)
        {
            return WrapMode2.Dashed;
        }
        return WrapMode2.Plain;
    }

    /// <summary>
    /// None, Left and Right are recognized; any other value gives None.
    /// </summary>
    public static Cap ParseCapValue(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580695505));
        if (value == Palette.None)
        {
            return Cap.None;
        }
        if (value == Palette.Left)
        {
            return Cap.Left;
        }
        if (value == Palette.Right)
        {
            return Cap.Right;
        }
        return Cap.None;
    }

    /// <summary>
    /// Five keywords are recognized; anything else gives None.
    /// </summary>
    private static WrapFlags ParseWrapFlags(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580379941));
        if (value == Palette.None)
        {
            return WrapFlags.None;
        }
        if (value == Palette.Wrap)
        {
            return WrapFlags.Wrap;
        }
        if (value == Palette.WrapReverse)
        {
            return WrapFlags.WrapReverse;
        }
        if (value == Palette.Balance)
        {
            return WrapFlags.Balance;
        }
        if (value == Palette.Stable)
        {
            return WrapFlags.Stable;
        }
        return WrapFlags.None;
    }

    /// <summary>
    /// None, Reverse and Auto are recognized; any other value gives Reverse rather than None.
    /// </summary>
    private static ReverseMode ParseReverseMode(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580380111));
        if (value == Palette.None)
        {
            return ReverseMode.None;
        }
        if (value == Palette.Reverse)
        {
            return ReverseMode.Reverse;
        }
        if (value == Palette.Auto)
        {
            return ReverseMode.Auto;
        }
        return ReverseMode.Reverse;
    }

    /// <summary>
    /// Auto, Preserve and Reset are recognized; any other value gives Auto.
    /// </summary>
    public static RenderOptions9 ParseWhiteSpace(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580380133));
        if (value == Palette.Auto)
        {
            return RenderOptions9.Auto;
        }
        if (value == Palette.Preserve)
        {
            return RenderOptions9.Preserve;
        }
        if (value == Palette.Reset)
        {
            return RenderOptions9.Reset;
        }
        return RenderOptions9.Auto;
    }

    /// <summary>
    /// Auto gives None, Underline gives Underline, the Normal keyword gives Overline and
    /// LineThrough gives LineThrough; any other value gives None.
    /// </summary>
    private static DecorationLine ParseDecorationLine(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580379658));
        if (value == Palette.Auto)
        {
            return DecorationLine.None;
        }
        if (value == Palette.Underline)
        {
            return DecorationLine.Underline;
        }
        if (value == Palette.Normal)
        {
            return DecorationLine.Overline;
        }
        if (value == Palette.LineThrough)
        {
            return DecorationLine.LineThrough;
        }
        return DecorationLine.None;
    }

    /// <summary>
    /// Primary and Secondary are recognized; any other value gives Primary.
    /// </summary>
    public static BoundsInfo ParseFontStyle(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580377554));
        if (value == Palette.Primary)
        {
            return BoundsInfo.Primary;
        }
        if (value == Palette.Secondary)
        {
            return BoundsInfo.Secondary;
        }
        return BoundsInfo.Primary;
    }

    /// <summary>
    /// Reads one property and delegates to the overload below, so both share one mapping.
    /// </summary>
    public static TextAlignKind ParseFontWeight(ICssStyleDeclaration style)
    {
        return ParseFontWeight(style.GetPropertyCssValue(StringDecoder2.GetString(1580725767)));
    }

    /// <summary>
    /// Maps alignment keywords to TextAlignKind, one keyword per member; unrecognized values give
    /// Left.
    /// </summary>
    public static TextAlignKind ParseFontWeight(CssValue3 value)
    {
        if (value == Palette.TextLeft)
        {
            return TextAlignKind.Left;
        }
        if (value == Palette.TextRight)
        {
            return TextAlignKind.Right;
        }
        if (value == Palette.TextCenter)
        {
            return TextAlignKind.Center;
        }
        if (value == Palette.Justify)
        {
            return TextAlignKind.Justify;
        }
        if (value == Palette.TextStart)
        {
            return TextAlignKind.Start;
        }
        if (value == Palette.Baseline)
        {
            return TextAlignKind.Baseline;
        }
        if (value == Palette.TopAlign)
        {
            return TextAlignKind.Top;
        }
        if (value == Palette.BottomAlign)
        {
            return TextAlignKind.Bottom;
        }
        if (value == Palette.Middle)
        {
            return TextAlignKind.Middle;
        }
        if (value == Palette.Sub)
        {
            return TextAlignKind.Sub;
        }
        if (value == Palette.Central)
        {
            return TextAlignKind.Central;
        }
        if (value == Palette.Super)
        {
            return TextAlignKind.Super;
        }
        if (value == Palette.TextBottom)
        {
            return TextAlignKind.TextBottom;
        }
        if (value == Palette.TextTop)
        {
            return TextAlignKind.TextTop;
        }
        if (value == Palette.None)
        {
            return TextAlignKind.None;
        }
        return TextAlignKind.Left;
    }

    /// <summary>
    /// Auto, Left and Right are recognized; any other value gives Static, a member no keyword maps
    /// to.
    /// </summary>
    private static PlacementKind ParsePlacement(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580378479));
        if (value == Palette.Auto)
        {
            return PlacementKind.Auto;
        }
        if (value == Palette.Left)
        {
            return PlacementKind.Left;
        }
        if (value == Palette.Right)
        {
            return PlacementKind.Right;
        }
        return PlacementKind.Static;
    }

    /// <summary>
    /// Five keywords are recognized; anything else gives Visible.
    /// </summary>
    public static Blend2 ParseVerticalAlign(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580378524));
        if (value == Palette.Visible)
        {
            return Blend2.Visible;
        }
        if (value == Palette.Hidden)
        {
            return Blend2.Hidden;
        }
        if (value == Palette.Collapse)
        {
            return Blend2.Collapse;
        }
        if (value == Palette.None)
        {
            return Blend2.None;
        }
        if (value == Palette.Contents)
        {
            return Blend2.Contents;
        }
        return Blend2.Visible;
    }

    /// <summary>
    /// Four overflow keywords are recognized; anything else gives Visible. ParseOverflowValue
    /// applies the same mapping to a different property name.
    /// </summary>
    public static OverflowMode ParseOverflowY(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580725898));
        if (value == Palette.OverflowVisible)
        {
            return OverflowMode.Visible;
        }
        if (value == Palette.OverflowHidden)
        {
            return OverflowMode.Hidden;
        }
        if (value == Palette.Scroll)
        {
            return OverflowMode.Scroll;
        }
        if (value == Palette.Auto)
        {
            return OverflowMode.Auto;
        }
        return OverflowMode.Visible;
    }

    /// <summary>
    /// Same mapping as ParseOverflowY on a different property; the result feeds the stroke group's
    /// rules.
    /// </summary>
    public static OverflowMode ParseOverflowValue(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580725909));
        if (value == Palette.OverflowVisible)
        {
            return OverflowMode.Visible;
        }
        if (value == Palette.OverflowHidden)
        {
            return OverflowMode.Hidden;
        }
        if (value == Palette.Scroll)
        {
            return OverflowMode.Scroll;
        }
        if (value == Palette.Auto)
        {
            return OverflowMode.Auto;
        }
        return OverflowMode.Visible;
    }

    /// <summary>
    /// Only the True keyword gives True; every other value, null included, gives False.
    /// </summary>
    public static Dash2 ParseDash(CssValue3 value)
    {
        if (value == Palette.True)
        {
            return Dash2.True;
        }
        return Dash2.False;
    }

    /// <summary>
    /// The caller supplies the property name; Normal and PaddingBox are recognized and anything
    /// else gives Normal.
    /// </summary>
    public static JustifyMode2 ParseBoxSizing(ICssStyleDeclaration style, string propertyName)
    {
        CssValue3 value = style.GetPropertyCssValue(propertyName);
        if (value == Palette.Normal)
        {
            return JustifyMode2.Normal;
        }
        if (value == Palette.PaddingBox)
        {
            return JustifyMode2.PaddingBox;
        }
        return JustifyMode2.Normal;
    }

    /// <summary>
    /// Normal, Visible, Screen and Print are recognized; any other value gives Normal.
    /// </summary>
    private static MediaKind ParseMediaKind(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580378323));
        if (value == Palette.Normal)
        {
            return MediaKind.Normal;
        }
        if (value == Palette.Visible)
        {
            return MediaKind.Visible;
        }
        if (value == Palette.Screen)
        {
            return MediaKind.Screen;
        }
        if (value == Palette.Print)
        {
            return MediaKind.Print;
        }
        return MediaKind.Normal;
    }

    /// <summary>
    /// Ten keywords are recognized; any other value gives All.
    /// </summary>
    private static MediaTarget ParseMediaTarget(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580724505));
        if (value == Palette.None)
        {
            return MediaTarget.None;
        }
        if (value == Palette.Auto)
        {
            return MediaTarget.Auto;
        }
        if (value == Palette.Screen)
        {
            return MediaTarget.Screen;
        }
        if (value == Palette.Visible)
        {
            return MediaTarget.Visible;
        }
        if (value == Palette.Speech)
        {
            return MediaTarget.Speech;
        }
        if (value == Palette.OverflowVisible)
        {
            return MediaTarget.OverflowVisible;
        }
        if (value == Palette.Tty)
        {
            return MediaTarget.Tty;
        }
        if (value == Palette.Tv)
        {
            return MediaTarget.Tv;
        }
        if (value == Palette.All)
        {
            return MediaTarget.All;
        }
        if (value == Palette.Bottom)
        {
            return MediaTarget.Bottom;
        }
        return MediaTarget.All;
    }

    /// <summary>
    /// Ltr, Rtl, DirAuto and Fixed are recognized; any other value gives Ltr.
    /// </summary>
    public static DisplayKind ParseDirection(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580724516));
        if (value == Palette.Ltr)
        {
            return DisplayKind.Ltr;
        }
        if (value == Palette.Rtl)
        {
            return DisplayKind.Rtl;
        }
        if (value == Palette.DirAuto)
        {
            return DisplayKind.DirAuto;
        }
        if (value == Palette.Fixed)
        {
            return DisplayKind.Fixed;
        }
        return DisplayKind.Ltr;
    }

    /// <summary>
    /// FlexEnd, FlexCenter and SpaceBetween are recognized; FlexCenter gives Center, and any other
    /// value gives FlexEnd.
    /// </summary>
    private static JustifyKind ParseJustify(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580378293));
        if (value == Palette.FlexEnd)
        {
            return JustifyKind.FlexEnd;
        }
        if (value == Palette.FlexCenter)
        {
            return JustifyKind.Center;
        }
        if (value == Palette.SpaceBetween)
        {
            return JustifyKind.SpaceBetween;
        }
        return JustifyKind.FlexEnd;
    }

    /// <summary>
    /// Auto and Fixed are recognized; any other value gives Auto.
    /// </summary>
    public static Join ParseJoin(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580656640));
        if (value == Palette.Auto)
        {
            return Join.Auto;
        }
        if (value == Palette.Fixed)
        {
            return Join.Fixed;
        }
        return Join.Auto;
    }

    /// <summary>
    /// Seven keywords map one to one; any other value gives Auto.
    /// </summary>
    public static AlignmentInfo ParseAlignmentInfo(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580718209));
        if (value == Palette.Auto)
        {
            return AlignmentInfo.Auto;
        }
        if (value == Palette.Start)
        {
            return AlignmentInfo.Start;
        }
        if (value == Palette.End)
        {
            return AlignmentInfo.End;
        }
        if (value == Palette.Left)
        {
            return AlignmentInfo.Left;
        }
        if (value == Palette.Right)
        {
            return AlignmentInfo.Right;
        }
        if (value == Palette.Center)
        {
            return AlignmentInfo.Center;
        }
        if (value == Palette.Stretch)
        {
            return AlignmentInfo.Stretch;
        }
        return AlignmentInfo.Auto;
    }

    /// <summary>
    /// Leading maps to Left alongside the Left keyword; unrecognized values give Start.
    /// </summary>
    public static Alignment8 ParseLayoutBorder(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580724533));
        if (value == Palette.Left)
        {
            return Alignment8.Left;
        }
        if (value == Palette.Right)
        {
            return Alignment8.Right;
        }
        if (value == Palette.Center)
        {
            return Alignment8.Center;
        }
        if (value == Palette.Stretch)
        {
            return Alignment8.Stretch;
        }
        if (value == Palette.Start)
        {
            return Alignment8.Start;
        }
        if (value == Palette.End)
        {
            return Alignment8.End;
        }
        if (value == Palette.SpaceAround)
        {
            return Alignment8.SpaceAround;
        }
        if (value == Palette.Leading)
        {
            return Alignment8.Left;
        }
        if (value == Palette.SpaceEvenly)
        {
            return Alignment8.SpaceEvenly;
        }
        return Alignment8.Start;
    }

    /// <summary>
    /// Builds a flag set by OR-ing one bit per recognized item, so a list holding Weight and Style
    /// gives Weight | Style. None items and unknown keywords add nothing; an empty list gives None.
    /// The property value must be a CssValueList or the cast throws.
    /// </summary>
    public static PaddingInfo ParseFlagSet(ICssStyleDeclaration style)
    {
        PaddingInfo result = PaddingInfo.None;
        CssValueList values = (CssValueList)style.GetPropertyCssValue(StringDecoder2.GetString(1580487587));
        foreach (CssValue3 item in values)
        {
            if (item == Palette.None)
            {
                continue;
            }
            if (item == Palette.Weight)
            {
                result |= PaddingInfo.Weight;
            }
            else if (item == Palette.Style)
            {
                result |= PaddingInfo.Style;
            }
            else if (item == Palette.SmallCaps)
            {
                result |= PaddingInfo.SmallCaps;
            }
            else if (item == Palette.Position)
            {
                result |= PaddingInfo.Position;
            }
        }
        return result;
    }

    /// <summary>
    /// Auto gives CssValue.Inherit and the FromFont keyword gives FromInteger(5); every other value
    /// is resolved against store. A non-auto value must be a CssPrimitiveValue or the cast throws.
    /// </summary>
    public static CssValue ParseLengthOrAuto(NodeOptions store, ICssStyleDeclaration style)
    {
        CssValue3 cssValue = style.GetPropertyCssValue(StringDecoder2.GetString(1580378811));
        if (cssValue == Palette.Auto)
        {
            return CssValue.Inherit;
        }
        CssPrimitiveValue value = (CssPrimitiveValue)cssValue;
        if (value.PrimitiveType == 23)
        {
            if ((CssValue3)value == Palette.FromFont)
            {
                return CssValue.FromInteger(5);
            }
        }
        return CssValue.Resolve(cssValue, store);
    }

    /// <summary>
    /// Four keywords are recognized; any other value gives None.
    /// </summary>
    public static WrapBalance ParseWrapBalance(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580378774));
        if (value == Palette.None)
        {
            return WrapBalance.None;
        }
        if (value == Palette.Pretty)
        {
            return WrapBalance.Pretty;
        }
        if (value == Palette.KeepAll)
        {
            return WrapBalance.KeepAll;
        }
        if (value == Palette.Auto)
        {
            return WrapBalance.Auto;
        }
        return WrapBalance.None;
    }

    /// <summary>
    /// None and Auto are recognized; any other value gives None.
    /// </summary>
    public static ContentVisibility ParseContentVisibility(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580378865));
        if (value == Palette.None)
        {
            return ContentVisibility.None;
        }
        if (value == Palette.Auto)
        {
            return ContentVisibility.Auto;
        }
        return ContentVisibility.None;
    }

    /// <summary>
    /// Five keywords are recognized; any other value gives Inset.
    /// </summary>
    public static ShadingKind ParseShadingKind(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580378861));
        if (value == Palette.Inset)
        {
            return ShadingKind.Inset;
        }
        if (value == Palette.Outset)
        {
            return ShadingKind.Outset;
        }
        if (value == Palette.Groove)
        {
            return ShadingKind.Groove;
        }
        if (value == Palette.Ridge)
        {
            return ShadingKind.Ridge;
        }
        if (value == Palette.Local)
        {
            return ShadingKind.Local;
        }
        return ShadingKind.Inset;
    }

    /// <summary>
    /// Over, Under, Left and Right are recognized; any other value gives OverRight.
    /// </summary>
    private static EmphasisPosition ParseEmphasisPosition(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580381565));
        if (value == Palette.Over)
        {
            return EmphasisPosition.Over;
        }
        if (value == Palette.Under)
        {
            return EmphasisPosition.Under;
        }
        if (value == Palette.Left)
        {
            return EmphasisPosition.Left;
        }
        if (value == Palette.Right)
        {
            return EmphasisPosition.Right;
        }
        return EmphasisPosition.OverRight;
    }

    /// <summary>
    /// Auto, None, AllInk and Edges are recognized; AllInk gives All, and anything else gives Auto.
    /// </summary>
    private static SkipInkMode ParseSkipInk(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580381632));
        if (value == Palette.Auto)
        {
            return SkipInkMode.Auto;
        }
        if (value == Palette.None)
        {
            return SkipInkMode.None;
        }
        if (value == Palette.AllInk)
        {
            return SkipInkMode.All;
        }
        if (value == Palette.Edges)
        {
            return SkipInkMode.Edges;
        }
        return SkipInkMode.Auto;
    }

    /// <summary>
    /// Objects, Spaces and Ink are recognized; anything else gives Objects.
    /// </summary>
    private static SkipMode ParseSkipMode(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580381677));
        if (value == Palette.Objects)
        {
            return SkipMode.Objects;
        }
        if (value == Palette.Spaces)
        {
            return SkipMode.Spaces;
        }
        if (value == Palette.Ink)
        {
            return SkipMode.Ink;
        }
        return SkipMode.Objects;
    }

    /// <summary>
    /// Merge, Keep and Trim are recognized; anything else gives None.
    /// </summary>
    public static SpacingInfo ParseSpacingInfo(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580671993));
        if (value == Palette.Merge)
        {
            return SpacingInfo.Merge;
        }
        if (value == Palette.Keep)
        {
            return SpacingInfo.Keep;
        }
        if (value == Palette.Trim)
        {
            return SpacingInfo.Trim;
        }
        return SpacingInfo.None;
    }

    /// <summary>
    /// Auto gives None. Otherwise the value must be a CssValueList, and each recognized item ORs in
    /// one flag, so FromFont and Left give FromFont | Left; unknown items add nothing.
    /// </summary>
    public static MarginInfo2 ParseFontFlags(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580381263));
        if (value == Palette.Auto)
        {
            return MarginInfo2.None;
        }
        MarginInfo2 result = MarginInfo2.None;
        foreach (CssValue3 item in (CssValueList)value)
        {
            if (item == Palette.FromFont)
            {
                result |= MarginInfo2.FromFont;
            }
            else if (item == Palette.Under)
            {
                result |= MarginInfo2.Under;
            }
            else if (item == Palette.Left)
            {
                result |= MarginInfo2.Left;
            }
            else if (item == Palette.Right)
            {
                result |= MarginInfo2.Right;
            }
        }
        return result;
    }

    /// <summary>
    /// Eight keywords map one to one; anything else gives Plain.
    /// </summary>
    public static Code ParseUnitKind(CssValue3 value)
    {
        if (value == Palette.Plain)
        {
            return Code.Plain;
        }
        if (value == Palette.BreakWord)
        {
            return Code.BreakWord;
        }
        if (value == Palette.Pre)
        {
            return Code.Pre;
        }
        if (value == Palette.PreWrap)
        {
            return Code.PreWrap;
        }
        if (value == Palette.PreLine)
        {
            return Code.PreLine;
        }
        if (value == Palette.Nowrap)
        {
            return Code.Nowrap;
        }
        if (value == Palette.Contain)
        {
            return Code.Contain;
        }
        if (value == Palette.Cover)
        {
            return Code.Cover;
        }
        return Code.Plain;
    }

    /// <summary>
    /// OverflowVisible, OverflowHidden and BlockAxis are recognized; anything else gives Visible.
    /// </summary>
    public static ItemKind ParseItemKind(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580724613));
        if (value == Palette.OverflowVisible)
        {
            return ItemKind.Visible;
        }
        if (value == Palette.OverflowHidden)
        {
            return ItemKind.Hidden;
        }
        if (value == Palette.BlockAxis)
        {
            return ItemKind.Block;
        }
        return ItemKind.Visible;
    }

    /// <summary>
    /// Five keywords are recognized; anything else gives Normal.
    /// </summary>
    public static AlignMode ParseAlignMode(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580724648));
        if (value == Palette.Normal)
        {
            return AlignMode.Normal;
        }
        if (value == Palette.FixedLayout)
        {
            return AlignMode.FixedLayout;
        }
        if (value == Palette.Rows)
        {
            return AlignMode.Rows;
        }
        if (value == Palette.Columns)
        {
            return AlignMode.Columns;
        }
        if (value == Palette.SingleLine)
        {
            return AlignMode.SingleLine;
        }
        return AlignMode.Normal;
    }

    /// <summary>
    /// Normal and three box keywords are recognized; anything else gives Normal.
    /// </summary>
    public static DisplayMode ParseBoxMode(ICssStyleDeclaration style)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580381328));
        if (value == Palette.Normal)
        {
            return DisplayMode.Normal;
        }
        if (value == Palette.BorderBox)
        {
            return DisplayMode.BorderBox;
        }
        if (value == Palette.ContentBox)
        {
            return DisplayMode.ContentBox;
        }
        if (value == Palette.PaddingBox)
        {
            return DisplayMode.PaddingBox;
        }
        return DisplayMode.Normal;
    }

    /// <summary>
    /// Vertical, Sideways and Horizontal are recognized; any other value gives Upright.
    /// </summary>
    public static Orientation ParseOrientation(CssValue3 value)
    {
        if (value == Palette.Vertical)
        {
            return Orientation.Vertical;
        }
        if (value == Palette.Sideways)
        {
            return Orientation.Sideways;
        }
        if (value == Palette.Horizontal)
        {
            return Orientation.Horizontal;
        }
        return Orientation.Upright;
    }

    /// <summary>
    /// Four float keywords are recognized; any other value gives None.
    /// </summary>
    public static LayoutInfo ParseLayoutInfo(CssValue3 value)
    {
        if (value == Palette.FloatNone)
        {
            return LayoutInfo.None;
        }
        if (value == Palette.FloatStart)
        {
            return LayoutInfo.Start;
        }
        if (value == Palette.FloatRight)
        {
            return LayoutInfo.Right;
        }
        if (value == Palette.FloatLeft)
        {
            return LayoutInfo.Left;
        }
        return LayoutInfo.None;
    }

    /// <summary>
    /// Only Fixed gives Fixed; everything else gives None.
    /// </summary>
    public static FixedMode ParseFixedMode(CssValue3 value)
    {
        if (value == Palette.Fixed)
        {
            return FixedMode.Fixed;
        }
        return FixedMode.None;
    }

    /// <summary>
    /// Normal, Subscript and Superscript are recognized; anything else gives Normal.
    /// </summary>
    public static ScriptCode ParseScriptCode(CssValue3 value)
    {
        if (value == Palette.Normal)
        {
            return ScriptCode.Normal;
        }
        if (value == Palette.Subscript)
        {
            return ScriptCode.Subscript;
        }
        if (value == Palette.Superscript)
        {
            return ScriptCode.Superscript;
        }
        return ScriptCode.Normal;
    }

    /// <summary>
    /// Auto, Normal and None are recognized; anything else gives Auto.
    /// </summary>
    public static OverflowMode2 ParseClipMode(CssValue3 value)
    {
        if (value == Palette.Auto)
        {
            return OverflowMode2.Auto;
        }
        if (value == Palette.Normal)
        {
            return OverflowMode2.Normal;
        }
        if (value == Palette.None)
        {
            return OverflowMode2.None;
        }
        return OverflowMode2.Auto;
    }

    /// <summary>
    /// VisibleArea gives Visible, Normal gives Auto, FillArea gives Fill and StrokeArea gives
    /// Stroke; unrecognized values give Auto.
    /// </summary>
    public static Binding ParsePointerEvents(CssValue3 value)
    {
        if (value == Palette.VisiblePainted)
        {
            return Binding.VisiblePainted;
        }
        if (value == Palette.VisibleFill)
        {
            return Binding.VisibleFill;
        }
        if (value == Palette.VisibleStroke)
        {
            return Binding.VisibleStroke;
        }
        if (value == Palette.VisibleArea)
        {
            return Binding.Visible;
        }
        if (value == Palette.Normal)
        {
            return Binding.Auto;
        }
        if (value == Palette.Painted)
        {
            return Binding.Painted;
        }
        if (value == Palette.FillArea)
        {
            return Binding.Fill;
        }
        if (value == Palette.StrokeArea)
        {
            return Binding.Stroke;
        }
        if (value == Palette.AllAreas)
        {
            return Binding.All;
        }
        return Binding.Auto;
    }

    /// <summary>
    /// Seven sizing keywords map one to one; anything else gives Normal.
    /// </summary>
    public static StyleOption ParseSizingOption(CssValue3 value)
    {
        if (value == Palette.Normal)
        {
            return StyleOption.Normal;
        }
        if (value == Palette.MinContent)
        {
            return StyleOption.MinContent;
        }
        if (value == Palette.MaxContent)
        {
            return StyleOption.MaxContent;
        }
        if (value == Palette.FitContent)
        {
            return StyleOption.FitContent;
        }
        if (value == Palette.FillAvailable)
        {
            return StyleOption.FillAvailable;
        }
        if (value == Palette.Intrinsic)
        {
            return StyleOption.Intrinsic;
        }
        if (value == Palette.Extrinsic)
        {
            return StyleOption.Extrinsic;
        }
        return StyleOption.Normal;
    }

    /// <summary>
    /// Sixteen keywords map one to one; anything else gives Auto.
    /// </summary>
    public static JustifyMode ParseJustifyMode(CssValue3 value)
    {
        if (value == Palette.Auto)
        {
            return JustifyMode.Auto;
        }
        if (value == Palette.Normal)
        {
            return JustifyMode.Normal;
        }
        if (value == Palette.Plain)
        {
            return JustifyMode.Plain;
        }
        if (value == Palette.Center)
        {
            return JustifyMode.Center;
        }
        if (value == Palette.Start)
        {
            return JustifyMode.Start;
        }
        if (value == Palette.End)
        {
            return JustifyMode.End;
        }
        if (value == Palette.Left)
        {
            return JustifyMode.Left;
        }
        if (value == Palette.Right)
        {
            return JustifyMode.Right;
        }
        if (value == Palette.ItemsEnd)
        {
            return JustifyMode.ItemsEnd;
        }
        if (value == Palette.ItemsStart)
        {
            return JustifyMode.ItemsStart;
        }
        if (value == Palette.LastBaseline)
        {
            return JustifyMode.LastBaseline;
        }
        if (value == Palette.FirstBaseline)
        {
            return JustifyMode.FirstBaseline;
        }
        if (value == Palette.Safe)
        {
            return JustifyMode.Safe;
        }
        if (value == Palette.SelfStart)
        {
            return JustifyMode.SelfStart;
        }
        if (value == Palette.SelfEnd)
        {
            return JustifyMode.SelfEnd;
        }
        if (value == Palette.Legacy)
        {
            return JustifyMode.Legacy;
        }
        return JustifyMode.Auto;
    }

    /// <summary>
    /// Only a negative level changes the mode: Safe and FirstBaseline become Start, LastBaseline
    /// and Legacy become EndFallback. With a level of zero or more, or any other mode, value is
    /// returned as given.
    /// </summary>
    public static JustifyMode AdjustJustifyMode(JustifyMode value, CssValue level)
    {
        if (level < (CssValue)0)
        {
            if (value == JustifyMode.Safe || value == JustifyMode.FirstBaseline)
            {
                return JustifyMode.Start;
            }
            if (value == JustifyMode.LastBaseline || value == JustifyMode.Legacy)
            {
                return JustifyMode.EndFallback;
            }
        }
        return value;
    }

    /// <summary>
    /// ClipText and Ellipsis are recognized; anything else gives Clip.
    /// </summary>
    public static Alignment7 ParseTextOverflow(CssValue3 value)
    {
        if (value == Palette.ClipText)
        {
            return Alignment7.Clip;
        }
        if (value == Palette.Ellipsis)
        {
            return Alignment7.Ellipsis;
        }
        return Alignment7.Clip;
    }

    /// <summary>
    /// HorizontalTb, VerticalRl and VerticalLr are recognized; any other value gives HorizontalTb.
    /// </summary>
    public static DirectionKind ParseWritingMode(CssValue3 value)
    {
        if (value == Palette.HorizontalTb)
        {
            return DirectionKind.HorizontalTb;
        }
        if (value == Palette.VerticalRl)
        {
            return DirectionKind.VerticalRl;
        }
        if (value == Palette.VerticalLr)
        {
            return DirectionKind.VerticalLr;
        }
        return DirectionKind.HorizontalTb;
    }

    /// <summary>
    /// Normal, InlineSize and BlockSize are recognized; anything else gives Normal.
    /// </summary>
    public static Weight ParseWeight(CssValue3 value)
    {
        if (value == Palette.Normal)
        {
            return Weight.Normal;
        }
        if (value == Palette.InlineSize)
        {
            return Weight.Inline;
        }
        if (value == Palette.BlockSize)
        {
            return Weight.Block;
        }
        return Weight.Normal;
    }

    /// <summary>
    /// Replaces thin, medium and thick with lengths of 0.5, 1 and 2 in unit 9; every other value is
    /// returned as given.
    /// </summary>
    public static CssValue3 NormalizeDisplayValue(CssValue3 value)
    {
        if (value == Palette.Thin)
        {
            return CssLength3.Create(0.5f, 9);
        }
        if (value == Palette.Medium)
        {
            return CssLength3.Create(1f, 9);
        }
        if (value == Palette.Thick)
        {
            return CssLength3.Create(2f, 9);
        }
        return value;
    }

    /// <summary>
    /// Null gives null. A single value is treated as a one-item list, and each item becomes one
    /// ConstraintSet, so the array length equals the item count.
    /// </summary>
    public static ConstraintSet[] ParseConstraints(NodeOptions store, CssValue3 cssValue)
    {
        if (cssValue == null)
        {
            return null;
        }
        CssValueList values = cssValue as CssValueList;
        if (values == null)
        {
            values = new CssValueList(new CssValue3[] { cssValue });
        }
        List<ConstraintSet> constraints = new List<ConstraintSet>();
        foreach (CssValue3 item in values)
        {
            ConstraintSet constraint = ParseConstraint(store, item);
            constraints.Add(constraint);
        }
        return constraints.ToArray();
    }

    /// <summary>
    /// Wraps a single value as a list, marks the set locked when any item is Fill, and skips Fill
    /// items. Type 23 items other than Auto add their string to the names, and type 1 items pass
    /// their int to SetKind in order.
    /// </summary>
    public static StyleSet ParseStyleSet(ValueKind2 name, CssStyleDeclaration declaration)
    {
        StyleSet result = new StyleSet();
        CssValue3 cssValue = declaration.GetValueByKey(name);
        CssValueList values = cssValue as CssValueList;
        if (values == null)
        {
            values = new CssValueList(new CssValue3[] { cssValue });
        }
        bool isLocked = values.Any(x => x == Palette.Fill);
        IEnumerable<CssValue3> items = values.Where(x => x != Palette.Fill);
        // Non-Fill items must be CssPrimitiveValue; the foreach cast throws InvalidCastException
        // otherwise.
        foreach (CssPrimitiveValue item in items)
        {
            if (item.PrimitiveType == 23 && (CssValue3)item != Palette.Auto)
            {
                string text = item.GetStringValue();
                result.GetNames().Add(text);
            }
            else if (item.PrimitiveType == 1)
            {
                int number = item.GetIntValue(1);
                result.SetKind((CssValue)number);
            }
        }
        result.SetIsLocked(isLocked);
        return result;
    }

    /// <summary>
    /// Looks for Mark and Page in the TextEmphasis list: both give MarkedPaged, Mark alone Marked,
    /// Page alone Paged. A missing list or one with neither gives Default.
    /// </summary>
    public static StrokeStyle GetOverflowMode(CssStyleDeclaration declaration)
    {
        CssValueList values = declaration.GetValueByKey(ValueKind2.TextEmphasis) as CssValueList;
        if (values == null)
        {
            return StrokeStyle.Default;
        }
        if (values.Contains(Palette.Mark))
        {
            if (values.Contains(Palette.Page))
            {
                return StrokeStyle.MarkedPaged;
            }
            return StrokeStyle.Marked;
        }
        if (values.Contains(Palette.Page))
        {
            return StrokeStyle.Paged;
        }
        return StrokeStyle.Default;
    }

    /// <summary>
    /// Returns null when the Quotes value is not a list; otherwise each item must be a
    /// CssPrimitiveValue and becomes one string in a new array.
    /// </summary>
    public static string[] GetStringArrayValues(CssStyleDeclaration declaration)
    {
        CssValueList values = declaration.GetValueByKey(ValueKind2.Quotes) as CssValueList;
        if (values == null)
        {
            return null;
        }
        return values.Select(x => ((CssPrimitiveValue)x).GetStringValue()).ToArray();
    }

    /// <summary>
    /// Starts all four parts at zero. A function with the first StringDecoder2 name fills first and
    /// second from its first two arguments; one with the second name sets kind to 7 and third from
    /// its first argument; other functions keep all zeros. A non-function value becomes kind.
    /// </summary>
    private static ConstraintSet ParseConstraint(NodeOptions store, CssValue3 cssValue)
    {
        if (cssValue == null)
        {
            return null;
        }
        CssValue kind = CssValue.Zero;
        CssValue first = CssValue.Zero;
        CssValue second = CssValue.Zero;
        CssValue third = CssValue.Zero;
        if (cssValue.CSSValueType == 3)
        {
            FunctionValue function = (FunctionValue)cssValue;
            CssValue3[] arguments = function.GetArguments();
            string name = function.GetFunctionName();
            if (name == StringDecoder2.GetString(1580381967))
            {
                // The first function form must have at least two arguments or the array index
                // throws.
                first = CssValue.Resolve(arguments[0], store);
                second = CssValue.Resolve(arguments[1], store);
            }
            else if (name == StringDecoder2.GetString(1580381775))
            {
                kind = CssValue.FromInteger(7);
                third = CssValue.Resolve(arguments[0], store);
            }
        }
        else
        {
            kind = CssValue.Resolve(cssValue, store);
        }
        return new ConstraintSet(kind, first, second, third);
    }

    /// <summary>
    /// Looks up the named value in the declaration and parses it with ResolvePaintValue.
    /// </summary>
    public static PaintValue ResolvePaint(NodeOptions store, ValueKind2 name, CssStyleDeclaration declaration)
    {
        CssValue3 cssValue = declaration.GetValueByKey(name);
        return ResolvePaintValue(store, cssValue);
    }

    /// <summary>
    /// Splits a list into FilterSpecs. A leading StyledTextSequence gives tags to the first spec of
    /// its run, each following value gives one spec, and a sequence right after a run adds aliases
    /// to that run's last spec.
    /// </summary>
    public static PaintValue ResolvePaintValue(NodeOptions store, CssValue3 cssValue)
    {
        if (cssValue == null)
        {
            return null;
        }
        if (cssValue == Palette.None)
        {
            return null;
        }
        CssValueList values = cssValue as CssValueList;
        if (values == null)
        {
            values = new CssValueList(new CssValue3[] { cssValue });
        }
        PaintValue result = new PaintValue();
        // Example: [tagsA, f1, f2, aliasB, tagsC, f3] gives three specs: f1 with tagsA, f2 with
        // aliasB, f3 with tagsC.
        for (int index = 0; index < values.Length; index++)
        {
            FilterSpec spec = new FilterSpec();
            if (values[index] is StyledTextSequence)
            {
                StyledTextSequence tags = values[index] as StyledTextSequence;
                if (tags.Any())
                {
                    spec.SetTags(tags.Select(x => ((CssPrimitiveValue)x).GetStringValue()).ToList());
                }
                // A tag sequence with nothing after it ends parsing without adding a spec for it.
                index++;
                if (index >= values.Length)
                {
                    break;
                }
            }
            int position = index;
            while (position < values.Length)
            {
                if (values[position] is StyledTextSequence)
                {
                    break;
                }
                FunctionValue function = values[position] as FunctionValue;
                // A function with this StringDecoder2 name recurses into its second argument. A
                // non-empty result becomes a Binding2 that replaces the spec, taking the first
                // argument as its scope and the pending tags; an empty result leaves the spec
                // unchanged.
                if (function != null && function.GetFunctionName() == StringDecoder2.GetString(1580681131))
                {
                    CssValue3[] arguments = function.GetArguments();
                    PaintValue inner = ResolvePaintValue(store, arguments[1]);
                    if (inner != null && inner.Count > 0)
                    {
                        Binding2 binding = new Binding2();
                        binding.SetDeclaration(inner);
                        CssPrimitiveValue scope = (CssPrimitiveValue)arguments[0];
                        // A type 23 scope is resolved against store, and any other scope is read
                        // as an int.
                        if (scope.PrimitiveType == 23)
                        {
                            CssValue resolved = CssValue.Resolve(arguments[0], store);
                            binding.SetScope(resolved);
                        }
                        else
                        {
                            int number = scope.GetIntValue(1);
                            binding.SetScope((CssValue)number);
                        }
                        if (spec.GetTags() != null)
                        {
                            binding.SetTags(spec.GetTags());
                        }
                        spec = binding;
                    }
                }
                else
                {
                    spec.SetOwner(ParseConstraint(store, values[position]));
                }
                position++;
                // The spec is added here only when another non-sequence value follows, so the last
                // spec of a run stays open to receive aliases.
                if (position < values.Length && !(values[position] is StyledTextSequence))
                {
                    result.Add(spec);
                    spec = new FilterSpec();
                }
            }
            // The outer loop's index++ then steps past the alias sequence, so it is not read again
            // as tags.
            index = position;
            if (index < values.Length && values[index] is StyledTextSequence)
            {
                StyledTextSequence aliases = values[index] as StyledTextSequence;
                if (aliases.Any())
                {
                    spec.SetAliases(aliases.Select(x => ((CssPrimitiveValue)x).GetStringValue()).ToList());
                }
            }
            result.Add(spec);
        }
        return result;
    }

    /// <summary>
    /// Returns the property's value as a string for element nodes. Auto makes the search walk up
    /// the ancestors' computed styles and return the first non-auto value; if every ancestor is
    /// auto, or the node is not an element, the result is an empty string.
    /// </summary>
    public static string ResolveInheritedValue(ICssStyleDeclaration style, NodeOptions store)
    {
        Element6 element = store.GetElement();
        if (element != null)
        {
            CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580719449));
            if (value == Palette.Auto)
            {
                Element6 current = element;
                // Stops at the topmost element, whose ParentElement is null; each step requests a
                // computed style for the parent.
                while (current.ParentElement != null)
                {
                    Element6 parent = current.ParentElement;
                    value = StyleResolver.GetComputedStyle(parent).GetPropertyCssValue(StringDecoder2.GetString(1580719449));
                    if (value != Palette.Auto)
                    {
                        return value.ToString();
                    }
                    current = parent;
                }
            }
            else
            {
                return value.ToString();
            }
        }
        return string.Empty;
    }

    private sealed partial class SizeScope
    {
        /// <summary>
        /// Declaration captured when ResolveSizeValue builds its metrics callback.
        /// </summary>
        public CssStyleDeclaration style;
    }
}
