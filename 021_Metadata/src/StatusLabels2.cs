/*
 * Maps the status values 0 through 3 to strings from StringTable, resolved once during static
 * initialization; any other value has no entry.
 */
using System.Collections.Generic;

internal sealed class StatusLabels2 : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> labels = new Dictionary<int, string>(){{ 0, StringTable.GetTagName(-510308702) }, { 1, StringTable.GetTagName(-510308689) }, { 2, StringTable.GetTagName(-510308682) }, { 3, StringTable.GetTagName(-510308675) }};
}
