/// <summary>
/// Seven kinds of brush fill, numbered from Solid as zero to Tiling as six.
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
