/*
 * Builds a private static table that maps the integers 0 through 7 to names from StringTable,
 * inside an integer-based EnumValueInterpreter.
 */
using System.Collections.Generic;

#nullable disable
internal sealed class TagId1796Interpreter : EnumValueInterpreter<int>
{
  /// <summary>
  /// Values outside 0 to 7 have no entry in this table.
  /// </summary>
  private static readonly Dictionary<int, string> names = new Dictionary<int, string>()
  {
    { 0, StringTable.GetTagName(-510329388) },
    { 1, StringTable.GetTagName(-510329550) },
    { 2, StringTable.GetTagName(-510329755) },
    { 3, StringTable.GetTagName(-510329770) },
    { 4, StringTable.GetTagName(-510336033) },
    { 5, StringTable.GetTagName(-510336195) },
    { 6, StringTable.GetTagName(-510336445) },
    { 7, StringTable.GetTagName(-510336508) }
  };
}
