/*
 * Declares a disposable content container that exposes every value through a get/set pair. The
 * values are its child property sets, three float arrays for shifts and x and y offsets, two
 * indices, an indexed source pair and a list of colored rectangles.
 */
using System;
using System.Collections.Generic;
internal interface FlowContainer2 : IContentWriter, IPropertySet, System.IDisposable {
    /// <summary>
    /// The light table is a pair of jagged arrays with the same entry shape: an (int, float, int)
    /// tuple paired with a (Border2, float, Color) tuple.
    /// </summary>
    System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<Border2, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<Border2, float, System.Drawing.Color>>[][]> GetLightTable();
    void SetLightTable(System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<Border2, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<Border2, float, System.Drawing.Color>>[][]> value);
    System.Collections.Generic.List<IPropertySet> GetChildren4();
    void SetChildren(System.Collections.Generic.List<IPropertySet> value);
    float[] GetShifts();
    void SetShifts(float[] value);
    float[] GetXOffsets();
    void SetXOffsets(float[] value);
    float[] GetYOffsets();
    void SetYOffsets(float[] value);
    int GetPrimaryIndex();
    void SetPrimaryIndex(int value);
    int GetSecondaryIndex();
    void SetSecondaryIndex(int value);
    System.Tuple<int, Direction4> GetIndexedSource();
    void SetIndexedSource(System.Tuple<int, Direction4> value);
    /// <summary>
    /// Rectangles are stored as a list of key/value pairs, so the same RectangleF may appear more
    /// than once with different colors.
    /// </summary>
    System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Drawing.RectangleF, System.Drawing.Color>> GetRectangles();
    void SetRectangles(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Drawing.RectangleF, System.Drawing.Color>> value);
}
