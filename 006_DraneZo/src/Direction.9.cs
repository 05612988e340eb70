/// <summary>
/// Specifies the direction to use when drawing an arc.
/// </summary>
internal enum Direction : int
{
    /// <summary>
    /// The direction of curve is counterclockwise.
    /// </summary>
    Counterclockwise = 0,

    /// <summary>
    /// The direction of curve is clockwise.
    /// </summary>
    Clockwise = 1
}
