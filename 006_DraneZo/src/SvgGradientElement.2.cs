// File: SvgGradientElement.cs
using System.Runtime.InteropServices;

/// <summary>
/// Each property creates its backing attribute object on first read and reuses it afterwards, so
/// the arguments given at that first creation hold for the element's lifetime.
/// </summary>
[ComVisible(true)]
[Scriptable]
[DomName("SVGGradientElement")]
[Priority(PriorityLevel.Normal)]
internal class SvgGradientElement : SvgElement, IUriReference, IGradientSource
{
    private AttributeValue3 href;
    private TokenTypeMap gradientUnits;
    private TransformListAttribute gradientTransform;
    private SpreadMethodAttribute spreadMethod;

    public AnimatedString Href
    {
        get
        {
            // Created with this element, a table name, a null argument and a second table string.
            if (href == null)
            {
                href = new AttributeValue3(this, StringTable5.Lookup(-844710528), null, StringTable5.Lookup(-844916108));
            }

            return href.GetValue();
        }
    }

    [DomName("gradientUnits")]
    public AdjustValue GradientUnits
    {
        get
        {
            if (gradientUnits == null)
            {
                // Created with an attribute name and a second string, both from the string table.
                gradientUnits = new TokenTypeMap(this, StringTable5.Lookup(-844926559), StringTable5.Lookup(-844916563));
            }

            return gradientUnits.GetValue();
        }
    }

    [DomName("gradientTransform")]
    public AnimatedLength4 GradientTransform
    {
        get
        {
            if (gradientTransform == null)
            {
                // Built with only the table name; GetValue is read from the same instance on every
                // access.
                gradientTransform = new TransformListAttribute(this, StringTable5.Lookup(-844926531));
            }

            return gradientTransform.GetValue();
        }
    }

    [DomName("spreadMethod")]
    public AdjustValue SpreadMethod
    {
        get
        {
            if (spreadMethod == null)
            {
                spreadMethod = new SpreadMethodAttribute(this);
            }

            return spreadMethod.GetValue();
        }
    }
}
