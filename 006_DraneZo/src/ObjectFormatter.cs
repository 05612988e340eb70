/*
 * Tests values against types, formats them as text, and parses leading numbers from strings
 * without throwing. Integer parsing reports success through a Tolerance wrapper. Double parsing
 * returns NaN on failure and stores the caught exception in ExceptionCapture.LastException.
 */
using System;
using System.Globalization;

internal sealed class ObjectFormatter
{
    public static bool IsInstanceOf(object value, object type)
    {
        if (value == null)
            return false;

        if (type == null)
            return false;

        Type targetType = type as Type;
        if (ValueConverter2.cpzy(targetType, null))
            return false;
        string typeName = targetType.ToString();
        // Some type names, looked up from StringTable5, get their own rules before the general
        // check: one accepts only bool, one accepts double or int, one defers to cpzm, and one
        // accepts any value.
        if (typeName == StringTable5.Lookup(-843909728))
            return value is bool;
        if (typeName == StringTable5.Lookup(-843909701))
            return value is double || value is int;
        if (typeName == StringTable5.Lookup(-843909545))
            return ValueConverter2.cpzm(value);
        if (typeName == StringTable5.Lookup(-843909532))
            return true;

        Type valueType = value.GetType();
        if (targetType.IsAssignableFrom(valueType))
            return true;
        // The first interface whose BindingTypeAttribute target matches the requested type decides
        // the result: the value must implement that interface.
        Type[] interfaces = targetType.GetInterfaces();
        for (int i = 0; i < interfaces.Length; i++)
        {
            BindingTypeAttribute binding = ValueConverter2.cpzz(interfaces[i]);
            if (binding != null && ValueConverter2.cpzy(binding.TargetType, targetType))
                return interfaces[i].IsAssignableFrom(valueType);
        }

        return false;
    }

    public static string FormatValue(object value)
    {
        if (value == null)
            return StringTable5.Lookup(-844753787);
        if (value is bool)
            return ValueConverter2.cqac(value) ? StringTable5.Lookup(-844711448) : StringTable5.Lookup(-844729282);
        // Everything else uses the value's own ToString, so numbers follow the current culture.
        return value.ToString();
    }

    public static int TruncateToInt(double value)
    {
        // Truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
        return (int)value;
    }

    /// <summary>
    /// Skips leading whitespace ('\t' to '\r' and space), then reads an optional sign, an optional
    /// 0x prefix and a run of digits, stopping at the first non-digit. For " -0x1F rest", 1F is
    /// read as 31 and -31 is returned. Input with no digits, including "0x" or "0xg", returns the
    /// default, unsuccessful value.
    /// </summary>
    public static Tolerance<int> ParseInteger(string str)
    {
        if (str == null)
            return default(Tolerance<int>);

        int index = 0;
        int length = str.Length;
        while (index < length)
        {
            int c = str[index];
            if ((c < '\t' || c > '\r') && c != ' ')
                break;
            index++;
        }

        bool negative = false;
        if (index < length)
        {
            int c = str[index];
            if (c == '-' || c == '+')
                index++;
            negative = (c == '-');
        }

        bool isHex = false;
        if (index + 1 < length)
        {
            int next = str[index + 1];
            isHex = (str[index] == '0' && (next == 'x' || next == 'X'));
        }

        if (isHex)
            index += 2;
        int end = index;
        if (isHex)
        {
            while (end < length)
            {
                int c = str[end];
                if (!('0' <= c && c <= '9')
                    && !('a' <= c && c <= 'f')
                    && !('A' <= c && c <= 'F'))
                    break;
                end++;
            }
        }
        else
        {
            while (end < length)
            {
                int c = str[end];
                if (c < '0' || c > '9')
                    break;
                end++;
            }
        }

        if (index == end)
            return default(Tolerance<int>);
        // Convert.ToInt32 throws when the digits do not fit; in base 16, eight digits are read as
        // two's complement, so 0xFFFFFFFF gives -1 before the sign is applied.
        int value;
        try
        {
            value = Convert.ToInt32(TextHelper.Slice(str, index, new Tolerance<int>(end, true)), isHex ? 16 : 10);
        }
        catch (OverflowException)
        {
            return default(Tolerance<int>);
        }
        return new Tolerance<int>(negative ? -value : value, true);
    }

    public static double ParseDouble(string str)
    {
        if (str == null)
            return Equality.NotANumber;
        // TrimStart with an empty array strips leading whitespace.
        str = str.TrimStart(new char[0]);
        bool hasDigits = false;
        bool hasDot = false;
        bool hasSign = false;
        bool hasExponent = false;
        bool exponentSigned = false;
        bool exponentDigits = false;
        bool stop = false;
        int index = -1;
        // Ends with index at the first character not taken, or at the string's length if all were
        // taken.
        while (!stop && (index = index + 1) < str.Length)
        {
            int c = str[index];
            if (c >= '0' && c <= '9')
            {
                if (hasExponent)
                    exponentDigits = true;
                hasDigits = true;
            }
            else
            {
                switch (c)
                {
                    case '+':
                    case '-':
                        // One sign is allowed before any digit. After digits, a sign is allowed
                        // only straight after the exponent letter and before any exponent digits.
                        if (!hasDigits && !hasSign)
                            hasSign = true;
                        else if (!hasDigits || exponentSigned || !hasExponent || exponentDigits)
                            stop = true;
                        else
                            exponentSigned = true;
                        break;
                    case '.':
                        if (hasDot)
                            stop = true;
                        else
                            hasDot = true;
                        break;
                    case 'E':
                    case 'e':
                        if (hasExponent)
                            stop = true;
                        else
                            hasExponent = true;
                        break;
                    default:
                        stop = true;
                        break;
                }
            }
        }

        // Backs off an exponent letter, and a sign after it, when no exponent digits followed;
        // e.g. "12e+x" stops at x and is cut back to "12".
        if (hasExponent && !exponentDigits)
        {
            index--;
            if (exponentSigned)
                index--;
        }

        if (index != str.Length)
            str = TextHelper.Substring(str, 0, new Tolerance<int>(index, true));

        try
        {
            return double.Parse(str, CultureInfo.InvariantCulture);
        }
        catch (Exception ex)
        {
            ExceptionCapture.LastException = ex;
            return Equality.NotANumber;
        }
    }
}
