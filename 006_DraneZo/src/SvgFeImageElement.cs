/*
 * Exposes an SVG feImage filter primitive to script. Each attribute (href, x, y, width, height,
 * result, preserveAspectRatio) lives in an animated value object that the constructor creates with
 * this element as owner. Every public property returns that object's GetTypedValue() result, and
 * the element keeps no other state.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGFEImageElement")]
[Scope(ElementKind.FilterPrimitive)]
internal sealed class SvgFeImageElement : SvgElement, IHyperlinkElement, ISvgFilterPrimitive
{
    private readonly AnimatedStringValue href;

    private readonly AnimatedLength x;

    private readonly AnimatedLength y;

    private readonly AnimatedLength width;

    private readonly AnimatedLength height;

    private readonly AnimatedStringValue result;

    private readonly AspectRatioParser preserveAspectRatio;

    /// <summary>
    /// x and y share one default argument, as do width and height; result is given only its
    /// attribute name, and href also takes a null argument.
    /// </summary>
    internal SvgFeImageElement(QualifiedName name, DomDocument document) : base(name, document)
    {
        this.href = new AnimatedStringValue(this, StringDecoder2.GetString(1580670134), null, StringDecoder2.GetString(1580336679));
        this.x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580681014));
        this.y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580681014));
        this.width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873));
        this.height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873));
        this.result = new AnimatedStringValue(this, StringDecoder2.GetString(1580435231));
        this.preserveAspectRatio = new AspectRatioParser(this);
    }

    public SvgAnimatedString Href
    {
        get { return this.href.GetTypedValue(); }
    }

    public LengthBinder X
    {
        get { return this.x.GetTypedValue(); }
    }

    public LengthBinder Y
    {
        get { return this.y.GetTypedValue(); }
    }

    public LengthBinder Width
    {
        get { return this.width.GetTypedValue(); }
    }

    public LengthBinder Height
    {
        get { return this.height.GetTypedValue(); }
    }

    public SvgAnimatedString Result
    {
        get { return this.result.GetTypedValue(); }
    }

    [Tag("preserveAspectRatio")]
    public AnimatedPreserveAspectRatio PreserveAspectRatio
    {
        get { return this.preserveAspectRatio.GetTypedValue(); }
    }
}
