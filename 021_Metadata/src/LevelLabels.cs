/*
 * Maps the integer values 0 through 4 to strings from StringTable, looked up once during static
 * initialization; other values have no entry.
 */
using System.Collections.Generic;

internal sealed class LevelLabels : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> labels = new Dictionary<int, string>(){{ 0, StringTable.GetTagName(-510335151) }, { 1, StringTable.GetTagName(-510335189) }, { 2, StringTable.GetTagName(-510335170) }, { 3, StringTable.GetTagName(-510335220) }, { 4, StringTable.GetTagName(-510326849) }};
}
