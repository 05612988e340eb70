/*
 * Represents an SVG flood filter primitive element with animated x, y, width, height and result
 * attributes. The constructor creates each attribute object bound to this element with its decoded
 * name, and the read-only properties return their typed values. x and y are given the same second
 * decoded argument, as are width and height.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGFEFloodElement")]
[Scope(ElementKind.FilterPrimitive)]
internal sealed class SvgFeFloodElement : SvgElement, ISvgFilterPrimitive
{
    private readonly AnimatedLength x;
    private readonly AnimatedLength y;
    private readonly AnimatedLength width;
    private readonly AnimatedLength height;
    private readonly AnimatedStringValue result;

    internal SvgFeFloodElement(QualifiedName name, DomDocument document) : base(name, document)
    {
        x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580681014));
        y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580681014));
        width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873));
        height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873));
        result = new AnimatedStringValue(this, StringDecoder2.GetString(1580435231));
    }

    /// <summary>
    /// Each access asks the AnimatedLength for its typed value; nothing is cached on this element.
    /// </summary>
    public LengthBinder AnimatedX => this.x.GetTypedValue();

    public LengthBinder AnimatedY => this.y.GetTypedValue();

    public LengthBinder Width => this.width.GetTypedValue();

    public LengthBinder Height => this.height.GetTypedValue();

    public SvgAnimatedString Result => this.result.GetTypedValue();
}
