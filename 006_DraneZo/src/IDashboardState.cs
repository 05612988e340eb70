/*
 * Mutable state of a disposable container node: segment tables, a list of input sources, float
 * arrays for widths, heights and offsets, a level, a position and an active cell. Each value is
 * read and replaced through its own get and set pair.
 */
using System;
using System.Collections.Generic;

internal interface IDashboardState : IContainerNode2, IInputSource, IDisposable
{
    /// <summary>
    /// Two jagged arrays of the same element type, where each element pairs an int, float, int
    /// triple with a wql, a float and a color.
    /// </summary>
    System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<wql, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<wql, float, System.Drawing.Color>>[][]> GetSegments();
    void SetSegments(System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<wql, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<wql, float, System.Drawing.Color>>[][]> p0);
    List<IInputSource> GetItems();
    void SetItems(List<IInputSource> p0);
    float[] GetWidths();
    void SetWidths(float[] p0);
    float[] GetHeights();
    void SetHeights(float[] p0);
    float[] GetOffsets();
    void SetOffsets(float[] p0);
    int GetLevel();
    void SetLevel(int p0);
    int GetPosition2();
    void SetPosition(int p0);
    Tuple<int, ljr> GetActiveCell();
    void SetActiveCell(Tuple<int, ljr> p0);
}
