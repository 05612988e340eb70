/// <summary>
/// Cloneable raster source with an emptiness test and a Render call taking a RectangleF, a yjg and
/// a bool.
/// </summary>
internal interface IRasterSource
{
    IRasterSource Clone();

    gwe Render(System.Drawing.RectangleF p0, yjg p1, bool p2);

    bool IsEmpty();
}
