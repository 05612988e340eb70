/// <summary>
/// Seven brush styles, numbered 0 to 6 in declaration order, so default(BrushKind) is Solid.
/// </summary>
internal enum BrushKind
{
    Solid,
    Hatch,
    Texture,
    LinearGradient,
    RadialGradient,
    PathGradient,
    Tiling
}
