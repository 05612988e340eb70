/*
 * A disposable tree marker that stores gradient data as get/set pairs. The stored data covers
 * nested stop tables, child markers, three float arrays (positions, offsets and weights), a start
 * and end index, and GradientData paired with an int.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface IGradientStore : ITreeWalker2, IMarker, IDisposable
{
    /// <summary>
    /// Two jagged arrays of stops, where each entry pairs an (int, float, int) triple with a
    /// (GradientColorKind, float, Color) triple; SetStops takes the same shape.
    /// </summary>
    Tuple<
        Tuple<Tuple<int, float, int>, Tuple<GradientColorKind, float, Color>>[][],
        Tuple<Tuple<int, float, int>, Tuple<GradientColorKind, float, Color>>[][]> GetStops();
    void SetStops(
        Tuple<
            Tuple<Tuple<int, float, int>, Tuple<GradientColorKind, float, Color>>[][],
            Tuple<Tuple<int, float, int>, Tuple<GradientColorKind, float, Color>>[][]> stops);
    List<IMarker> GetChildren();
    void SetChildren(List<IMarker> children);
    float[] GetPositions();
    void SetPositions(float[] positions);
    float[] GetOffsets();
    void SetOffsets(float[] offsets);
    float[] GetWeights();
    void SetWeights(float[] weights);
    int GetStartIndex();
    void SetStartIndex(int index);
    int GetEndIndex();
    void SetEndIndex(int index);
    Tuple<int, GradientData> GetData();
    void SetData(Tuple<int, GradientData> data);
}
