internal enum BrushKind
{
    /// <summary>
    /// Solid, at zero, is also the default value of a BrushKind.
    /// </summary>
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    RadialGradient = 4,
    PathGradient = 5,
    Tiling = 6,
}
