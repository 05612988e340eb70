/*
 * Pairs delay codes 0 and 60 with names read from the string table, for an integer enum
 * interpreter.
 */
using System.Collections.Generic;

#nullable disable
internal sealed class DelayMessages : EnumValueInterpreter<int>
{
  private static readonly Dictionary<int, string> Names = new Dictionary<int, string>()
  {
    {
      0,
      StringTable.GetTagName(-510310054)
    },
    {
      60,
      StringTable.GetTagName(-510310112)
    }
  };
}
