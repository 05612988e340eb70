/*
 * Formats an int in a positional system whose digits are the strings in eyue().dgaz(), with the
 * list's count as the radix. It adds a sign from the string table and an optional affix.
 */
using System.Text;

internal sealed class NumberRadixFormatter : FormatterBase2
{
    public override string FormatNumber(int value, bool appendAffix)
    {
        // Zero returns the first digit alone, with no sign or affix.
        if (value == 0)
        {
            return eyue().dgaz()[0];
        }
        bool negative = false;
        // Widening to long lets int.MinValue be negated without overflow.
        long rest = value;
        if (rest < 0L)
        {
            negative = true;
            rest *= -1L;
        }
        StringBuilder builder = new StringBuilder();
        int radix = eyue().dgaz().Count;
        // Digits come out least significant first and are inserted at the front. For example, with
        // ten digits "0" to "9", the value 123 yields 3, 2, 1 and reads "123".
        while (rest != 0L)
        {
            int digit = (int)(rest % radix);
            builder.Insert(0, eyue().dgaz()[digit]);
            rest /= radix;
        }
        if (negative)
        {
            builder.Insert(0, StringTable5.Lookup(-844748075));
        }
        // A non-empty affix goes after the number when appendAffix is true, and otherwise before
        // it, ahead of any sign.
        if (!string.IsNullOrEmpty(eyue().dgba()))
        {
            if (appendAffix)
            {
                builder.Append(eyue().dgba());
            }
            else
            {
                builder.Insert(0, eyue().dgba());
            }
        }
        return builder.ToString();
    }
}
