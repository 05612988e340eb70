/// <summary>
/// Turns a packed bitmap with one bit per pixel into rectangles, one for each horizontal run of
/// clear bits in a row. TraceBitmap walks the rows from last to first. TraceRow scans each row left
/// to right and collects runs, and AddRun scales and offsets each run. Each rectangle goes to two
/// places: as a LineShape, three LineSegments and a Point2D on the drawing root, and as a rectangle
/// on the GraphicsPath that GetPath returns.
/// </summary>
internal sealed class BitmapPathTracer {
  private System.Drawing.Drawing2D.GraphicsPath path;
  private Drawing2 drawing;
  private double scaleX;
  private double scaleY;
  public BitmapPathTracer(Drawing2 drawing,double scaleX,double scaleY) {
    this.drawing = drawing;
    this.scaleX = scaleX;
    this.scaleY = scaleY;
    path = new System.Drawing.Drawing2D.GraphicsPath();
  }
  public System.Drawing.Drawing2D.GraphicsPath GetPath() {
    return path;
  }
  public void TraceBitmap(BitmapSource bitmap) {
    var run = new PixelRun(-1,-1);
    // Each row is padded to a whole number of bytes, so a width of 10 pixels gives a stride of 16
    // bits.
    var strideBits = bitmap.GetWidth();
    if (strideBits % 8 > 0) {
      strideBits = (strideBits / 8 + 1) * 8;
    }

    for (var row = bitmap.GetHeight() - 1;row > -1;row--) {
      TraceRow(bitmap,run,row,strideBits);
    }
  }
  /// <summary>
  /// PixelRun is a struct passed by value, so changes made here never reach the caller, and every
  /// row starts from the caller's run, which stays empty.
  /// </summary>
  private void TraceRow(BitmapSource bitmap,PixelRun run,int row,int strideBits) {
    for (var column = 0;column < bitmap.GetWidth();column++) {
      var bitIndex = row * strideBits + column;
      var byteIndex = (int)(bitIndex / 8.0);
      var bitOffset = bitIndex - byteIndex * 8;
      // Bits are read most significant first: bitOffset 0 tests 0x80 and bitOffset 7 tests 0x01.
      // The shift count is 7 - bitOffset because subtraction binds tighter than the shift.
      var isSet = (bitmap.GetData()[byteIndex] & 1 << 7 - bitOffset) != 0;

      // A clear bit starts or extends a run, and a set bit closes any open run.
      if ((!isSet)) {
        if (run.IsEmpty()) {
          run = new PixelRun(column,row);
        }
        else {
          run.endColumn++;
        }
      }
      else if (!run.IsEmpty()) {
        AddRun(bitmap,run);
        run = PixelRun.Empty;
      }
    }

    // A run that reaches the row's last column is closed here.
    if (!run.IsEmpty()) {
      AddRun(bitmap,run);
      run = PixelRun.Empty;
    }
  }
  private void AddRun(BitmapSource bitmap,PixelRun run) {
    var left = (run.startColumn + bitmap.GetOffsetX()) * scaleX;
    var right = (run.endColumn + bitmap.GetOffsetX()) * scaleX;
    // This reduces to (offsetY - row) * scaleY. With offsetY 0, row 3 and scaleY 1, top is -3, so
    // the rectangle starts at y 3 after negation.
    var top = (bitmap.GetHeight() - run.row - (bitmap.GetHeight() - bitmap.GetOffsetY())) * scaleY;

    drawing.GetRoot().GetShapes().Add(new LineShape(left,-top));
    drawing.GetRoot().GetShapes().Add(new LineSegment(left,-top + scaleY));
    // Adding scaleX to right makes the end column inclusive: columns 2 to 4 with scaleX 1 span x
    // from 2 to 5.
    drawing.GetRoot().GetShapes().Add(new LineSegment(right + scaleX,-top + scaleY));
    drawing.GetRoot().GetShapes().Add(new LineSegment(right + scaleX,-top));
    drawing.GetRoot().GetShapes().Add(new Point2D(left,-top));
    path.AddRectangle(new System.Drawing.RectangleF((float)left,(float)-top,(float)
                                                                     (right + scaleX - left),System.Math.Abs((float)scaleY)));
  }
  private struct PixelRun {
    public int startColumn;
    public int endColumn;
    public int row;
    public PixelRun(int column,int row) {
      startColumn = column;
      endColumn = startColumn;
      this.row = row;
    }
    public static BitmapPathTracer.PixelRun Empty = new PixelRun(-1,-1);
    public bool IsEmpty() {
      // Only the start column and the row are compared, and endColumn plays no part.
      return startColumn == Empty.startColumn && row == Empty.row;
    }
  }
}
