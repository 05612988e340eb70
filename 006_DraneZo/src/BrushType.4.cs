/// <summary>
/// Seven brush kinds with values 0 to 6, from Solid to Tiling, in declaration order.
/// </summary>
internal enum BrushType
{
    Solid,
    Hatch,
    Texture,
    LinearGradient,
    RadialGradient,
    PathGradient,
    Tiling,
}
