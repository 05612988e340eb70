/// <summary>
/// Path builder in which all eleven methods return IPathBuilder6, so calls chain. MoveTo and LineTo
/// take a single value, while CurveTo takes three x, y pairs.
/// </summary>
internal interface IPathBuilder6:IMatrixBase2{
IPathBuilder6 Save();
IPathBuilder6 Flush();
IPathBuilder6 CurveTo(double x1,double y1,double x2,double y2,double x3,double y3);
IPathBuilder6 LineTo(double value);
IPathBuilder6 AddShape(LineCapStyle cap);
IPathBuilder6 AddPath(LineJoinStyle join);
IPathBuilder6 MoveTo(double value);
IPathBuilder6 AddArc(double[]values,double phase);
IPathBuilder6 SetPaint(ClipPathObject paint);
IPathBuilder6 SetLevel(double level);
IPathBuilder6 SetFont(string font);}
