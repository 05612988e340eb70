/*
 * Builds and draws a canvas-based page sprite, alongside several small holders: a bundle of
 * per-state border styles and CSS lengths, an error record, a wrapper around an interned key, and
 * a page-kind layout provider. PageSprite converts its inputs into a content tree in the
 * constructor. RenderPrimitive lays that tree out into layoutResult, and DrawWithOptions paints
 * the optional image and then the laid-out node. RenderPrimitive therefore has to run before
 * drawing whenever content exists. The other classes share no state with PageSprite.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

internal sealed partial class PageSprite : FilterPrimitive
{
    private float width;
    private float height;
    /// <summary>
    /// Stays null until RenderPrimitive runs; DrawWithOptions reads it whenever content is
    /// non-null.
    /// </summary>
    private IPropertySet layoutResult;
    private readonly IPropertySet content;
    /// <summary>
    /// Drawn only when drawImage is true and this array is non-null, with imageFormat passed
    /// alongside it.
    /// </summary>
    private byte[] imageData;
    private ImageFormat3 imageFormat;
    private readonly bool drawImage;
    private readonly IGraphicsContext graphicsContext;
    /// <summary>
    /// ResolveRange returns these two bounds unchanged, whatever value it is given.
    /// </summary>
    private readonly float? minimum;
    private readonly float? maximum;
    /// <summary>
    /// Added to width for the horizontal shift and used alone for the vertical shift of the
    /// laid-out content.
    /// </summary>
    private float offset;

    /// <summary>
    /// The four-argument constructor runs first. Then style becomes the only child of a Canvas-kind
    /// node built from properties.
    /// </summary>
    public PageSprite(HtmlImageElement element, IPropertySet properties, IStyleSettings style, ParserState5 state, bool firstOption, bool secondOption) : this(element, properties, firstOption, secondOption)
    {
        ElementNode5.ChildList children = new ElementNode5.ChildList();
        children.Add(style);
        content = ElementFactory10.ConvertToKind(NodeKind8.Canvas, properties, children, state);
        // The post-processed node replaces the converted one; readonly content can only be
        // reassigned here in the constructor.
        content = HtmlConverter.ApplyPostProcessing(content, state);
        TextRunBuilder builder = new TextRunBuilder();
        // Visits the final content tree; the builder itself is not kept afterwards.
        builder.Visit(content);
    }

    public override void RenderPrimitive(TextLayoutEngine3 engine, IPropertySet parent, TreeNode7 node, float available, IPropertySet container, bool flag, List<SpriteDecorator> first, List<SpriteDecorator> second, List<SpriteDecorator> third)
    {
        // Without content there is nothing to lay out, so layoutResult keeps its previous value.
        if (content == null) return;

        content.Vertical(CssValue.None);
        content.Style().dxxq(parent.Front());
        // The available width is ignored and positive infinity is passed instead. Only the first
        // item of the returned tuple is kept.
        layoutResult = FlowLayout2.LayoutWithBreak(engine, content, CssValue.None, float.PositiveInfinity, node, container, flag, first, second, third).Item1;
    }

    public override void DrawWithOptions(PageRenderer4 renderer, IPrintSession session, float x, float y, RenderOptions9 options, bool flag, TextLayoutEngine3 engine)
    {
        // The image is painted at the origin, sized width by height, before the content, so the
        // content is drawn over it.
        if (drawImage && imageData != null) renderer.DrawImage(imageData, imageFormat,
            new RectangleF(0f, 0f, width, height));

        if (content != null)
        {
            // With width 100 and offset 4, the layout is shifted by (104, 4). A width of zero or
            // less skips the shift entirely.
            if (width > 0f) layoutResult.Translate(width + offset, offset);

            LayoutBuilder.LayoutNode layoutNode = LayoutBuilder.LayoutNode.CreateNode(layoutResult, 1);
            renderer.bipn(layoutNode, flag, engine);
        }
    }

    public override Tuple<float?, float?> ResolveRange(float value)
    {
        return Tuple.Create(minimum, maximum);
    }
}

internal sealed class StyleBundle
{
    private BorderSettings baseStyle;
    private BorderSettings hoverStyle;
    private BorderSettings pressedStyle;
    private BorderSettings disabledStyle;
    private bool enabled;
    private CssLength4 bounds;
    private CssLength4 paddedBounds;
    private CssLength4 marginBounds;
    private CssLength4 borderBounds;
    private CssLength4 contentBounds;

    /// <summary>
    /// The three state styles start as separate clones of the base style. The bundle starts
    /// disabled, and all five lengths start at zero pixels.
    /// </summary>
    public StyleBundle()
    {
        this.baseStyle = new BorderSettings();
        this.hoverStyle = (BorderSettings)this.baseStyle.Clone();
        this.pressedStyle = (BorderSettings)this.baseStyle.Clone();
        this.disabledStyle = (BorderSettings)this.baseStyle.Clone();
        this.enabled = false;
        this.bounds = new CssLength4(0f, LengthUnit.Pixels);
        this.paddedBounds = new CssLength4(0f, LengthUnit.Pixels);
        this.marginBounds = new CssLength4(0f, LengthUnit.Pixels);
        this.borderBounds = new CssLength4(0f, LengthUnit.Pixels);
        this.contentBounds = new CssLength4(0f, LengthUnit.Pixels);
    }

    public BorderSettings GetBaseStyle()
    {
        return baseStyle;
    }
    /// <summary>
    /// Every setter in this class except SetEnabled passes its value and the same message argument
    /// to ArgumentValidator before storing it.
    /// </summary>
    public void SetBaseStyle(BorderSettings value) { ArgumentValidator.efdm(value, StringDecoder2.GetString(1580704460)); baseStyle = value; }

    public BorderSettings GetHoverStyle()
    {
        return hoverStyle;
    }
    public void SetHoverStyle(BorderSettings value) { ArgumentValidator.efdm(value, StringDecoder2.GetString(1580704460)); hoverStyle = value; }

    public BorderSettings GetPressedStyle()
    {
        return pressedStyle;
    }
    public void SetPressedStyle(BorderSettings value) { ArgumentValidator.efdm(value, StringDecoder2.GetString(1580704460)); pressedStyle = value; }

    public BorderSettings GetDisabledStyle()
    {
        return disabledStyle;
    }
    public void SetDisabledStyle(BorderSettings value) { ArgumentValidator.efdm(value, StringDecoder2.GetString(1580704460)); disabledStyle = value; }

    public bool IsEnabled()
    {
        return enabled;
    }
    public void SetEnabled(bool value) { enabled = value; }

    public CssLength4 GetBounds()
    {
        return bounds;
    }
    /// <summary>
    /// Resets the padded, margin, border and content lengths to new copies of value's number, unit,
    /// auto and inherit flags. Call it before the individual setters: SetBounds(10px) followed by
    /// SetMarginBounds(2px) leaves margin at 2px and the other three at 10px, while the reverse
    /// order loses the 2px.
    /// </summary>
    public void SetBounds(CssLength4 value)
    {
        ArgumentValidator.efdm(value, StringDecoder2.GetString(1580704460));
        this.bounds = value;
        this.paddedBounds = new CssLength4(value.GetValue(), value.GetUnit(), value.GetAuto(), value.GetInherit());
        this.marginBounds = new CssLength4(value.GetValue(), value.GetUnit(), value.GetAuto(), value.GetInherit());
        this.borderBounds = new CssLength4(value.GetValue(), value.GetUnit(), value.GetAuto(), value.GetInherit());
        this.contentBounds = new CssLength4(value.GetValue(), value.GetUnit(), value.GetAuto(), value.GetInherit());
    }

    public CssLength4 GetPaddedBounds()
    {
        return paddedBounds;
    }
    public void SetPaddedBounds(CssLength4 value) { ArgumentValidator.efdm(value, StringDecoder2.GetString(1580704460)); paddedBounds = value; }

    public CssLength4 GetMarginBounds()
    {
        return marginBounds;
    }
    public void SetMarginBounds(CssLength4 value) { ArgumentValidator.efdm(value, StringDecoder2.GetString(1580704460)); marginBounds = value; }

    public CssLength4 GetBorderBounds()
    {
        return borderBounds;
    }
    public void SetBorderBounds(CssLength4 value) { ArgumentValidator.efdm(value, StringDecoder2.GetString(1580704460)); borderBounds = value; }

    public CssLength4 GetContentBounds()
    {
        return contentBounds;
    }
    public void SetContentBounds(CssLength4 value) { ArgumentValidator.efdm(value, StringDecoder2.GetString(1580704460)); contentBounds = value; }
}

/// <summary>
/// Public getters read the fields, but only code in the same assembly can fill them through the
/// internal setters.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Public)]
internal sealed class ErrorDetails
{
    private string code;
    private string source;
    private string category;
    private string message;
    private string hint;
    private int? lineNumber;

    public string GetCode()
    {
        return code;
    }
    internal void SetCode(string value) { this.code = value; }

    public string GetSource()
    {
        return source;
    }
    internal void SetSource(string value) { this.source = value; }

    public string GetCategory()
    {
        return category;
    }
    internal void SetCategory(string value) { this.category = value; }

    public string GetMessage()
    {
        return message;
    }
    internal void SetMessage(string value) { this.message = value; }

    public string GetHint()
    {
        return hint;
    }
    internal void SetHint(string value) { this.hint = value; }

    public int? GetLineNumber()
    {
        return lineNumber;
    }
    internal void SetLineNumber(int? value) { this.lineNumber = value; }

    /// <summary>
    /// Formats the code, source and line number through a decoded format string. A missing line
    /// number is formatted as 0.
    /// </summary>
    public override string ToString()
    {
        string format = StringDecoder2.GetString(1580291499);
        return string.Format(format, (object)GetCode(), (object)GetSource(), (object)GetLineNumber().GetValueOrDefault());
    }
}

internal sealed class CutWrapper : Value2, ITimingValues
{
    private CutWrapper(Value2 value)
    {
        // The explicit cast throws InvalidCastException when the value is not an InternedKey.
        key = (InternedKey)(object)value;
    }

    /// <summary>
    /// One gate is shared by every wrapper that Wrap creates.
    /// </summary>
    private static PermissionGate gate = new PermissionGate();
    public static CutWrapper Wrap(Value2 value)
    {
        // The constructor is private, so this is the only way to create a wrapper. The new
        // instance passes through the gate and is cast back to CutWrapper.
        return (CutWrapper)gate.Filter(new CutWrapper((InternedKey)(object)value));
    }

    private InternedKey key;

    /// <summary>
    /// Reports the wrapped key's id.
    /// </summary>
    public override int GetCount()
    {
        return key.GetId();
    }
    public override string __n0e0ca680fc98242befd8ef07()
    {
        return key.ToString();
    }
    public override object GetRawValue()
    {
        return key.GetValue();
    }
    /// <summary>
    /// Reference identity short-circuits. Otherwise equality depends only on the two wrapped keys
    /// as judged by EqualityHelper.
    /// </summary>
    public override bool Equals(object obj)
    {
        if ((object)this == obj) return true;
        CutWrapper other = obj as CutWrapper;
        if (other == null) return false;
        return EqualityHelper.ObjectsEqual((object)key, (object)other.key);
    }
    public override int GetHashCode()
    {
        return key.GetHashCode();
    }
    /// <summary>
    /// The ITimingValues members return fixed values: index 0, always ready, scales of 0 and slots
    /// of 0. SetLevel ignores its argument.
    /// </summary>
    public int GetDefaultIndex() { return 0; }
    public bool IsReady() { return true; }
    public void SetLevel(int level) { }
    public double MeasureScale(Argument2 argument) => default(double);
    public int GetSlot(Argument2 argument) { return 0; }
    public int GetSlot() { return 0; }
    public double MeasureScale() => 0;
    /// <summary>
    /// The wrapper serves as its own ITimingValues view.
    /// </summary>
    public override ITimingValues AsWrapper()
    {
        return this;
    }
}

/// <summary>
/// Overrides only the node kind, reporting Page, and the reversed flag, reporting true. Everything
/// else comes from ResponsiveLayout.
/// </summary>
internal sealed class PageKindProvider : ResponsiveLayout, iij, ITableData, IContentWriter, IPropertySet, IDisposable
{
    public override NodeKind8 Font() { return NodeKind8.Page; }
    public override bool IsReversed() { return true; }
}
