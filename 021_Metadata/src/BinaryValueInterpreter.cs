/*
 * Builds a private static table that maps the integers 0 and 1 to names from StringTable, inside
 * an integer-based EnumValueInterpreter.
 */
using System.Collections.Generic;

#nullable disable
internal sealed class BinaryValueInterpreter : EnumValueInterpreter<int>
{
  private static readonly Dictionary<int, string> names = new Dictionary<int, string>()
  {
    { 0, StringTable.GetTagName(-510310708) },
    { 1, StringTable.GetTagName(-510310719) }
  };
}
