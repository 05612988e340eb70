/*
 * Exposes an element with three length attributes, x, y and z, each created in the constructor
 * against this element and a looked-up name, and read through its matching property.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Represents interface SVGFEPointLightElement.
/// </summary>
[ComVisibleAttribute(true)]
[Scriptable]
[DomName("SVGFEPointLightElement")]
[Priority(PriorityLevel.High)]
internal sealed class ElementKind21 : SvgElement
{
    private readonly LengthAttribute x;
    private readonly LengthAttribute y;
    private readonly LengthAttribute z;
    /// <summary>
    /// All three attributes exist once construction returns, so the property getters never see a
    /// null field.
    /// </summary>
    internal ElementKind21(ElementContext2 context, DocumentContext document) : base(context, document)
    {
        x = new LengthAttribute(this, StringTable5.Lookup(-844726322));
        y = new LengthAttribute(this, StringTable5.Lookup(-844726311));
        z = new LengthAttribute(this, StringTable5.Lookup(-844883794));
    }

    [DomName("x")]
    public AnimatedLength3 X
    {
        get
        {
            return x.GetValue();
        }
    }

    [DomName("y")]
    public AnimatedLength3 Y
    {
        get
        {
            return y.GetValue();
        }
    }

    [DomName("z")]
    public AnimatedLength3 Z
    {
        get
        {
            return z.GetValue();
        }
    }
}
