/*
 * Supplies a fixed static table that pairs each integer key from 0 through 10 with a name fetched
 * from StringTable.
 */
using System.Collections.Generic;

internal sealed class NameLookup : EnumValueInterpreter<int>
{
    /// <summary>
    /// Built once in the static initializer; a key outside 0 to 10 has no entry here.
    /// </summary>
    private static readonly Dictionary<int, string> _names = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510309957) },
        { 1, StringTable.GetTagName(-510311088) },
        { 2, StringTable.GetTagName(-510316513) },
        { 3, StringTable.GetTagName(-510308842) },
        { 4, StringTable.GetTagName(-510314513) },
        { 5, StringTable.GetTagName(-510314498) },
        { 6, StringTable.GetTagName(-510314546) },
        { 7, StringTable.GetTagName(-510314589) },
        { 8, StringTable.GetTagName(-510316479) },
        { 9, StringTable.GetTagName(-510308991) },
        { 10, StringTable.GetTagName(-510314573) }
    };
}
