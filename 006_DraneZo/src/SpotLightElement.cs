/*
 * Exposes the eight numeric attributes of an SVG spotlight filter element as scriptable animated
 * numbers. Each attribute is backed by a readonly FloatTransition that the constructor binds to
 * this element and to a decoded attribute name. Each property returns that transition's
 * GetTypedValue. The class attributes mark it scriptable, tag it with its DOM interface name,
 * limit its scope to filters, and make it visible to COM.
 */
using System.Text;

[Scriptable]
[Tag("SVGFESpotLightElement")]
[Scope(ElementKind.Filter)]
[System.Runtime.InteropServices.ComVisible(true)]
sealed class SpotLightElement : SvgElement
{
    readonly FloatTransition x;
    readonly FloatTransition y;
    readonly FloatTransition z;
    readonly FloatTransition pointsAtX;
    readonly FloatTransition pointsAtY;
    readonly FloatTransition pointsAtZ;
    readonly FloatTransition specularExponent;
    readonly FloatTransition limitingConeAngle;

    /// <summary>
    /// The transitions are created once here and never reassigned, so each property always reads
    /// the same transition object for the element's lifetime.
    /// </summary>
    internal SpotLightElement(QualifiedName name, DomDocument document) : base(name, document)
    {
        x = new FloatTransition(this, StringDecoder2.GetString(1580719855));
        y = new FloatTransition(this, StringDecoder2.GetString(1580719866));
        z = new FloatTransition(this, StringDecoder2.GetString(1580565699));
        pointsAtX = new FloatTransition(this, StringDecoder2.GetString(1580391920));
        pointsAtY = new FloatTransition(this, StringDecoder2.GetString(1580391808));
        pointsAtZ = new FloatTransition(this, StringDecoder2.GetString(1580391824));
        // Only specularExponent and limitingConeAngle receive a second decoded argument; the six
        // coordinates use the single-name constructor.
        specularExponent = new FloatTransition(this, StringDecoder2.GetString(1580391915), StringDecoder2.GetString(1580726572));
        limitingConeAngle = new FloatTransition(this, StringDecoder2.GetString(1580391840), StringDecoder2.GetString(1580663417));

    }

    /// <summary>
    /// The Tag values give the script-facing names, which are plain strings, unlike the decoded
    /// attribute names passed to the transitions.
    /// </summary>
    [Tag("x")]
    public AnimatedNumber X
    {
        get
        {
            return x.GetTypedValue();
        }
    }


    [Tag("y")]
    public AnimatedNumber Y
    {
        get
        {
            return y.GetTypedValue();
        }
    }

    [Tag("z")]
    public AnimatedNumber Z
    {
        get
        {
            return z.GetTypedValue();
        }
    }
    [Tag("pointsAtX")]
    public AnimatedNumber PointsAtX
    {
        get
        {
            return pointsAtX.GetTypedValue();
        }
    }
    [Tag("pointsAtY")]
    public AnimatedNumber PointsAtY
    {
        get
        {
            return pointsAtY.GetTypedValue();
        }
    }
    [Tag("pointsAtZ")]
    public AnimatedNumber PointsAtZ
    {
        get
        {
            return pointsAtZ.GetTypedValue();
        }
    }
    [Tag("specularExponent")]
    public AnimatedNumber SpecularExponent
    {
        get
        {
            return specularExponent.GetTypedValue();
        }
    }
    [Tag("limitingConeAngle")]
    public AnimatedNumber LimitingConeAngle
    {
        get
        {
            return limitingConeAngle.GetTypedValue();
        }
    }

}
