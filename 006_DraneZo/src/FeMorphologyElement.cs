/*
 * Exposes a morphology filter primitive to scripts. Each attribute is held in an animated wrapper
 * that the constructor builds once and binds to this element, and each property getter returns
 * that wrapper's current animated value. The x, y, width and height lengths, the result and in1
 * strings, the operator, and the radius pair are all read-only from here. RadiusX and RadiusY both
 * read from one shared radius object rather than from two separate wrappers.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementAttribute]
[BindingName("SVGFEMorphologyElement")]
[ComPolicy(CompatibilityMode.Full)]
internal sealed class FeMorphologyElement : SvgElement, ISvgFilterPrimitive
{
    private readonly AnimatedLength x;

    private readonly AnimatedLength y;

    private readonly AnimatedLength width;

    private readonly AnimatedLength height;

    private readonly AnimatedString result;

    private readonly AnimatedString in1;

    private readonly AnimatedOperator operatorValue;

    private readonly AnimatedRadius radius;

    internal FeMorphologyElement(DocumentContext context, ElementProperties properties)
        : base(context, properties)
    {
        // x and y get the same second table string, and width and height share another, so within
        // each pair only the first argument differs.
        this.x = new AnimatedLength(this, StringTable.Get(-293228700), StringTable.Get(-293271128));
        this.y = new AnimatedLength(this, StringTable.Get(-293228687), StringTable.Get(-293271128));
        this.width = new AnimatedLength(this, StringTable.Get(-293240685), StringTable.Get(-293214906));
        this.height = new AnimatedLength(this, StringTable.Get(-293239101), StringTable.Get(-293214906));
        this.result = new AnimatedString(this, StringTable.Get(-293483486));
        this.in1 = new AnimatedString(this, StringTable.Get(-293234224));
        // The operator and radius wrappers receive only the element, while the length and string
        // wrappers above also receive table strings.
        this.operatorValue = new AnimatedOperator(this);
        this.radius = new AnimatedRadius(this);
    }

    public SvgLength X
    {
        get
        {
            return this.x.GetAnimatedValue();
        }
    }

    public SvgLength Y
    {
        get
        {
            return this.y.GetAnimatedValue();
        }
    }

    public SvgLength Width
    {
        get
        {
            return this.width.GetAnimatedValue();
        }
    }

    public SvgLength Height
    {
        get
        {
            return this.height.GetAnimatedValue();
        }
    }

    public SvgFilterInput Result
    {
        get
        {
            return this.result.GetAnimatedValue();
        }
    }

    [BindingName("in1")]
    public SvgFilterInput In1
    {
        get
        {
            return this.in1.GetAnimatedValue();
        }
    }

    [BindingName("operator")]
    public MorphologyOperator Operator
    {
        get
        {
            return this.operatorValue.GetAnimatedValue();
        }
    }

    [BindingName("radiusX")]
    public SvgNumber RadiusX
    {
        // Reads the horizontal part of the shared radius wrapper; RadiusY below reads the vertical
        // part of the same object.
        get
        {
            return this.radius.GetRadiusX();
        }
    }

    [BindingName("radiusY")]
    public SvgNumber RadiusY
    {
        get
        {
            return this.radius.GetRadiusY();
        }
    }
}
