/// <summary>
/// Enumeration of seven fill styles, from solid and hatch through texture and gradients to tiling.
/// </summary>
internal enum FillKind
{
    Solid,
    Hatch,
    Texture,
    LinearGradient,
    RadialGradient,
    PathGradient,
    Tiling
}
