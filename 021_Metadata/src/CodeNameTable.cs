/*
 * Static lookup from integer codes to display names taken from StringTable, exposed through the
 * EnumValueInterpreter<int> base.
 */
using System.Collections.Generic;

internal sealed class CodeNameTable : EnumValueInterpreter<int>
{
    /// <summary>
    /// Keys are sparse, from -1 up to 143 with gaps such as 3-4, 11-13 and 17-127. The initializer
    /// runs once, when the class is first used, and it throws during type initialization if a key
    /// is ever added twice.
    /// </summary>
    private static readonly Dictionary<int, string> CodeNames = new Dictionary<int, string>
    {
        { -1, StringTable.GetTagName(-510310068) },
        { 0, StringTable.GetTagName(-510310234) },
        { 1, StringTable.GetTagName(-510310222) },
        { 2, StringTable.GetTagName(-510310211) },
        { 5, StringTable.GetTagName(-510310263) },
        { 6, StringTable.GetTagName(-510310246) },
        { 7, StringTable.GetTagName(-510310293) },
        { 8, StringTable.GetTagName(-510310284) },
        { 9, StringTable.GetTagName(-510310331) },
        { 10, StringTable.GetTagName(-510310316) },
        { 14, StringTable.GetTagName(-510310356) },
        { 15, StringTable.GetTagName(-510310338) },
        { 16, StringTable.GetTagName(-510310392) },
        { 128, StringTable.GetTagName(-510310374) },
        { 129, StringTable.GetTagName(-510308370) },
        { 130, StringTable.GetTagName(-510308413) },
        { 137, StringTable.GetTagName(-510308399) },
        { 142, StringTable.GetTagName(-510308444) },
        { 143, StringTable.GetTagName(-510308418) }
    };

}
