/// <summary>
/// Numbers seven brush kinds from 0 to 6, from solid through tiling.
/// </summary>
internal enum BrushKind : int { Solid = 0, Hatch = 1, Texture = 2, LinearGradient = 3, RadialGradient = 4, PathGradient = 5, Tiling = 6, }
