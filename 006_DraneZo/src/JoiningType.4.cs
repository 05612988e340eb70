/// <summary>
/// Joining categories stored in a byte and numbered 0 through 5, named after the Unicode joining
/// types.
/// </summary>
internal enum JoiningType : byte
{
    NON_JOINING = 0,
    RIGHT_JOINING = 1,
    LEFT_JOINING = 2,
    DUAL_JOINING = 3,
    TRANSPARENT = 4,
    JOIN_CAUSING = 5
}
