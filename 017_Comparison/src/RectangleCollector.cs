/*
 * Collects rectangles in a list fixed at construction. Beside it sits a dirty flag that the
 * constructor clears through SetDirty(false).
 */
using System.Collections.Generic;
using GalnoRas.Comparison.Result;
internal sealed partial class RectangleCollector
{
    private bool isDirty;
    private readonly List<Rectangle> rectangles;
    public RectangleCollector()
    {
        this.SetDirty(false);
        this.rectangles = new List<Rectangle>();
    }
}
