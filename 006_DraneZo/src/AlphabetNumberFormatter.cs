/*
 * Writes a positive number in bijective base N over the source's symbol list, then adds the
 * source's affix after it or before it. Zero and negative numbers go to the fallback catalog
 * instead.
 */
using System.Text;

internal sealed class AlphabetNumberFormatter : RenderBase2
{
    public override string GetMessage(int number, bool appendAffix)
    {
        if (number <= 0)
        {
            return GetSource().GetFallbackCatalog().GetMessage(number);
        }
        StringBuilder builder = new StringBuilder();
        int symbolCount = GetSource().GetSymbols().Count;
        while (number != 0)
        {
            // Decrementing before each step means there is no zero digit. With 26 symbols, 27
            // becomes 26, giving index 0 and quotient 1, then 0 again, so the first symbol appears
            // twice.
            number--;
            int index = number % symbolCount;
            builder.Insert(0, GetSource().GetSymbols()[index]);
            number /= symbolCount;
        }
        if (!string.IsNullOrEmpty(GetSource().GetAffix()))
        {
            if (appendAffix)
            {
                builder.Append(GetSource().GetAffix());
            }
            else
            {
                builder.Insert(0, GetSource().GetAffix());
            }
        }
        return builder.ToString();
    }
}
