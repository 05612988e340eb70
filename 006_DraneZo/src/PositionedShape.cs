/// <summary>
/// Stores a point given as two or three floats and turns it into a ColorValue whose pattern is a 3D
/// coordinate point.
/// </summary>
internal sealed class PositionedShape : ShapeBase
{
    public PositionedShape(float x, float y)
        : base(ElementKind8.Coordinate3D)
    {
        bbdt = x;
        bbdu = y;
    }

    /// <summary>
    /// Only this overload sets gtvf. The two-argument one leaves it at whatever ShapeBase gives it.
    /// </summary>
    public PositionedShape(float x, float y, float z)
        : base(ElementKind8.Coordinate3D)
    {
        bbdt = x;
        bbdu = y;
        gtvf = z;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ColorValue CreateShape()
    {
        ColorValue color = new ColorValue();
        color.SetColorSpace(BuilderKind.Coordinate3D);
        CoordinatePoint3D point = new CoordinatePoint3D(bbdt, bbdu, gtvf);
        point.__n258242cf81b3fb4a4969e282(AxisKind.X);
        point.__n947f7cb91c239588e239b487(AxisKind.Y);
        point.__n4d0936110f3f22f8e87cb5eb(gtvf);
        // Neither constructor here sets gtvg.
        point.__n576e6323706bfd12a7415dc8(gtvg);
        color.SetPattern(point);
        return color;
    }
}
