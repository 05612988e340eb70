[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGAnimatedAngle")]
[Scope(ElementKind.Svg)]
internal sealed partial class SVGAnimatedAngle : AnimatedValue<SvgAngle>
{
    /// <summary>
    /// Builds a separate instance from the given angle and function and leaves this one unchanged.
    /// </summary>
    internal override object CloneWith(SvgAngle a, System.Func<SvgAngle, SvgAngle> b)
    {
        SVGAnimatedAngle e = new SVGAnimatedAngle(a, b);

        return e;
    }

    /// <summary>
    /// The text form comes from the serializer registered for SVGAnimatedAngle.
    /// </summary>
    public override string ToString()
    {
        string b = SerializerRegistry.Serialize<SVGAnimatedAngle>(this);

        return b;
    }
}
