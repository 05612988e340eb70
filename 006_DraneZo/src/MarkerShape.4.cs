/// <summary>
/// Marker shapes numbered 1 to 5; no member is 0, so default(MarkerShape) has no name.
/// </summary>
internal enum MarkerShape : int
{
    DOT = 1,
    PLUS = 2,
    ASTERISK = 3,
    CIRCLE = 4,
    CROSS = 5,
}
