/// <summary>
/// Builds message text by joining pieces from StringTable.xjd: a shared prefix, one of two pieces
/// chosen by whether context is 0, a fixed separator, and then a body that depends on kind.
/// Reference wraps value and adds a table part only when table is non-empty, Text appends text as
/// given, and other kinds add no body. BuildSimpleFormula calls BuildFormula with empty value and
/// table, and BuildFunctionCall wraps text in the same prefix.
/// </summary>
internal sealed class ErrorMessages
{

    public ErrorMessages() { }

    internal static string BuildFormula(Context3 context, ErrorKind kind, string value, string table, string column, string text)
    {
        string result = StringTable.xjd(-301242739);

        result += (int)context == 0 ? StringTable.xjd(-301242641) : StringTable.xjd(-301242625);

        result += StringTable.xjd(-301242664);

        switch (kind)
        {
            case ErrorKind.Reference:
                result += StringTable.xjd(-301242677) + value + StringTable.xjd(-301242831);

                if (table != string.Empty)
                {
                    result += StringTable.xjd(-301242840) + table + StringTable.xjd(-301355198);
                }

                result += StringTable.xjd(-301242843);
                break;

            case ErrorKind.Text:
                result += text;
                break;

            default:
                break;
        }

        return result;
    }

    internal static string BuildSimpleFormula(Context3 context, ErrorKind kind, string text)
    {
        return BuildFormula(context, kind, string.Empty, string.Empty, string.Empty, text);
    }


    internal static string BuildFunctionCall(ErrorKind kind, string text)
    {
        return StringTable.xjd(-301242739) + StringTable.xjd(-301242870) + text + StringTable.xjd(-301242776);
    }
}
