/// <summary>
/// Names seven brush kinds, from solid fill through hatch, texture, gradients and tiling.
/// </summary>
internal enum BrushKind
{
    Solid,
    Hatch,
    Texture,
    LinearGradient,
    RadialGradient,
    PathGradient,
    Tiling,
}
