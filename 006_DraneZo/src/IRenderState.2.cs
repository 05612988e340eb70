/*
 * Disposable container and layer that carries rendering data, each item with its own getter and
 * setter. The data is a stop table, child layers, arrays of weights, offsets and widths, an
 * integer mode and depth, a slot pairing an int with a Tag, and a list of rectangle regions with
 * their colors.
 */
using System;
using System.Collections.Generic;
internal interface IRenderState : IContainer, ILayer, IDisposable
{
    /// <summary>
    /// Each half of the pair is a jagged array of tuples. Each tuple joins an (int, float, int)
    /// triple to a (Segment, float, Color) triple.
    /// </summary>
    Tuple<Tuple<Tuple<int, float, int>, Tuple<Segment, float, System.Drawing.Color>>[][], Tuple<Tuple<int, float, int>, Tuple<Segment, float, System.Drawing.Color>>[][]> GetStopTable();
    void SetStopTable(Tuple<Tuple<Tuple<int, float, int>, Tuple<Segment, float, System.Drawing.Color>>[][], Tuple<Tuple<int, float, int>, Tuple<Segment, float, System.Drawing.Color>>[][]> value);
    List<ILayer> GetLayers();
    void SetLayers(List<ILayer> value);
    float[] GetWeights();
    void SetWeights(float[] value);
    float[] GetOffsets();
    void SetOffsets(float[] value);
    float[] GetWidths();
    void SetWidths(float[] value);
    int GetMode();
    void SetMode(int value);
    int GetDepth();
    void SetDepth(int value);
    Tuple<int, Tag> GetSlot();
    void SetSlot(Tuple<int, Tag> value);
    List<KeyValuePair<System.Drawing.RectangleF, System.Drawing.Color>> GetRegions();
    void SetRegions(List<KeyValuePair<System.Drawing.RectangleF, System.Drawing.Color>> value);
}
