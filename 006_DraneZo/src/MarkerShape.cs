/// <summary>
/// Five marker shapes numbered from 1, so zero matches no named member.
/// </summary>
internal enum MarkerShape : int
{
    DOT = 1,
    PLUS = 2,
    ASTERISK = 3,
    CIRCLE = 4,
    CROSS = 5,
}
