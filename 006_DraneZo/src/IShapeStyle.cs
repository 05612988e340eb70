/// <summary>
/// Shape visibility, fill bounds, stroke matrix, z-order, settable position and size, plus rotation
/// and scale. Glyph helpers measure distance, angle and bounds and set an angle; Linear, EaseIn,
/// EaseOut, Bounce and Elastic map a parameter t; GetNamedValue takes a default value.
/// </summary>
internal interface IShapeStyle
{
bool IsVisible();
BoundingBox2 GetFill();
AffineMatrix6 GetStroke();
uint GetZOrder();
void SetZOrder(uint zOrder);
double GetX();
void SetX(double x);
double GetY();
void SetY(double y);
double GetWidth();
void SetWidth(double width);
double GetHeight();
void SetHeight(double height);
double GetRotation();
double GetScale();
double Distance(GlyphInfo from, GlyphInfo to);
double MeasureAngle(GlyphInfo glyph);
void SetAngle(GlyphInfo glyph, double angle);
BoundingBox2 MeasureBounds(GlyphInfo glyph);
double Linear(double t);
double EaseIn(double t);
double EaseOut(double t);
double Bounce(double t);
double Elastic(double t);
double GetNamedValue(string name, double defaultValue);
}
