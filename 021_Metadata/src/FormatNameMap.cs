/*
 * Maps the integer codes 0 to 3 to display names read from StringTable, as an enum interpreter
 * over int values.
 */
using System.Collections.Generic;

internal sealed class FormatNameMap : EnumValueInterpreter<int>
{
    /// <summary>
    /// Static and readonly, so the table is built once and shared by every instance.
    /// </summary>
    private static readonly Dictionary<int, string> names = new Dictionary<int, string>
    {
        {
            0,
            StringTable.GetTagName(-510327450)
        },
        {
            1,
            StringTable.GetTagName(-510327427)
        },
        {
            2,
            StringTable.GetTagName(-510327468)
        },
        {
            3,
            StringTable.GetTagName(-510327501)
        }
    };
}
