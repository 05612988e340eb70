/// <summary>
/// Values are positional starting with Solid at 0, so adding a member anywhere except the end
/// renumbers every member after it.
/// </summary>
internal enum BrushKind
{
    /// <summary>
    /// Solid brush style.
    /// </summary>
    Solid,
    /// <summary>
    /// Hatch brush style.
    /// </summary>
    Hatch,
    /// <summary>
    /// Texture brush style.
    /// </summary>
    Texture,
    /// <summary>
    /// Linear gradient brush style.
    /// </summary>
    LinearGradient,
    /// <summary>
    /// Radial gradient brush style.
    /// </summary>
    RadialGradient,
    /// <summary>
    /// PathGradient brush style.
    /// </summary>
    PathGradient,
    /// <summary>
    /// Tiling pattern style.
    /// </summary>
    Tiling
}
