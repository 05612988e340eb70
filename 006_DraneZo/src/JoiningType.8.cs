/// <summary>
/// Integer-backed joining classes, numbered 0 through 5 from non-joining to transparent.
/// </summary>
internal enum JoiningType : int
{
    NON_JOINING = 0,
    JOIN_CAUSING = 1,
    DUAL_JOINING = 2,
    LEFT_JOINING = 3,
    RIGHT_JOINING = 4,
    TRANSPARENT = 5,
}
