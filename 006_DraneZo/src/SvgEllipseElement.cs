/*
 * Exposes an ellipse element's cx, cy, rx and ry attributes to script. Each one goes through an
 * AnimatedLength that is created on first access and then cached in a field.
 */
using System.Runtime.InteropServices;

[Scriptable]
[ComVisible(true)]
[Tag("SVGEllipseElement")]
[Scope((ElementKind)3)]
internal sealed class SvgEllipseElement : SvgPathElement2
{
    private AnimatedLength centerX;

    private AnimatedLength centerY;

    private AnimatedLength radiusX;

    private AnimatedLength radiusY;

    [Tag("cx")]
    public LengthBinder Cx
    {
        get
        {
            if (centerX == null)
            {
                // Created lazily, so an element whose cx is never read never allocates one. Later
                // reads reuse it and return whatever GetTypedValue gives.
                centerX = new AnimatedLength(this, "cx", (AttributeKind)1);
            }
            return centerX.GetTypedValue();
        }
    }

    [Tag("cy")]
    public LengthBinder Cy
    {
        get
        {
            if (centerY == null)
            {
                centerY = new AnimatedLength(this, "cy", (AttributeKind)1);
            }
            return centerY.GetTypedValue();
        }
    }

    [Tag("rx")]
    public LengthBinder Rx
    {
        get
        {
            if (radiusX == null)
            {
                // Same lazy pattern as Cx, and each property keeps its own AnimatedLength bound to
                // its own attribute name.
                radiusX = new AnimatedLength(this, "rx", (AttributeKind)1);
            }
            return radiusX.GetTypedValue();
        }
    }

    [Tag("ry")]
    public LengthBinder Ry
    {
        get
        {
            if (radiusY == null)
            {
                radiusY = new AnimatedLength(this, "ry", (AttributeKind)1);
            }
            return radiusY.GetTypedValue();
        }
    }
}
