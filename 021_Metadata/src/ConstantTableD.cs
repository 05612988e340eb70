/*
 * Maps the ten codes 0 through 9 to names looked up in StringTable by fixed keys.
 */
using System.Collections.Generic;

internal sealed class ConstantTableD : EnumValueInterpreter<int>
{
    /// <summary>
    /// Built once when the type is first used; codes outside 0 to 9 have no entry.
    /// </summary>
    private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>() { { 0, StringTable.GetTagName(-510358863) }, { 1, StringTable.GetTagName(-510309957) }, { 2, StringTable.GetTagName(-510358905) }, { 3, StringTable.GetTagName(-510358886) }, { 4, StringTable.GetTagName(-510358926) }, { 5, StringTable.GetTagName(-510358965) }, { 6, StringTable.GetTagName(-510358948) }, { 7, StringTable.GetTagName(-510358985) }, { 8, StringTable.GetTagName(-510359029) }, { 9, StringTable.GetTagName(-510310038) } };
}
