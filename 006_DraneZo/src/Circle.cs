/// <summary>
/// Mutable circle made of a radius and a centre point, both public fields with no checks on their
/// values.
/// </summary>
internal sealed class Circle
{
    public double Radius;
    public GeometryPoint Center;
}
