/// <summary>
/// Maps code 1 or 2 to its own label and any other value to a default. GetLabelWithCode appends the
/// number between two fixed fragments, and IsValidCode accepts only 1 and 2.
/// </summary>
internal abstract class LabelHelper
{
    protected LabelHelper() { }

    public static string GetLabel(short code)
    {
        switch (code)
        {
        case 1:
            return StringTable.xjd(-301652565);
        case 2:
            return StringTable.xjd(-301652589);

        default:
            return StringTable.xjd(-301438206);
        }
    }

    public static string GetLabelWithCode(short code)
    {
        return LabelHelper.GetLabel(code) + StringTable.xjd(-301355190) + code.ToString() + StringTable.xjd(-301355198);
    }

    public static bool IsValidCode(short code)
    {
        return code >= 1 && code <= 2;
    }
}
