using System.Collections.Generic;

internal sealed class ValueRangeInterpreter : EnumValueInterpreter<int>
{
  /// <summary>
  /// Only the values 0 to 3 have names here, and any other value has no entry.
  /// </summary>
  private static readonly Dictionary<int, string> valueNames = new Dictionary<int, string>()
  {
    {
      0,
      StringTable.GetTagName(-510336481)
    },
    {
      1,
      StringTable.GetTagName(-510326195)
    },
    {
      2,
      StringTable.GetTagName(-510326180)
    },
    {
      3,
      StringTable.GetTagName(-510326209)
    }
  };
}
