/// <summary>
/// Script-visible SVG feComposite filter primitive. The constructor binds one animated wrapper per
/// attribute to this element, each named by a StringDecoder2 string. The read-only properties hand
/// out each wrapper's typed value, so script changes values through those objects rather than
/// through setters. In SVG, k1 to k4 apply with the arithmetic operator, giving result = k1·i1·i2 +
/// k2·i1 + k3·i2 + k4. For example, k2 = k3 = 0.5 with the others at 0 averages in1 and in2.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGFECompositeElement")]
[Scope(ElementKind.Svg)]
internal sealed class SVGFECompositeElement : SvgElement, ISvgFilterPrimitive
{
    /// <summary>
    /// These are created once in the constructor and never replaced, so each property reads from
    /// the same wrapper for the element's whole lifetime.
    /// </summary>
    private readonly AnimatedLength x;
    private readonly AnimatedLength y;
    private readonly AnimatedLength width;
    private readonly AnimatedLength height;
    private readonly AnimatedStringValue result;
    private readonly AnimatedStringValue in1;
    private readonly AnimatedStringValue in2;
    private readonly FloatTransition k1;
    private readonly FloatTransition k2;
    private readonly FloatTransition k3;
    private readonly FloatTransition k4;
    private readonly NameCodeMap operatorValue;

    internal SVGFECompositeElement(QualifiedName a, DomDocument b)
        : base(a, b)
    {
        // x and y share one second argument and width and height share another, so changing one of
        // those strings affects both members of its pair.
        x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580681014));
        y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580681014));
        width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873));
        height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873));
        // String attributes take only the attribute name.
        result = new AnimatedStringValue(this, StringDecoder2.GetString(1580435231));
        in1 = new AnimatedStringValue(this, StringDecoder2.GetString(1580723035));
        in2 = new AnimatedStringValue(this, StringDecoder2.GetString(1580390038));
        // All four coefficients share the same second argument.
        k1 = new FloatTransition(this, StringDecoder2.GetString(1580388491), StringDecoder2.GetString(1580706923));
        k2 = new FloatTransition(this, StringDecoder2.GetString(1580388482), StringDecoder2.GetString(1580706923));
        k3 = new FloatTransition(this, StringDecoder2.GetString(1580388501), StringDecoder2.GetString(1580706923));
        k4 = new FloatTransition(this, StringDecoder2.GetString(1580388524), StringDecoder2.GetString(1580706923));
        // The operator map is built by SvgOperatorFactory from this element, not from a
        // StringDecoder2 name like the others.
        operatorValue = new SvgOperatorFactory(this);
    }

    public LengthBinder X
    {
        get
        {
            return x.GetTypedValue();
        }
    }

    public LengthBinder Y
    {
        get
        {
            return y.GetTypedValue();
        }
    }

    public LengthBinder Width
    {
        get
        {
            return width.GetTypedValue();
        }
    }

    public LengthBinder Height
    {
        get
        {
            return height.GetTypedValue();
        }
    }

    public SvgAnimatedString Result
    {
        get
        {
            return result.GetTypedValue();
        }
    }

    [Tag("in1")]
    public SvgAnimatedString In1
    {
        get
        {
            return in1.GetTypedValue();
        }
    }

    [Tag("in2")]
    public SvgAnimatedString In2
    {
        get
        {
            return in2.GetTypedValue();
        }
    }

    [Tag("operator")]
    public BlendMode5 Operator
    {
        get
        {
            return operatorValue.GetTypedValue();
        }
    }

    [Tag("k1")]
    public AnimatedNumber K1
    {
        get
        {
            return k1.GetTypedValue();
        }
    }

    [Tag("k2")]
    public AnimatedNumber K2
    {
        get
        {
            return k2.GetTypedValue();
        }
    }

    [Tag("k3")]
    public AnimatedNumber K3
    {
        get
        {
            return k3.GetTypedValue();
        }
    }

    [Tag("k4")]
    public AnimatedNumber K4
    {
        get
        {
            return k4.GetTypedValue();
        }
    }
}
