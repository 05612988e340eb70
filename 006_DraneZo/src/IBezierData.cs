using System;
using System.Collections.Generic;
using System.Drawing;
/// <summary>
/// Disposable layout element that exposes grid data through paired getters and setters. It carries
/// child layout elements, float arrays of widths, heights and spacings, row and column counts, a
/// default entry pairing an int with a CellEntry, and a nested curve point structure.
/// </summary>
internal interface IBezierData : IModelElement, ILayoutElement, IDisposable
{
  /// <summary>
  /// Both items of the outer tuple are jagged arrays. Each element pairs an (int, float, int)
  /// triple with a (BorderLineStyle, float, Color) triple.
  /// </summary>
  Tuple<Tuple<Tuple<int, float, int>, Tuple<BorderLineStyle, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<BorderLineStyle, float, Color>>[][]> GetCurvePoints();

  void SetCurvePoints(
    Tuple<Tuple<Tuple<int, float, int>, Tuple<BorderLineStyle, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<BorderLineStyle, float, Color>>[][]> value);

  List<ILayoutElement> GetChildren4();

  void SetChildren(List<ILayoutElement> value);

  float[] GetWidths();

  void SetWidths(float[] value);

  float[] GetHeights();

  void SetHeights(float[] value);

  float[] GetSpacings();

  void SetSpacings(float[] value);

  int GetColumnCount();

  void SetColumnCount(int value);

  int GetRowCount();

  void SetRowCount(int value);

  Tuple<int, CellEntry> GetDefaultEntry();

  void SetDefaultEntry(Tuple<int, CellEntry> value);
}
