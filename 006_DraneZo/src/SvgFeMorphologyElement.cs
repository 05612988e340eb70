/*
 * A script-visible DOM element for the SVG feMorphology filter primitive that also declares
 * ISvgPrimitiveAttributes. The constructor binds one attribute object per property to this
 * element, and each getter forwards to its attribute object. RadiusX and RadiusY both come from
 * the single RadiusAttribute, one getter per axis.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGFEMorphologyElement")]
[Priority(PriorityLevel.Standard)]
internal sealed class SvgFeMorphologyElement : SvgElement, ISvgPrimitiveAttributes
{
    private readonly AnimatedLength2 x;
    private readonly AnimatedLength2 y;
    private readonly AnimatedLength2 width;
    private readonly AnimatedLength2 height;
    private readonly AttributeValue3 result;
    private readonly AttributeValue3 in1;
    private readonly OperatorAttribute operatorAttribute;
    private readonly RadiusAttribute radius;

    internal SvgFeMorphologyElement(ElementContext2 context, DocumentContext document)
        : base(context, document)
    {
        // x and y share one second looked-up string, and width and height share a different one.
        this.x = new AnimatedLength2(this, StringTable5.Lookup(-844726322), StringTable5.Lookup(-844703343));
        this.y = new AnimatedLength2(this, StringTable5.Lookup(-844726311), StringTable5.Lookup(-844703343));
        this.width = new AnimatedLength2(this, StringTable5.Lookup(-844738425), StringTable5.Lookup(-844745428));
        this.height = new AnimatedLength2(this, StringTable5.Lookup(-844736841), StringTable5.Lookup(-844745428));
        // result and in1 are created with only an attribute name.
        this.result = new AttributeValue3(this, StringTable5.Lookup(-845014896));
        this.in1 = new AttributeValue3(this, StringTable5.Lookup(-844740166));
        // The operator and radius attribute objects take only the element, so no names are passed
        // to them here.
        this.operatorAttribute = new OperatorAttribute(this);
        this.radius = new RadiusAttribute(this);
    }

    /// <summary>
    /// X, Y, Width, Height and Result have no DomName attribute, unlike the properties after them.
    /// </summary>
    public LengthValue4 X
    {
        get { return this.x.GetValue(); }
    }

    public LengthValue4 Y
    {
        get { return this.y.GetValue(); }
    }

    public LengthValue4 Width
    {
        get { return this.width.GetValue(); }
    }

    public LengthValue4 Height
    {
        get { return this.height.GetValue(); }
    }

    public AnimatedString Result
    {
        get { return this.result.GetValue(); }
    }

    [DomName("in1")]
    public AnimatedString In1
    {
        get { return this.in1.GetValue(); }
    }

    [DomName("operator")]
    public AdjustValue Operator
    {
        get { return this.operatorAttribute.GetValue(); }
    }

    /// <summary>
    /// RadiusX and RadiusY read from the same RadiusAttribute, one value for each axis.
    /// </summary>
    [DomName("radiusX")]
    public AnimatedLength3 RadiusX
    {
        get { return this.radius.GetRadiusX(); }
    }

    [DomName("radiusY")]
    public AnimatedLength3 RadiusY
    {
        get { return this.radius.GetRadiusY(); }
    }
}
