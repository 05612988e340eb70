/// <summary>
/// Names five fill kinds with explicit values zero through four, so the default value is Solid.
/// </summary>
internal enum FillKind2
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    PathGradient = 4
}
