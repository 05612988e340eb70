using System.Drawing.Drawing2D;

/// <summary>
/// Converts between the native line join values and System.Drawing.Drawing2D.LineJoin.
/// </summary>
internal static class LineJoinExtensions
{
    /// <summary>
    /// Convert a native line join value to System.Drawing.Drawing2D.LineJoin.
    /// </summary>
    /// <param name="lineJoin">Native line join value.</param>
    /// <returns>System.Drawing.Drawing2D.LineJoin.</returns>
    internal static LineJoin ToLineJoin(this LineJoinNative lineJoin)
    {
        // The cast keeps the numeric value, so both enums must number their members the same way.
        // An undefined value passes through unchanged.
        return (LineJoin)lineJoin;
    }

    /// <summary>
    /// Convert System.Drawing.Drawing2D.LineJoin to a native line join value.
    /// </summary>
    /// <param name="lineJoinStyle">System.Drawing.Drawing2D.LineJoin.</param>
    /// <returns>Native line join value.</returns>
    internal static LineJoinNative ToLineJoinNative(this LineJoin lineJoinStyle)
    {
        // The same numeric mapping applies in reverse, and no range check is made.
        return (LineJoinNative)lineJoinStyle;
    }
}
