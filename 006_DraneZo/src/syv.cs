/*
 * A disposable tile store with getter and setter pairs for tile data, layers, widths, heights,
 * offsets, column and row counts and a palette, plus a paint node and a key resolver.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface ITileStore : IVisualSequence, IBlockSource2, IDisposable
{
    /// <summary>
    /// Tile data is a pair of jagged arrays. Each element pairs an int, float, int triple with an
    /// sgv, float, Color triple.
    /// </summary>
    Tuple<Tuple<Tuple<int, float, int>, Tuple<sgv, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<sgv, float, Color>>[][]> GetTileData();

    void SetTileData(Tuple<Tuple<Tuple<int, float, int>, Tuple<sgv, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<sgv, float, Color>>[][]> tileData);

    List<IBlockSource2> GetLayers();

    void SetLayers(List<IBlockSource2> layers);

    float[] GetWidths();

    void SetWidths(float[] widths);

    float[] GetHeights();

    void SetHeights(float[] heights);

    float[] GetOffsets();

    void SetOffsets(float[] offsets);

    int GetColumnCount();

    void SetColumnCount(int columnCount);

    int GetRowCount();

    void SetRowCount(int rowCount);

    /// <summary>
    /// The palette pairs an int with an fft value.
    /// </summary>
    Tuple<int, fft> GetPalette();

    void SetPalette(Tuple<int, fft> palette);
}

internal interface IPaintNode
{
    /// <summary>
    /// Paint receives two font collections, a brush, and a location and size as float
    /// System.Drawing values.
    /// </summary>
    void Paint(FontCollection fonts, FontCollection fallbackFonts, rvt brush, PointF location, SizeF size);
}

internal interface IResolver4
{
    lvs Resolve(cqk key);
}
