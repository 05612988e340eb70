/// <summary>
/// Specifies how the interior of a closed shape is filled.
/// </summary>
internal enum BrushType
{
    /// <summary>
    /// Specifies a solid fill.
    /// </summary>
    Solid,

    /// <summary>
    /// Specifies a hatch fill.
    /// </summary>
    Hatch,

    /// <summary>
    /// Specifies a bitmap texture fill.
    /// </summary>
    Texture,

    /// <summary>
    /// Specifies a linear gradient fill.
    /// </summary>
    LinearGradient,

    /// <summary>
    /// Specifies a path gradient fill.
    /// </summary>
    PathGradient
}
