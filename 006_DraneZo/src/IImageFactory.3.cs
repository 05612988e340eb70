/// <summary>
/// Creates raster images from bytes, byte slices, streams, pixel buffers or a blank width and
/// height, builds a tiled viewport from bounds, an angle and styles, extracts points from a source,
/// and is disposable.
/// </summary>
internal interface IImageFactory : IGradientBuilder, System.IDisposable { IViewport CreateImage(System.Drawing.RectangleF bounds, float angle, bool scale, IOutlineStyle[] styles, TileMode tileMode); IRasterSurface CreateImageFromBytes(byte[] data); IRasterSurface CreateImageFromSegment(byte[] data, int offset, int count); IRasterSurface CreateImageFromStream(System.IO.Stream stream); IRasterSurface CreateImageFromSource(IPixelBuffer source); IRasterSurface CreateBlankImage(int width, int height); IMetricsSource CreateImageData(byte[] data); System.Drawing.PointF[] GetPoints(object source); }
