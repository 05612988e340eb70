/// <summary>
/// Static lookups over a small set of short codes: 0 to 11, 26 to 28, 64 and 65. MapTypeCode folds
/// codes into groups: 1, 4, 5, 6, 9, 10 and 11 give 1; 2 gives 2; 3, 7 and 8 give 64; 64 gives 67;
/// 65 gives 68. Every other code gives -1, including 0 and 26 to 28. GetCodeName returns a table
/// string for each known code and a fallback string for any other code. GetCodeLabel adds the
/// numeric code between two more table strings. IsKnownCode tests the same ranges with unsigned
/// casts, so a negative code wraps to a huge value and fails "&lt;= 11", and "(code - 26) &lt;= 2"
/// accepts exactly 26, 27 and 28.
/// </summary>
internal sealed class CodeTable3
{
    public CodeTable3()
    {
    }

    public static short MapTypeCode(short code)
    {
        switch (code)
        {
            case 1:
            case 4:
            case 5:
            case 6:
            case 9:
            case 10:
            case 11:
                return 1;
            case 2:
                return 2;
            case 3:
            case 7:
            case 8:
                return 64;
            case 64:
                return 67;
            case 65:
                return 68;
            default:
                return -1;
        }
    }

    public static string GetCodeName(short code)
    {
        switch (code)
        {
            case 0:
                return StringTable.GetString(-301649370);
            case 1:
                return StringTable.GetString(-301649386);
            case 2:
                return StringTable.GetString(-301649396);
            case 3:
                return StringTable.GetString(-301857590);
            case 4:
                return StringTable.GetString(-301649286);
            case 5:
                return StringTable.GetString(-301649312);
            case 6:
                return StringTable.GetString(-301649330);
            case 7:
                return StringTable.GetString(-301648972);
            case 8:
                return StringTable.GetString(-301648986);
            case 9:
                return StringTable.GetString(-301649006);
            case 10:
                return StringTable.GetString(-301648903);
            case 11:
                return StringTable.GetString(-301648928);
            case 26:
                return StringTable.GetString(-301648945);
            case 27:
                return StringTable.GetString(-301649113);
            case 28:
                return StringTable.GetString(-301649025);
            case 64:
                return StringTable.GetString(-301649065);
            case 65:
                return StringTable.GetString(-301649729);
            default:
                return StringTable.GetString(-301438206);
        }
    }

    public static string GetCodeLabel(short code)
    {
        return GetCodeName(code) + StringTable.GetString(-301355190) + code.ToString() + StringTable.GetString(-301355198);
    }

    public static bool IsKnownCode(short code)
    {
        if ((uint)code <= 11u || (uint)(code - 26) <= 2u || (uint)(code - 64) <= 1u)
        {
            return true;
        }
        return false;
    }
}
