/// <summary>
/// Drawing surface contract in which every draw method except DrawImage ends with a bool check
/// argument. Shapes take a RectangleF, gradients also take start and end points, DrawPolyline takes
/// a flat float array, and DrawGlyphs takes a char buffer with offset and length arrays.
/// </summary>
internal interface IDrawingSurface4{void Clear();void DrawGlyphs(char[]chars,int[]offsets,int[]lengths,bool check);void DrawLinearGradient(System.Drawing.RectangleF rect,System.Drawing.PointF start,System.Drawing.PointF end,bool check);void DrawPolyline(float[] points,bool check);void DrawRadialGradient(System.Drawing.RectangleF rect,System.Drawing.PointF start,System.Drawing.PointF end,bool check);void DrawRect(System.Drawing.RectangleF rect,bool check);void DrawEllipse(System.Drawing.RectangleF rect,bool check);void DrawRoundedRect(System.Drawing.RectangleF rect,float radiusX,float radiusY,bool check);void DrawGradientLine(System.Drawing.RectangleF rect,System.Drawing.PointF start,System.Drawing.PointF end,bool check);void DrawImage(ColorRef image);bool IsClipped();}
