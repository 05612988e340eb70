/// <summary>
/// Extends IGraphicsBackend with a gradient overload that adds a float, a bool and a
/// PatternTileMode. It also builds bitmap canvases from bytes, byte ranges, streams, textures or
/// two ints, creates brushes from bytes and extracts points from an object.
/// </summary>
internal interface IGraphicsContext2 : IGraphicsBackend, System.IDisposable {
IPageLayout CreateGradient(System.Drawing.RectangleF p0, float p1, bool p2, GradientStop[] p3, PatternTileMode p4);
IBitmapCanvas DrawImage(byte[] p0);
IBitmapCanvas DrawBytes(byte[] p0, int p1, int p2);
IBitmapCanvas DrawStream(System.IO.Stream p0);
IBitmapCanvas DrawTexture(TextureBrushSource p0);
IBitmapCanvas DrawLine(int p0, int p1);
ResourceScope CreateBrush(byte[] p0);
System.Drawing.PointF[] GetPoints(object p0);
}
