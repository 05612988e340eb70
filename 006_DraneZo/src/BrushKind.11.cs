/// <summary>
/// Lists seven brush kinds, from solid fill through three gradients to tiling.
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
