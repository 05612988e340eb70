/*
 * Disposable node holding a pair of jagged stop arrays, plus child nodes, weights, offsets,
 * spacing, rank, depth and a current int and ukp pair, each with a getter and setter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface IGradientStops : ISpanCollection, IDocumentNode5, IDisposable
{
    /// <summary>
    /// Each stop is ((int, float, int), (dgo, float, Color)), and the outer tuple carries two
    /// jagged arrays of such stops.
    /// </summary>
    Tuple<Tuple<Tuple<int, float, int>, Tuple<dgo, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<dgo, float, Color>>[][]> GetStops();

    void SetStops(Tuple<Tuple<Tuple<int, float, int>, Tuple<dgo, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<dgo, float, Color>>[][]> stops);

    List<IDocumentNode5> GetChildren2();

    void SetChildren(List<IDocumentNode5> children);

    float[] GetWeights();

    void SetWeights(float[] weights);

    float[] GetOffsets();

    void SetOffsets(float[] offsets);

    float[] GetSpacing();

    void SetSpacing(float[] spacing);

    int GetRank();

    void SetRank(int rank);

    int GetDepth();

    void SetDepth(int depth);

    Tuple<int, ukp> GetCurrent();

    void SetCurrent(Tuple<int, ukp> current);
}
