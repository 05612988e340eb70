/*
 * Maps a sparse set of codes (0, 1, 2, 7, 8, 12, 13 and 258) to StringTable texts; codes in the
 * gaps, such as 3 or 257, have no entry.
 */
using System.Collections.Generic;

internal sealed class ZlibMessages : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Messages = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510322598) },
        { 1, StringTable.GetTagName(-510322656) },
        { 2, StringTable.GetTagName(-510322642) },
        { 7, StringTable.GetTagName(-510322636) },
        { 8, StringTable.GetTagName(-510322687) },
        { 12, StringTable.GetTagName(-510322673) },
        { 13, StringTable.GetTagName(-510320672) },
        { 258, StringTable.GetTagName(-510320647) }
    };
}
