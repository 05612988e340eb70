/*
 * Builds a label for an integer from fixed string-table pieces, choosing them by the hundreds
 * bucket of its absolute value and its sign. One static builder is reused and cleared at the start
 * of each non-zero call.
 */
using System;
using System.Text;

internal sealed class RangeLabelFormatter
{
    private static readonly StringBuilder labelBuilder = new StringBuilder();

    internal static string FormatRangeLabel(int value)
    {
        // Zero returns its own string before the shared builder is touched.
        if (value == 0)
        {
            return StringTable2.GetString(735863411);
        }

        labelBuilder.Length = 0;
        // Example: -150 gives 150 / 100 = 1, so case 1 with its negative prefix; 250 gives case 2,
        // where only positive values get a prefix; 300 or more, of either sign, uses the default
        // piece.
        switch (Math.Abs(value) / 100)
        {
            case 0:
                if (value < 0)
                {
                    labelBuilder.Append(StringTable2.GetString(735863393));
                }
                labelBuilder.Append(StringTable2.GetString(734797820));
                break;
            case 1:
                if (value < 0)
                {
                    labelBuilder.Append(StringTable2.GetString(735863313));
                }
                labelBuilder.Append(StringTable2.GetString(734797805));
                break;
            case 2:
                if (value > 0)
                {
                    labelBuilder.Append(StringTable2.GetString(735863299));
                }
                labelBuilder.Append(StringTable2.GetString(734631522));
                break;
            default:
                labelBuilder.Append(StringTable2.GetString(734894538));
                break;
        }
        // Every non-zero label ends with the same closing piece.
        return labelBuilder.Append(StringTable2.GetString(735863344)).ToString();
    }
}
