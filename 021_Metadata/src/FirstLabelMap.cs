/*
 * Maps the integer values 0 through 3 to display names, each fetched once from StringTable by a
 * fixed key when the class is first initialized.
 */
using System.Collections.Generic;

internal sealed class FirstLabelMap : EnumValueInterpreter<int>
{
  private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>()
  {
    {
      0,
      StringTable.GetTagName(-510327090)
    },
    {
      1,
      StringTable.GetTagName(-510327134)
    },
    {
      2,
      StringTable.GetTagName(-510327115)
    },
    {
      3,
      StringTable.GetTagName(-510327159)
    }
  };
}
