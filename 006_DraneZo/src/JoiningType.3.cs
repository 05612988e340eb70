/// <summary>
/// Six joining classes stored in one byte, with NON_JOINING as zero.
/// </summary>
internal enum JoiningType : byte
{
    NON_JOINING = 0,
    RIGHT_JOINING = 1,
    LEFT_JOINING = 2,
    DUAL_JOINING = 3,
    TRANSPARENT = 4,
    JOIN_CAUSING = 5,
}
