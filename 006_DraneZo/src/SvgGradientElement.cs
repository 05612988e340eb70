/*
 * Exposes the attributes of an SVG gradient element to script as typed properties. Each property
 * builds its attribute wrapper on first read, keeps it in a field, and returns that wrapper's
 * typed value on every later read.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGGradientElement")]
[Scope(ElementKind.Interface)]
internal class SvgGradientElement : SvgElement, IHyperlinkElement, IElementLink
{
    private AnimatedStringValue _href;
    private NameIndexTable _gradientUnits;
    private TransformAttribute _gradientTransform;
    private KnownCodeTable _spreadMethod;

    public SvgAnimatedString Href
    {
        get
        {
            // Because the wrapper is created lazily, an element whose href is never read holds no
            // wrapper for it.
            if (_href == null)
            {
                _href = new AnimatedStringValue(this, StringDecoder2.GetString(1580670134), null, StringDecoder2.GetString(1580336679));
            }
            return _href.GetTypedValue();
        }
    }

    [Tag("gradientUnits")]
    public BlendMode5 GradientUnits
    {
        get
        {
            if (_gradientUnits == null)
            {
                _gradientUnits = new NameIndexTable(this, StringDecoder2.GetString(1580392016), StringDecoder2.GetString(1580337004));
            }
            return _gradientUnits.GetTypedValue();
        }
    }

    [Tag("gradientTransform")]
    public CombinedMap GradientTransform
    {
        get
        {
            if (_gradientTransform == null)
            {
                _gradientTransform = new TransformAttribute(this, StringDecoder2.GetString(1580392060));
            }
            return _gradientTransform.GetTypedValue();
        }
    }

    [Tag("spreadMethod")]
    public BlendMode5 SpreadMethod
    {
        get
        {
            if (_spreadMethod == null)
            {
                // Unlike the other wrappers, this one is built from the element alone, with no
                // attribute name passed in.
                _spreadMethod = new KnownCodeTable(this);
            }
            return _spreadMethod.GetTypedValue();
        }
    }
}
