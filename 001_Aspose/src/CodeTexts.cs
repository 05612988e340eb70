/// <summary>
/// Maps a short code to text from the string table: 0 and 1 have their own entries, and any other
/// value, negative ones included, gets one shared fallback. IsKnownCode is true for exactly those
/// two codes.
/// </summary>
internal abstract class CodeTexts
{
    protected CodeTexts()
    {
    }

    public static string GetCodeText(short code)
    {
        switch (code)
        {
            case 0:
            {
                return StringTable.xjd(-301646454);
            }
            case 1:
            {
                return StringTable.xjd(-301646459);
            }
            default:
            {
                return StringTable.xjd(-301438206);
            }
        }

    }

    public static string DescribeWithCode(short code)
    {
        // An unknown code still shows its number: 7 gives the fallback text, then 7 placed between
        // two table strings.
        return CodeTexts.GetCodeText(code) + StringTable.xjd(-301355190) + code.ToString() + StringTable.xjd(-301355198);
    }

    public static bool IsKnownCode(short code)
    {
        switch (code)
        {
            case 0:
            case 1:
            {
                break;
            }
            default:
            {
                return false;
            }
        }

        return true;
    }

}
