/*
 * Gives an SVG mpath element an Href property backed by an animated string value that is created
 * on the first read and reused afterwards.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGMPathElement")]
[Scope(ElementKind.Svg)]
internal sealed class SvgMPathElement : SvgElement, IHyperlinkElement
{
    private AnimatedStringValue _hrefProperty;

    /// <summary>
    /// Gets reference to the SVGAnimatedString of the HREF attribute.
    /// </summary>
    public SvgAnimatedString Href
    {
        get
        {
            if (_hrefProperty == null)
            {
                _hrefProperty = new AnimatedStringValue(this, StringDecoder2.GetString(1580670134), (string)null, StringDecoder2.GetString(1580336679));
            }

            // Every read returns the typed value of the one cached property object.
            return _hrefProperty.GetTypedValue();
        }
    }
}
