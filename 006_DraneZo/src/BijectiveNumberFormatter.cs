/*
 * Formats positive integers in bijective base N, where N is the symbol count, so there is no zero
 * digit. Values of zero or below go to the fallback formatter. A non-empty affix is appended or
 * prepended.
 */
using System.Text;

internal sealed class BijectiveNumberFormatter : NumberingStrategy
{
    public override string FormatNumber(int val, bool isSuffix)
    {
        if (val <= 0)
        {
            return GetNumbering().GetFallbackFormatter().FormatNumber(val);
        }
        var stack = new StringBuilder();
        var range = GetNumbering().GetSymbols().Count;
        while (val > 0)
        {
            // Decrementing before the modulo makes digits run 1..N. With symbols A,B, 3 gives 2→A,
            // then 0→A, so "AA".
            val--;
            var mod = val % range;
            // Inserting at the beginning of the content

            stack.Insert(0, GetNumbering().GetSymbols()[mod]);
            val = val / range;
        }
        if (!string.IsNullOrEmpty(GetNumbering().GetAffix()))
        {
            if (isSuffix)
            {
                stack.Append(GetNumbering().GetAffix());
            }
            else
            {
                stack.Insert(0, GetNumbering().GetAffix());
            }
        }
        return stack.ToString();
    }
}
