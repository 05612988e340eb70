using System.Runtime.InteropServices;

/// <summary>
/// Each geometry attribute is created on first read and then reused, so an attribute nobody reads
/// never gets an object.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("SVGRadialGradientElement")]
[Scope(ElementKind.IGnoreConstruct)]
internal sealed class RadialGradientElement : SvgGradientElement
{
    /// <summary>
    /// The Cx property.
    /// </summary> 
    private AnimatedLength cx;

    /// <summary>
    /// The Cy property. 
    /// </summary>
    private AnimatedLength cy;

    /// <summary>
    /// The R property. 
    /// </summary>
    private AnimatedLength r;

    /// <summary>
    /// The Fx property.
    /// </summary>
    private AnimatedLength fx;

    /// <summary>
    /// The Fy property. 
    /// </summary> 
    private AnimatedLength fy;

    /// <summary>
    /// The Fr property.
    /// </summary>
    private AnimatedLength fr;

    /// <summary> 
    /// Gets a value of the cx property.
    /// </summary>
    /// <value>The cx property.</value>
    [Tag("cx")]
    public LengthBinder Cx
    {
        get
        {
            // Lazy creation; the first read ties the attribute to this element under its name and
            // default.
            if (cx == null)
            {
                // cx, cy and r share one default, while fx and fy use another and fr uses a third.
                cx = new AnimatedLength(this, StringDecoder2.GetString(1580377695), StringDecoder2.GetString(1580335340));
            }

            return cx.GetTypedValue();
        }
    }

    /// <summary> 
    /// Gets a value of the cy property. 
    /// </summary> 
    /// <value>The cy property.</value>
    [Tag("cy")]
    public LengthBinder Cy
    {
        get
        {
            if (cy == null)
            {
                cy = new AnimatedLength(this, StringDecoder2.GetString(1580630770), StringDecoder2.GetString(1580335340));
            }

            return cy.GetTypedValue();
        }
    }

    /// <summary>
    /// Gets a value of the r property.
    /// </summary> 
    /// <value>The r property.</value>
    [Tag("r")]
    public LengthBinder R
    {
        get
        {
            if (r == null)
            {
                r = new AnimatedLength(this, StringDecoder2.GetString(1580717644), StringDecoder2.GetString(1580335340));
            }

            return r.GetTypedValue();
        }
    }

    /// <summary> 
    /// Gets a value of the fx property. 
    /// </summary> 
    /// <value>The fx property.</value>
    [Tag("fx")]
    public LengthBinder Fx
    {
        get
        {
            if (fx == null)
            {
                // The focal point uses its own default and not the one shared by cx, cy and r.
                fx = new AnimatedLength(this, StringDecoder2.GetString(1580346370), StringDecoder2.GetString(1580706923));
            }

            return fx.GetTypedValue();
        }
    }

    /// <summary> 
    /// Gets a value of the fy property.
    /// </summary> 
    /// <value>The fy property.</value>
    [Tag("fy")]
    public LengthBinder Fy
    {
        get
        {
            if (fy == null)
            {
                fy = new AnimatedLength(this, StringDecoder2.GetString(1580645214), StringDecoder2.GetString(1580706923));
            }

            return fy.GetTypedValue();
        }
    }

    /// <summary> 
    /// Gets a value of the fr property. 
    /// </summary>
    /// <value>The fr property.</value>
    [Tag("fr")]
    public LengthBinder Fr
    {
        get
        {
            if (fr == null)
            {
                // fr has a default of its own, different from both the centre group and the focal
                // group.
                fr = new AnimatedLength(this, StringDecoder2.GetString(1580644529), StringDecoder2.GetString(1580681014));
            }

            return fr.GetTypedValue();
        }
    }
}
