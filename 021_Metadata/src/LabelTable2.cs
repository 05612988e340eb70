/*
 * Maps the integers 0 and 1 to display names fetched from StringTable by fixed keys.
 */
using System.Collections.Generic;

internal sealed class LabelTable2 : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510330012) },
        { 1, StringTable.GetTagName(-510329994) }
    };
}
