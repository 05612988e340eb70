/*
 * Formats a non-negative integer as a run of option texts, taking option weights greedily from
 * largest to smallest, then puts the source's label before or after the result. Negative values,
 * values that would need more than three copies of one option, and values the options cannot sum
 * to exactly all fall back to the source descriptor's GetMessage.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class NumeralWordFormatter : RenderBase2
{
    public override string GetMessage(int value, bool appendLabel)
    {
        if (value < 0)
        {
            return GetSource().ResolveDescriptor().GetMessage(value);
        }
        // Sorts the source's own option list in place, largest weight first; both the zero case
        // and the greedy loop depend on this order.
        GetSource().GetOptions().Sort(CompareDescending);
        if (value == 0)
        {
            // After the descending sort the last option has the smallest weight, so only an option
            // of weight 0 can stand for zero.
            ParameterDefinition.ParameterOption last = GetSource().GetOptions()[GetSource().GetOptions().Count - 1];
            if (last.GetIndex() == 0)
            {
                return last.GetText();
            }
            return GetSource().ResolveDescriptor().GetMessage(value);
        }
        StringBuilder builder = new StringBuilder();
        IEnumerator<ParameterDefinition.ParameterOption> options = GetSource().GetOptions().GetEnumerator();
        int remaining = value;
        // Greedy pass from the largest weight down. For example, with weights 10, 5 and 1, the
        // value 17 gives 10, 5, 1, 1. A weight of 0 reached while remaining is still positive
        // contributes no symbols.
        while (remaining > 0 && options.MoveNext())
        {
            int count = options.Current.GetIndex() == 0 ? 0 : remaining / options.Current.GetIndex();
            // Caps repeats at three: with weights 10, 5 and 1, the value 40 needs four tens and
            // falls back.
            if (count > 3)
            {
                return GetSource().ResolveDescriptor().GetMessage(value);
            }
            for (; count > 0; count--)
            {
                builder.Append(options.Current.GetText());
                remaining -= options.Current.GetIndex();
            }
        }
        // If options run out before remaining reaches 0, the fallback is used instead.
        if (remaining > 0)
        {
            return GetSource().ResolveDescriptor().GetMessage(value);
        }
        if (!string.IsNullOrEmpty(GetSource().GetLabel()))
        {
            // appendLabel puts the label after the symbols; otherwise it is inserted in front.
            if (appendLabel)
            {
                builder.Append(GetSource().GetLabel());
            }
            else
            {
                builder.Insert(0, GetSource().GetLabel());
            }
        }
        return builder.ToString();
    }

    private static int CompareDescending(ParameterDefinition.ParameterOption first, ParameterDefinition.ParameterOption second)
    {
        return first.GetIndex().CompareTo(second.GetIndex()) * -1;
    }
}
