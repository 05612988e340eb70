/// <summary>
/// The different types of markers.
/// </summary>
internal enum MarkerShape
{
    /// <summary>   The circular dot marker. </summary>
    DOT = 1,

    /// <summary>   Draw the plus sign marker. </summary>
    PLUS = 2,

    /// <summary>   Draw the asterisk marker. </summary>
    ASTERISK = 3,

    /// <summary>   Draw the circle marker. </summary>
    CIRCLE = 4,

    /// <summary>   Draw the cross sign marker. </summary>
    CROSS = 5
}
