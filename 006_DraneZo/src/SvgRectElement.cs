/*
 * Exposes the rectangle's position x and y, size width and height, and corner radii rx and ry to
 * scripting as length binders. Each property builds its AnimatedLength on the first read, tied to
 * this element and a name string with the Length kind. It caches that object in its field and
 * returns its typed value.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGRectElement")]
[Scope(ElementKind.Interface)]
internal sealed class SvgRectElement : SvgPathElement2
{
    private AnimatedLength x;

    private AnimatedLength y;

    private AnimatedLength width;

    private AnimatedLength height;

    private AnimatedLength rx;

    private AnimatedLength ry;

    [Tag("x")]
    public LengthBinder X
    {
        get
        {
            // Later reads reuse the cached object, so every read of X goes through the same
            // AnimatedLength.
            if (x == null)
            {
                x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), AttributeKind.Length);
            }

            return x.GetTypedValue();
        }
    }

    [Tag("y")]
    public LengthBinder Y
    {
        get
        {
            if (y == null)
            {
                y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), AttributeKind.Length);
            }

            return y.GetTypedValue();
        }
    }

    [Tag("width")]
    public LengthBinder Width
    {
        get
        {
            if (width == null)
            {
                width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), AttributeKind.Length);
            }

            return width.GetTypedValue();
        }
    }

    [Tag("height")]
    public LengthBinder Height
    {
        get
        {
            if (height == null)
            {
                height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), AttributeKind.Length);
            }

            return height.GetTypedValue();
        }
    }

    [Tag("rx")]
    public LengthBinder Rx
    {
        get
        {
            if (rx == null)
            {
                // The corner radii use the same Length kind as the position and size properties.
                rx = new AnimatedLength(this, StringDecoder2.GetString(1580378945), AttributeKind.Length);
            }

            return rx.GetTypedValue();
        }
    }

    [Tag("ry")]
    public LengthBinder Ry
    {
        get
        {
            if (ry == null)
            {
                ry = new AnimatedLength(this, StringDecoder2.GetString(1580378968), AttributeKind.Length);
            }

            return ry.GetTypedValue();
        }
    }
}
