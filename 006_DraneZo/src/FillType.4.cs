/// <summary>
/// Lists the fill kinds: solid, hatch, texture, three gradient forms (linear, radial and path) and
/// tiling.
/// </summary>
internal enum FillType
{
    Solid,
    Hatch,
    Texture,
    LinearGradient,
    RadialGradient,
    PathGradient,
    Tiling
}
