/// <summary>
/// Style builder that chains a name and named bounds given as ints or floats.
/// </summary>
internal interface IStyleBuilder : IGraphicsFactory
{
    IStyleBuilder WithName(string p0);
    IStyleBuilder WithBounds(string p0, int p1, int p2, int p3, int p4);
    IStyleBuilder WithBounds(string p0, float p1, float p2, float p3, float p4);
}
