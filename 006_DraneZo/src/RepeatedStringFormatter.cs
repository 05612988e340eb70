/*
 * Formats a non-negative integer as repeated labels from a table of (index, label) pairs, using
 * the largest index first, and appends or prepends the table's title depending on b. The table's
 * target formatter handles negative values, zero when no pair has index zero, and any label that
 * would repeat more than three times.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class RepeatedStringFormatter : FormatterBase2
{
    public override string Format(int a, bool b)
    {
        if (a < 0)
        {
            return this.GetTable().ResolveTarget().Format(a);
        }

        // Sorts the table's own list in place on each call; afterwards the last pair has the
        // smallest index.
        this.GetTable().GetPairs().Sort(CompareByIndexDescending);
        if (a == 0)
        {
            if (this.GetTable().GetPairs()[this.GetTable().GetPairs().Count - 1].GetIndex() == 0)
            {
                return this.GetTable().GetPairs()[this.GetTable().GetPairs().Count - 1].GetLabel();
            }
            return this.GetTable().ResolveTarget().Format(a);
        }

        StringBuilder stringBuilder = new StringBuilder();
        IEnumerator<StringTable3.LabelEntry> enumerator = (IEnumerator<StringTable3.LabelEntry>)this.GetTable().GetPairs().GetEnumerator();
        int num = a;
        while (num > 0)
        {
            if (!enumerator.MoveNext())
            {
                break;
            }
            // Example with indexes 10, 5, 1: 27 gives two 10-labels, one 5-label and two 1-labels,
            // while 40 needs four 10-labels and falls back.
            int num2 = num / enumerator.Current.GetIndex();
            if (num2 > 3)
            {
                return this.GetTable().ResolveTarget().Format(a);
            }
            while (num2 > 0)
            {
                stringBuilder.Append(enumerator.Current.GetLabel());
                num -= enumerator.Current.GetIndex();
                num2--;
            }
        }

        if (!string.IsNullOrEmpty(this.GetTable().GetTitle()))
        {
            if (b)
            {
                stringBuilder.Append(this.GetTable().GetTitle());
            }
            else
            {
                stringBuilder.Insert(0, this.GetTable().GetTitle());
            }
        }

        return stringBuilder.ToString();
    }

    private static int CompareByIndexDescending(StringTable3.LabelEntry a, StringTable3.LabelEntry b)
    {
        return a.GetIndex().CompareTo(b.GetIndex()) * -1;
    }
}
