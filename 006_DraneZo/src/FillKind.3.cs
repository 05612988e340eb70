/// <summary>
/// Seven fill kinds, numbered 0 to 6: solid, hatch, texture, three gradient forms, then tiling.
/// </summary>
internal enum FillKind
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    RadialGradient = 4,
    PathGradient = 5,
    Tiling = 6,
}
