/// <summary>
/// Factory for drawing objects placed with float coordinates. It builds images from a file or
/// bytes, and polygons from four or three corners or a bbg point array. It also builds polylines,
/// several text forms, groups, layers, pens, styled groups and gradients. Most shape and text
/// methods take an xzj fill, which CreateFill builds from integer ARGB or float RGB values. Points
/// made by CreatePoint are bbg values, accepted by the polyline, group-origin and polygon
/// overloads. Text methods share the font name, FontStyle and size arguments. CreateMatrix returns
/// the fne that TransformPath takes, and IsFontOfType checks an oyb against a Type.
/// </summary>
internal interface IGraphicsContext2 {
  zmr CreateImage(float x, float y, float width, float height, System.IO.FileInfo file);
  zmr CreateImage(float x, float y, float width, float height, byte[] data);
  lwr CreatePolygon(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, xzj fill);
  lwr CreatePolygon(float x1, float y1, float x2, float y2, float x3, float y3, xzj fill);
  kvk CreatePolyline(xzj fill, float[] coordinates);
  kvk CreatePolyline(xzj fill, bbg[] points);
  buq MeasureText(string text, float fontSize, float maxWidth);
  abmr DrawTextWithFormat(string text, xzj fill, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize, cxk format);
  xwe CreateText(string text, xzj fill, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize);
  xwe CreateText(System.Collections.Generic.IList<oyb> items, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize);
  kuj DrawStringLayout(string text, xzj fill, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize);
  xkc DrawFormattedText(string text, xzj fill, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize, cxk format);
  gol CreateGroup(oyb[] items);
  gol CreateGroup(bbg origin, System.Drawing.SizeF size, oyb[] items);
  uaw CreatePen(oyb[] items);
  obn CreateLayer(float x, float y, oyb[] items);
  obn CreateLayer(float x, float y, float width, float height, oyb[] items);
  ajj CreateStyledGroup(xzj fill, oyb[] items);
  jfu CreateGradient(oyb[] items);
  oyb GetFont(System.Type type);
  bool IsFontOfType(oyb item, System.Type type);
  abmr CreateTextPath(string text, System.Drawing.FontStyle style, float fontSize, float x, float y);
  xzj CreateFill(int alpha, int red, int green, int blue);
  ety CreateFontHandle(string fontName, float fontSize, System.Drawing.FontStyle style);
  bbg CreatePoint(float x, float y);
  xzj CreateFill(float red, float green, float blue);
  lwr CreatePolygon(bbg[] points, xzj fill);
  System.Drawing.Color CreateColor(int red, int green, int blue);
  fgu TransformPath(fne path, float factor);
  fne CreateMatrix(BrushType type, xzj fill);
}
