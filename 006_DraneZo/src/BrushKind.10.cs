/// <summary>
/// Lists brush kinds with explicit values 0 through 6, so the enum's default value of zero is
/// Solid.
/// </summary>
enum BrushKind
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    RadialGradient = 4,
    PathGradient = 5,
    Tiling = 6
}
