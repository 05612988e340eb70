/*
 * Script-visible SVG text path element with four animated properties. Each property wrapper is
 * created on its first get and then kept in its field, so later reads use the same wrapper and
 * return its current typed value.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGTextPathElement")]
[Scope(ElementKind.Svg)]
internal sealed class SvgTextPath : SvgTextContentElement, IHyperlinkElement
{
    private AnimatedStringValue href;
    private AnimatedLength startOffset;
    private CodeTable3 method;
    private ImageFilterCodes spacing;

    public SvgAnimatedString Href
    {
        get
        {
            if (this.href == null)
            {
                // The wrapper is given a name, null and a second string; it is built only once, on
                // the first read of Href.
                this.href = new AnimatedStringValue(this, StringDecoder2.GetString(1580670134), null, StringDecoder2.GetString(1580336679));
            }
            return this.href.GetTypedValue();
        }
    }

    [Tag("startOffset")]
    public LengthBinder StartOffset
    {
        get
        {
            if (this.startOffset == null)
            {
                this.startOffset = new AnimatedLength(this, StringDecoder2.GetString(1580345906));
            }
            return this.startOffset.GetTypedValue();
        }
    }

    [Tag("method")]
    public BlendMode5 Method
    {
        get
        {
            if (this.method == null)
            {
                this.method = new CodeTable3(this);
            }
            // Method and Spacing both return BlendMode5 but are backed by different wrapper types,
            // CodeTable3 and ImageFilterCodes.
            return this.method.GetTypedValue();
        }
    }

    [Tag("spacing")]
    public BlendMode5 Spacing
    {
        get
        {
            if (this.spacing == null)
            {
                this.spacing = new ImageFilterCodes(this);
            }
            return this.spacing.GetTypedValue();
        }
    }
}
