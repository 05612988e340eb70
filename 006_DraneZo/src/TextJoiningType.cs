/// <summary>
/// Byte-sized character joining classes, numbered 0 to 5.
/// </summary>
internal enum TextJoiningType : byte
{
    NON_JOINING = 0,

    RIGHT_JOINING = 1,

    LEFT_JOINING = 2,

    DUAL_JOINING = 3,

    TRANSPARENT = 4,

    JOIN_CAUSING = 5
}
