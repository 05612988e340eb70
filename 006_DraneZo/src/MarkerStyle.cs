/// <summary>
/// Marker shapes numbered from DOT = 1 to CROSS = 5, so no member is zero and default(MarkerStyle)
/// names none of them.
/// </summary>
internal enum MarkerStyle {
    DOT = 1,
    PLUS,
    ASTERISK,
    CIRCLE,
    CROSS
}
