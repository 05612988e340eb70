/*
 * Exposes an SVG image element's x, y, width, height, preserveAspectRatio and href to script as
 * animated values. Each getter builds its wrapper on first read, bound to this element and, for
 * most, to an attribute name from StringDecoder2. The wrapper is kept in a field, so this read and
 * every later read return the typed value of the same instance.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGImageElement")]
[Scope(ElementKind.go)]
internal sealed class ImageElement3 : SvgGraphicsElement, IHyperlinkElement
{
    private AnimatedLength x;

    private AnimatedLength y;

    private AnimatedLength width;

    private AnimatedLength height;

    private AspectRatioParser preserveAspectRatio;

    private AnimatedStringValue href;

    [Tag("x")]
    public LengthBinder X
    {
        get
        {
            if (x == null)
            {
                // x, y, width and height are all built with AttributeKind.ajo_; only the decoded
                // attribute name differs between them.
                x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), AttributeKind.ajo_);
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
                y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), AttributeKind.ajo_);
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
                width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), AttributeKind.ajo_);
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
                height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), AttributeKind.ajo_);
            }

            return height.GetTypedValue();
        }
    }

    [Tag("preserveAspectRatio")]
    public AnimatedPreserveAspectRatio PreserveAspectRatio
    {
        get
        {
            if (preserveAspectRatio == null)
            {
                // Unlike the length wrappers, this parser is given only the element, with no
                // attribute name passed here.
                preserveAspectRatio = new AspectRatioParser(this);
            }

            return preserveAspectRatio.GetTypedValue();
        }
    }

    public SvgAnimatedString Href
    {
        get
        {
            if (href == null)
            {
                // Two decoded strings are passed with string.Empty between them.
                href = new AnimatedStringValue(this, StringDecoder2.GetString(1580670134), string.Empty, StringDecoder2.GetString(1580336679));
            }

            return href.GetTypedValue();
        }
    }
}
