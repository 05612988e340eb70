/// <summary>
/// Five marker shapes numbered from one, so default(MarkerShape) matches no name.
/// </summary>
internal enum MarkerShape : int {
    DOT = 1,
    PLUS = 2,
    ASTERISK = 3,
    CIRCLE = 4,
    CROSS = 5,
}
