/// <summary>
/// Defines the 'vertical-align' property possible values.
/// </summary>
internal enum VerticalAlignment2 : int
{
    /// <summary>
    /// Align inside the container is not specified.
    /// </summary>
    Automatic = 0,

    /// <summary>
    /// Align the element's top side with the parent top side.
    /// </summary>
    Top = 1,

    /// <summary>
    /// Center the element vertically inside the parent.
    /// </summary>
    Center = 2,

    /// <summary>
    /// Align the element's baseline with the parent's baseline).
    /// </summary>
    Baseline = 3,

    /// <summary>
    /// Align the element's bottom side with the parent bottom side.
    /// </summary>
    Bottom = 4,
}
