/// <summary>
/// Values are implicit, from Automatic at 0 through Bottom at 4, in declaration order.
/// </summary>
internal enum VerticalAlignment2 : int
{
    /// <summary>
    /// Automatic aligment.
    /// </summary>
    Automatic,
    /// <summary>
    /// Align to top.
    /// </summary>
    Top,
    /// <summary>
    /// Align to center.
    /// </summary>
    Center,
    /// <summary>
    /// Align to baseline.
    /// </summary>
    Baseline,
    /// <summary>
    /// Align to bottom.
    /// </summary>
    Bottom
}
