/*
 * Disposable scene element that describes a grid: row and column counts, widths, heights, offsets,
 * child elements, borders, an int-keyed region and colored fill rectangles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface IDataBundle : IProxyLink, ISceneElement, IDisposable
{
    /// <summary>
    /// Borders form a pair of jagged arrays. Each entry pairs an int, float and int tuple with a
    /// LineStyle, float and Color tuple.
    /// </summary>
    Tuple<Tuple<Tuple<int, float, int>, Tuple<LineStyle, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<LineStyle, float, Color>>[][]> GetBorders();
    void SetBorders(Tuple<Tuple<Tuple<int, float, int>, Tuple<LineStyle, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<LineStyle, float, Color>>[][]> borders);
    List<ISceneElement> GetElements();
    void SetElements(List<ISceneElement> elements);
    float[] GetColumnWidths();
    void SetColumnWidths(float[] widths);
    float[] GetRowHeights();
    void SetRowHeights(float[] heights);
    float[] GetOffsets();
    void SetOffsets(float[] offsets);
    int GetRowCount();
    void SetRowCount(int count);
    int GetColumnCount();
    void SetColumnCount(int count);
    Tuple<int, RegionInfo> GetRegion();
    void SetRegion(Tuple<int, RegionInfo> region);
    List<KeyValuePair<RectangleF, Color>> GetFills();
    void SetFills(List<KeyValuePair<RectangleF, Color>> fills);
}
