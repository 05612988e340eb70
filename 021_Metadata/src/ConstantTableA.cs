/*
 * Maps the integer codes 0, 1 and 2 to names looked up in StringTable by fixed keys.
 */
using System.Collections.Generic;

internal sealed class ConstantTableA : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>() { { 0, StringTable.GetTagName(-510310939) }, { 1, StringTable.GetTagName(-510310920) }, { 2, StringTable.GetTagName(-510310959) } };
}
