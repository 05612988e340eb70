/*
 * Pairs error codes 0, 1 and 2 with names read from the string table, for an integer enum
 * interpreter.
 */
using System.Collections.Generic;

#nullable disable
internal sealed class ErrorMessages : EnumValueInterpreter<int>
{
  private static readonly Dictionary<int, string> Names = new Dictionary<int, string>()
  {
    {
      0,
      StringTable.GetTagName(-510311088)
    },
    {
      1,
      StringTable.GetTagName(-510330885)
    },
    {
      2,
      StringTable.GetTagName(-510331086)
    }
  };
}
