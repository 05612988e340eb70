/*
 * Builds one object from the Aspose.Cells assembly in the static constructor, which runs once per
 * application domain. It passes AssemblyLoader.Create four long parameter types and matching long
 * values, index for index.
 */
using System;
using Aspose.Cells;

internal static class CellsAssemblyHolder
{
  private static readonly object cellsComponent;

  static CellsAssemblyHolder()
  {
    object[] array = new object[4]
    {
      0L,
      0L,
      0L,
      0L
    };
    Type[] array2 = new System.Type[4]
    {
      typeof(long),
      typeof(long),
      typeof(long),
      typeof(long)
    };
    Type[] types = array2;
    object[] values = array;
    cellsComponent = AssemblyLoader.Create(typeof(Workbook).Assembly, types, values);
  }
}
