/*
 * Maps the two codes 0 and 1 to names looked up in StringTable.
 */
using System.Collections.Generic;

internal sealed class ConstantTableC : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>() { { 0, StringTable.GetTagName(-510336585) }, { 1, StringTable.GetTagName(-510336625) } };
}
