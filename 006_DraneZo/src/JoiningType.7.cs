/// <summary>
/// Six joining classes numbered 0 to 5, with NON_JOINING as the zero default.
/// </summary>
internal enum JoiningType
{
    NON_JOINING = 0,
    JOIN_CAUSING = 1,
    DUAL_JOINING = 2,
    LEFT_JOINING = 3,
    RIGHT_JOINING = 4,
    TRANSPARENT = 5,
}
