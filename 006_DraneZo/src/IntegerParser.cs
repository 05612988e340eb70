/*
 * Reads an optionally signed decimal integer with ValueCursor. It skips leading characters for
 * which CharClass.hakw is true and stops at the first character that fails CharClass.hakf, so
 * trailing text is ignored and "12ab" gives 12. Empty input, a lone sign, or a first character
 * that is not a digit gives an empty Optional2.
 */
#nullable disable

internal sealed class IntegerParser : CatalogBase<int>
{
    public Optional2<int> ParseNonNegative(string a)
    {
        ValueCursor cursor = new ValueCursor(a);
        bool positive = true;
        int ch;
        do
        {
            ch = cursor.Flags();
            if (ch == -1)
            {
                break;
            }
        } while (CharClass.hakw(ch));
        if (ch == -1)
        {
            return Optional2<int>.Empty();
        }
        if (ch == '-')
        {
            positive = false;
            ch = cursor.Flags();
            if (ch == -1)
            {
                return Optional2<int>.Empty();
            }
        }
        else if (ch == '+')
        {
            ch = cursor.Flags();
            if (ch == -1)
            {
                return Optional2<int>.Empty();
            }
        }
        if (!CharClass.hakf(ch))
        {
            return Optional2<int>.Empty();
        }
        long value = 0;
        do
        {
            // A digit run too long for an int gives an empty result instead of wrapping around.
            value *= 10;
            value += ch - '0';
            // The bound is 2147483648 rather than int.MaxValue, so "-2147483648" is accepted and
            // negates to int.MinValue.
            if (value > 2147483648L)
            {
                return Optional2<int>.Empty();
            }
            ch = cursor.Flags();
        } while (ch != -1 && CharClass.hakf(ch));
        if (!positive)
        {
            value = -value;
        }
        // Only positive values can exceed the range at this point. Example: "2147483648" passes
        // the digit check but is rejected here.
        if (value > int.MaxValue)
        {
            return Optional2<int>.Empty();
        }
        return Optional2<int>.Of((int)value);
    }
}
