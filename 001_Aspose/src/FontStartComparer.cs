using System;
using System.Collections;
using Aspose.Cells;

/// <summary>
/// Compares font settings by their start index.
/// </summary>
sealed class FontStartComparer : IComparer
{
 /// <summary>
 /// Compares two objects.
 /// </summary>
 int IComparer.Compare(Object first, Object second)
 {
  FontSetting fs1 = (FontSetting)first;
  FontSetting fs2 = (FontSetting)second;
  // Sorts ascending by StartIndex; subtraction is fine while both indexes are non-negative ints.
  return fs1.StartIndex - fs2.StartIndex;
 }
}
