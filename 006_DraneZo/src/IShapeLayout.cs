/// <summary>
/// Layout contract for a shape, with get and set pairs for edges, location, bounds, scale, angle,
/// depth, flags, mode, index, opacity, z-order, origin, size, offset, fill and transform. It also
/// has lifecycle calls and a hit test.
/// </summary>
internal interface IShapeLayout{
void SetBrush(BorderStyle style);
void Reset();
void Update();
void Refresh();
void Pause();
void Resume();
float GetLeft();
void SetLeft(float value);
float GetTop();
void SetTop(float value);
float GetRight();
void SetRight(float value);
int GetZOrder();
/// <summary>
/// SetRect takes an int side selector and four float measures in a single call.
/// </summary>
void SetRect(int side,float margin,float edge,float width,float height);
System.Drawing.PointF GetLocation();
void SetLocation(System.Drawing.PointF value);
System.Drawing.RectangleF GetBounds();
void SetBounds(System.Drawing.RectangleF value);
float GetScale();
void SetScale(float value);
float GetAngle();
void SetAngle(float value);
int GetDepth();
void SetDepth(int value);
int GetFlags();
void SetFlags(int value);
int GetMode();
void SetMode(int value);
int GetIndex();
void SetIndex(int value);
float GetOpacity();
void SetOpacity(float value);
void SetZOrder(int value);
System.Drawing.PointF GetOrigin();
void SetOrigin(System.Drawing.PointF value);
/// <summary>
/// Size travels as a PointF, so its two extents are held in X and Y.
/// </summary>
System.Drawing.PointF GetSize();
void SetSize(System.Drawing.PointF value);
System.Drawing.PointF GetOffset();
void SetOffset(System.Drawing.PointF value);
BorderStyle GetFill();
void SetFill(BorderStyle value);
bool HitTest(HitTestPoint point,bool exact);
ShapeTransform GetTransform();
void SetTransform(ShapeTransform transform);}
