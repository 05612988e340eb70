/*
 * A disposable node container with paired get and set accessors for nested stop data, a child node
 * list, offset, width and dash arrays, int flags, a count and a marker tuple.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface IGradientSource : INodeContainer, INode2, IDisposable
{
    /// <summary>
    /// Both halves of the tuple are jagged arrays whose entries pair an int, float, int triple with
    /// a color space, a float and a System.Drawing Color.
    /// </summary>
    Tuple<Tuple<Tuple<int, float, int>, Tuple<IColorSpace2, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<IColorSpace2, float, Color>>[][]> GetStops();

    void SetStops(Tuple<Tuple<Tuple<int, float, int>, Tuple<IColorSpace2, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<IColorSpace2, float, Color>>[][]> stops);

    List<INode2> GetChildren4();

    void SetChildren(List<INode2> children);

    float[] GetOffsets();

    void SetOffsets(float[] offsets);

    float[] GetWidths();

    void SetWidths(float[] widths);

    float[] GetDashes();

    void SetDashes(float[] dashes);

    int GetFlags();

    void SetFlags(int flags);

    int GetCount();

    void SetCount(int count);

    Tuple<int, IMarkerStyle> GetMarker();

    void SetMarker(Tuple<int, IMarkerStyle> marker);
}
