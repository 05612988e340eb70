/*
 * Holds an integer value with two optional byte counts, written as "(primary:secondary)value", and
 * parses that same text back.
 */
using System.Text;

internal sealed class FormattedNumber
{
    /// <summary>
    /// Both counts default to 1, which ToString treats as absent.
    /// </summary>
    private byte primary = 1;

    private byte secondary = 1;

    private int value;

    public FormattedNumber(byte count, byte repeats, int pitch)
        : this(count, pitch)
    {
        secondary = repeats;
    }

    public FormattedNumber(byte count, int pitch)
        : this(pitch)
    {
        primary = count;
    }

    public FormattedNumber(int pitch)
    {
        value = pitch;
    }

    public byte GetPrimary()
    {
        return primary;
    }

    public byte GetSecondary()
    {
        return secondary;
    }

    public int GetValue()
    {
        return value;
    }

    /// <summary>
    /// Primary is shown whenever either count exceeds 1, and secondary only when it does: (1,3,12)
    /// gives "(1:3)12", (2,1,12) gives "(2)12", (1,1,12) gives "12".
    /// </summary>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        bool flag = primary > 1;
        bool flag2 = secondary > 1;
        bool flag3 = flag || flag2;
        if (flag3)
        {
            stringBuilder.Append('(').Append(primary);
        }
        if (flag2)
        {
            stringBuilder.Append(':').Append(secondary);
        }
        if (flag3)
        {
            stringBuilder.Append(')');
        }
        stringBuilder.Append(value);
        return stringBuilder.ToString();
    }

    public FormattedNumber Clone()
    {
        return new FormattedNumber(primary, secondary, value);
    }

    /// <summary>
    /// Null or empty text yields null, and text without "(" is read as a bare value.
    /// </summary>
    internal static FormattedNumber Parse(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return null;
        }
        if (!value.Contains("("))
        {
            return new FormattedNumber(XpsParsingHelpers.ParseInt(value));
        }
        int num = value.IndexOf('(');
        int num2 = value.IndexOf(')');
        string[] array = value.Substring(num + 1, num2 - num - 1).Split(':');
        byte count = 1;
        byte repeats = 1;
        if (array.Length != 0)
        {
            // The text after ")" is trimmed and parsed as the value, so "(2:3)12" gives counts 2
            // and 3 and value 12.
            count = (byte)XpsParsingHelpers.ParseInt(array[0]);
        }
        if (array.Length > 1)
        {
            repeats = (byte)XpsParsingHelpers.ParseInt(array[1]);
        }
        return new FormattedNumber(count, repeats, XpsParsingHelpers.ParseInt(value.Substring(num2 + 1).Trim()));
    }
}
