/*
 * Maps status codes 0 through 5 to six StringTable texts in one static read-only dictionary; no
 * other code has an entry.
 */
using System.Collections.Generic;

internal sealed class StatusTextLookup : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Texts = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510322132) },
        { 1, StringTable.GetTagName(-510322114) },
        { 2, StringTable.GetTagName(-510322165) },
        { 3, StringTable.GetTagName(-510322155) },
        { 4, StringTable.GetTagName(-510322204) },
        { 5, StringTable.GetTagName(-510322186) }
    };
}
