/// <summary>
/// Exposes href, filterUnits, primitiveUnits, x, y, width and height as animated values bound to
/// this element. Each getter builds its backing object on first access, passing this element and
/// decoded strings, then returns that object's GetTypedValue(). The object is kept in its field, so
/// later reads reuse it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGFilterElement")]
[Scope(ElementKind.Discardable)]
internal sealed class SvgFilterElement : SvgElement, IHyperlinkElement, IElementLink
{
    /// <summary>
    /// Every backing field stays null until its getter is first read, so an unread property never
    /// allocates anything.
    /// </summary>
    private AnimatedStringValue href;
    private NameIndexTable filterUnits;
    private NameIndexTable primitiveUnits;
    private AnimatedLength x;
    private AnimatedLength y;
    private AnimatedLength width;
    private AnimatedLength height;

    public SvgAnimatedString Href
    {
        get
        {
            if (href == null)
                href = new AnimatedStringValue(this, StringDecoder2.GetString(1580670134), null, StringDecoder2.GetString(1580336679));
            return href.GetTypedValue();
        }
    }

    [Tag("filterUnits")]
    public BlendMode5 FilterUnits
    {
        get
        {
            if (filterUnits == null)
                filterUnits = new NameIndexTable(this, StringDecoder2.GetString(1580392303), StringDecoder2.GetString(1580337004));
            return filterUnits.GetTypedValue();
        }
    }

    [Tag("primitiveUnits")]
    public BlendMode5 PrimitiveUnits
    {
        get
        {
            if (primitiveUnits == null)
                primitiveUnits = new NameIndexTable(this, StringDecoder2.GetString(1580392313), StringDecoder2.GetString(1580336174));
            return primitiveUnits.GetTypedValue();
        }
    }

    [Tag("x")]
    public LengthBinder X
    {
        get
        {
            if (x == null)
                x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580335302));
            return x.GetTypedValue();
        }
    }

    [Tag("y")]
    public LengthBinder Y
    {
        get
        {
            if (y == null)
                y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580335302));
            return y.GetTypedValue();
        }
    }

    [Tag("width")]
    public LengthBinder Width
    {
        get
        {
            if (width == null)
                width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580335323));
            return width.GetTypedValue();
        }
    }

    [Tag("height")]
    public LengthBinder Height
    {
        get
        {
            if (height == null)
                height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580335323));
            return height.GetTypedValue();
        }
    }
}
