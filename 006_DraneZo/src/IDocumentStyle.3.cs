/*
 * Disposable content source holding two jagged color tables, a layer list, x-offset, y-offset and
 * width arrays, a page count, integer flags and a default layout pair.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface IDocumentStyle : IContentSource, IPdfElement, IDisposable
{
    /// <summary>
    /// Each table entry pairs an (int, float, int) triple with an (iox, float, Color) triple, and
    /// the two tables form one Tuple.
    /// </summary>
    Tuple<Tuple<Tuple<int, float, int>, Tuple<iox, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<iox, float, Color>>[][]> GetColorTable();

    void SetColorTable(Tuple<Tuple<Tuple<int, float, int>, Tuple<iox, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<iox, float, Color>>[][]> arg0);

    List<IPdfElement> GetLayers();

    void SetLayers(List<IPdfElement> arg0);

    float[] GetXOffsets();

    void SetXOffsets(float[] arg0);

    float[] GetYOffsets();

    void SetYOffsets(float[] arg0);

    float[] GetWidths();

    void SetWidths(float[] arg0);

    int GetPageCount();

    void SetPageCount(int arg0);

    int GetFlags();

    void SetFlags(int arg0);

    Tuple<int, ijm> GetDefaultLayout();

    void SetDefaultLayout(Tuple<int, ijm> arg0);
}
