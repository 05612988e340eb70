/*
 * Exposes the x, y, width and height of an SVG foreignObject element to script, each as a length
 * value backed by an animated length bound to this element.
 */
using System.Runtime.InteropServices;

#nullable enable
[ComVisible(true)]
[Scriptable]
[Tag("SVGForeignObjectElement")]
[Scope(ElementKind.Svg)]
internal sealed class SvgForeignObjectElement : SvgGraphicsElement
{
    private AnimatedLength xLength;
    private AnimatedLength yLength;
    private AnimatedLength widthLength;
    private AnimatedLength heightLength;
    [Tag("x")]
    public LengthBinder X
    {
        get
        {
            // The animated length is created on first access with a decoded attribute name and
            // then reused, so later reads come from the same backing object; the other three
            // getters follow this pattern.
            if (xLength == null) {
                xLength = new AnimatedLength(this, StringDecoder2.GetString(1580719855), AttributeKind.Length);
            }
            return xLength.GetTypedValue();
        }
    }
    [Tag("y")]
    public LengthBinder Y
    {
        get
        {
            if (yLength == null) {
                yLength = new AnimatedLength(this, StringDecoder2.GetString(1580719866), AttributeKind.Length);
            }
            return yLength.GetTypedValue();
        }
    }
    [Tag("width")]
    public LengthBinder Width
    {
        get
        {
            if (widthLength == null) {
                widthLength = new AnimatedLength(this, StringDecoder2.GetString(1580724628), AttributeKind.Length);
            }
            return widthLength.GetTypedValue();
        }
    }
    [Tag("height")]
    public LengthBinder Height
    {
        get
        {
            if (heightLength == null) {
                heightLength = new AnimatedLength(this, StringDecoder2.GetString(1580725828), AttributeKind.Length);
            }
            return heightLength.GetTypedValue();
        }
    }
}
