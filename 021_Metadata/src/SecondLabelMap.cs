/*
 * Maps the integer values 0, 1 and 2 to display names that StringTable supplies by fixed keys when
 * the class is first initialized.
 */
using System.Collections.Generic;

internal sealed class SecondLabelMap : EnumValueInterpreter<int>
{
  private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>()
  {
    {
      0,
      StringTable.GetTagName(-510310054)
    },
    {
      1,
      StringTable.GetTagName(-510311088)
    },
    {
      2,
      StringTable.GetTagName(-510310112)
    }
  };
}
