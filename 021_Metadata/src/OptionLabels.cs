/*
 * Maps the values 0 and 1 to strings fetched from StringTable during static initialization.
 */
using System.Collections.Generic;

internal sealed class OptionLabels : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> labels = new Dictionary<int, string>(){{ 0, StringTable.GetTagName(-510310708) }, { 1, StringTable.GetTagName(-510310719) }};
}
