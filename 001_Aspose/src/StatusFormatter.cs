/// <summary>
/// Maps integer status codes to text. StatusText returns a fixed table string for each code from 0
/// to 5 and another for any other code, and FormatStatus places the code number between two more
/// table strings. IsValidCode accepts only 1 to 5, so 0 has its own text but is not counted as
/// valid, while 7 gets the shared text and is invalid.
/// </summary>
internal abstract class StatusFormatter
{
    protected StatusFormatter()
    {
    }

    public static string StatusText(int code)
    {
        switch (code)
        {
            case 0:
                return StringTable.xjd(-301362347);
            case 1:
                return StringTable.xjd(-301647130);
            case 2:
                return StringTable.xjd(-301647145);
            case 3:
                return StringTable.xjd(-301647161);
            case 4:
                return StringTable.xjd(-301647307);
            case 5:
                return StringTable.xjd(-301647333);
        }
        return StringTable.xjd(-301438206);
    }

    public static string FormatStatus(int code)
    {
        return StatusFormatter.StatusText(code) + StringTable.xjd(-301355190) + code.ToString() + StringTable.xjd(-301355198);
    }

    public static bool IsValidCode(int code)
    {
        bool result;
        switch (code)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                result = true;
                return result;
        }

        result = false;
        return result;
    }
}
