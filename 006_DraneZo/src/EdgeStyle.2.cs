/// <summary>
/// Specifies the line alignment.
/// </summary>
internal enum EdgeStyle : int
{
    /// <summary>
    /// The line is in the center of the theoretical path.
    /// </summary>
    Center,

    /// <summary>
    /// The line is drawn to the inside of the theoretical path.
    /// </summary>
    Inset,

    /// <summary>
    /// The line is drawn to the ouside of the theoretical path.
    /// </summary>
    Outset,

    /// <summary>
    /// The line is drawn to the left of the theoretical path.
    /// </summary>
    Left,

    /// <summary>
    /// The line is drawn to the right of the theoretical path.
    /// </summary>
    Right
}
