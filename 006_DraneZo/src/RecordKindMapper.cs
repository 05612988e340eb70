/// <summary>
/// Maps a numeric record code to a RecordKind.
/// </summary>
internal sealed class RecordKindMapper
{
    /// <summary>
    /// Code 1 gives Extended, 2 gives Standard, and 0 or any other code gives None.
    /// </summary>
    public static RecordKind MapCode(int code)
    {
        switch (code)
        {
            case 1:
                return RecordKind.Extended;
            case 2:
                return RecordKind.Standard;
            case 0:
            default:
                return RecordKind.None;
        }
    }
}
