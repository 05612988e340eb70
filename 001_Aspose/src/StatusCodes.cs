/// <summary>
/// Maps the two known short codes, 0 and 1, to names looked up in the string table, giving a
/// fallback name for any other value; FormatCode wraps that name and the number in table-supplied
/// text.
/// </summary>
internal abstract class StatusCodes
{
    protected StatusCodes() { }

    public static string GetName(short c)
    {
        switch (c)
        {
            case 0:
                return StringTable.xjd(-301605397);
            case 1:
                return StringTable.xjd(-301605412);
            default:
                return StringTable.xjd(-301438206);
        }
    }

    public static string FormatCode(short c)
    {
        return GetName(c) + StringTable.xjd(-301355190) + c.ToString() + StringTable.xjd(-301355198);
    }

    public static bool IsValidCode(short c)
    {
        return (c >= 0) && (c <= 1);
    }

}
