/// <summary>
/// Shape that exposes raw data, an adjustable width, bounds and colors; it is IDisposable, so
/// release it with Dispose or a using block.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.DualInterface)]
internal interface IGlyphShape : IShapeBase, Point2, System.IDisposable
{
    byte[] GetData();
    float GetWidth();
    void SetWidth(float width);
    System.Drawing.RectangleF GetBounds();
    System.Drawing.Color[] GetColors();
}
