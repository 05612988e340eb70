/*
 * Disposable node that holds gradient data through paired getters and setters: stop tables, child
 * nodes, x and y coordinate arrays, weights, a count, an index and one entry. The contract does
 * not tie the count to the array lengths, so callers keep them consistent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface IGradientBuffer : IScopeBuilder, INode, IDisposable
{
    /// <summary>
    /// The stops form a pair of jagged arrays; each element pairs an int, float, int triple with a
    /// dru, float, Color triple.
    /// </summary>
    Tuple<Tuple<Tuple<int, float, int>, Tuple<dru, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<dru, float, Color>>[][]> GetStops();
    void SetStops(Tuple<Tuple<Tuple<int, float, int>, Tuple<dru, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<dru, float, Color>>[][]> stops);
    List<INode> GetChildren();
    void SetChildren(List<INode> children);
    float[] GetXs();
    void SetXs(float[] xs);
    float[] GetYs();
    void SetYs(float[] ys);
    float[] GetWeights();
    void SetWeights(float[] weights);
    int GetCount();
    void SetCount(int count);
    int GetIndex();
    void SetIndex(int index);
    Tuple<int, vyu> GetEntry();
    void SetEntry(Tuple<int, vyu> entry);
}
