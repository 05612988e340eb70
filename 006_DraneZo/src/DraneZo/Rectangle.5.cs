using System;
namespace DraneZo 
{

/// <summary>
/// Rectangle object to work with PDF documents
/// </summary>
public sealed class Rectangle : ICloneable 
{
  #region Private members
  private double llx;
  private double lly;
  private double urx;
  private double ury;
  private bool isEmpty;
  #endregion

  #region Constructor
  /// <summary>
  /// Creates rectangle with specified boundaries
  /// </summary>
  /// <param name="lowerLeftX">Lower left corner X value</param>
  /// <param name="lowerLeftY">Lower left corner Y value</param>
  /// <param name="upperRightX">Upper right corner X value</param>
  /// <param name="upperRightY">Upper right corner Y value</param>
  public Rectangle(double lowerLeftX, double lowerLeftY, double upperRightX, double upperRightY, bool autoUpdate = true)
              :this(lowerLeftX, lowerLeftY , upperRightX, upperRightY, false, autoUpdate)
  {}
  /// <summary>
  /// Only Empty passes isTrivial as true, so every other instance reports IsEmpty false, including
  /// Trivial and any Clone of Empty.
  /// </summary>
  private Rectangle(double lowerLeftX, double lowerLeftY , double upperRightX, double upperRightY, bool isTrivial, bool autoUpdate)
  {
    // With autoUpdate off, reversed corners throw; with it on, they are swapped by Normalize
    // instead.
    if( !autoUpdate ) {
      if (lowerLeftX > upperRightX)
        throw new ArgumentException(StringTable2.GetString2(-1500511255));
      if (lowerLeftY > upperRightY)
        throw new ArgumentException(StringTable2.GetString2(-1500511357));
    }
    this.llx = lowerLeftX;
    this.lly = lowerLeftY;
    this.urx = upperRightX;
    this.ury = upperRightY;
    this.isEmpty = isTrivial;
    if (autoUpdate)
      this.Normalize();
  }
  #endregion
  public static Rectangle Empty
  {
    get { return emptyRect; }
  }

  /// <summary>
  /// A single shared instance; the public setters and in-place methods change it for every caller.
  /// </summary>
  private static Rectangle emptyRect = new Rectangle(0, 0, 0, 0, true, true);

  /// <summary>
  /// Gets the width of a rectangle.
  /// </summary>
  public double Width
  {
    // Abs keeps the size positive when the setters or Rotate(int) leave the corners reversed.
    get { return Math.Abs(URX-LLX); }
  }

  /// <summary>
  /// Gets the height of a rectangle.
  /// </summary>
  public double Height
  {
    get { return Math.Abs(URY-LLY); }
  }

  /// <summary>
  /// Gets or sets the x-coordinate of the lower left corner of a rectangle.
  /// </summary>
  public double LLX
  {
    get { return this.llx; }
    // The setters never normalize, so LLX may end up above URX.
    set { this.llx = value; }
  }

  /// <summary>
  /// Gets or sets the y-coordinate of the lower left corner of a rectangle.
  /// </summary>
  public double LLY
  {
    get { return this.lly; }
    set { this.lly = value; }
  }

  /// <summary>
  /// Gets or sets the x-coordinate of the of the upper right corner of a rectangle.
  /// </summary>
  public double URX
  {
    get { return this.urx; }
    set { this.urx = value; }
  }

  /// <summary>
  /// Gets or sets the y-coordinate of the of the upper right corner of a rectangle.
  /// </summary>
  public double URY
  {
    get { return this.ury; }
    set { this.ury = value; }
  }

  /// <summary>
  /// Sorts each axis so llx &lt;= urx and lly &lt;= ury; for example (5, 1, 2, 4) becomes (2, 1, 5,
  /// 4).
  /// </summary>
  private void Normalize()
  {
    double left = Math.Min(this.llx, this.urx);
    double top = Math.Min(this.lly, this.ury);
    double right = Math.Max(this.llx, this.urx);
    double bottom = Math.Max(this.lly, this.ury);
    this.llx = left;
    this.lly = top;
    this.urx = right;
    this.ury = bottom;
  }

  /// <summary>
  /// Initializes a new instance of the System.Drawing.Rectangle structure from Rectangle 
  /// </summary>
  /// <returns>Instance of the System.Drawing.Rectangle</returns>
  public System.Drawing.Rectangle ToRect()
  {
    // Each value truncates toward zero separately; corners 0.6 and 2.4 give X 0 and width 1.
    return new System.Drawing.Rectangle((int)this.LLX, (int)this.LLY, (int)this.Width, (int)this.Height);
  }

  /// <summary>
  /// Initializes a new instance of the System.Drawing.RectangleF structure from Rectangle 
  /// </summary>
  /// <returns>Instance of the System.Drawing.RectangleF</returns>
  internal System.Drawing.RectangleF ToRectF()
  {
    return new System.Drawing.RectangleF((float)this.LLX, (float)this.LLY, (float)this.Width, (float)this.Height);
  }

  public static Rectangle FromRect(System.Drawing.Rectangle src)
  {
    // src.Top is used as the lower Y; a negative size is fixed by Normalize.
    return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height);
  }

  public static Rectangle FromRect(System.Drawing.RectangleF src)
  {
    return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height);
  }

  internal AnnotationReference ToPolygonPath(IDocumentNode node)
  {
    IDocumentNode rect = node;
    IDocumentNode2[] objs = new IDocumentNode2[] { new PdfNumberObject(this.llx), new PdfNumberObject(this.lly), new PdfNumberObject(this.urx), new PdfNumberObject(this.ury) };
    
    return new AnnotationReference(rect, objs);
  }

  /// <summary>
  /// Expects four invariant-culture numbers separated by commas; the third and fourth are passed as
  /// the upper-right X and Y. Extra tokens are ignored, and a null string, a missing token or a bad
  /// number all surface as PdfException.
  /// </summary>
  public static Rectangle Parse(string value)
  {
    System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;

    double left=0.0, bottom=0.0, width = 0.0, height = 0.0;
    try
    {
      string[] tokens = value.Split(',');
      left = double.Parse(tokens[0], ci);
      bottom = double.Parse(tokens[1], ci);
      width = double.Parse(tokens[2], ci);;
      height = double.Parse(tokens[3], ci);;
        
      return new Rectangle(left, bottom, width, height);
    }
    catch (Exception)
    {
      throw new PdfException(StringTable2.GetString2(-1500511401));
    }
  }

  public static Rectangle Trivial
  {
    get
    {
      return new Rectangle(0, 0, 0, 0);
    }
  }

  /// <summary>
  /// Gets a value indicating whether this rectangle trivial
  /// </summary>  
  public bool IsTrivial
  {
    get
    {
      // Compares exact zeros and does not depend on the isEmpty flag.
      return ((this.LLX==0) && (this.LLY==0) && (this.URX==0) && (this.URY==0));
    }
  }

  /// <summary>
  /// Gets a value indicating whether this rectangle is empty.
  /// </summary>
  public bool IsEmpty
  {
    get { return this.isEmpty; }
  }

  /// <summary>
  /// Gets a value indicating whether this rectangle is a point.
  /// </summary>
  public bool IsPoint
  {
    get { return DoubleComparer.AreEqual(this.LLX, this.URX) && DoubleComparer.AreEqual(this.LLY, this.URY);}
  }

  /// <summary>
  /// Tests whether obj is a Rectangle with the same location and size of this Rectangle.
  /// </summary>
  /// <param name="other">Rectangle to test</param>
  /// <returns></returns>
  public bool Equals(Rectangle other)
  {
    return ( (LLX == other.LLX)
      && (LLY == other.LLY)
      && (URX == other.URX)            
      && (URY == other.URY));
  }

  /// <summary>
  /// Checks if the rect is almost equals to another one
  /// </summary>
  /// <returns>True - rectangles are almost equals</returns>
  public bool NearEquals(Rectangle other, double delta)
  {
    // The comparison is strict, so a delta of zero always returns false.
    return ((Math.Abs(LLX - other.LLX) < delta)
      && (Math.Abs(LLY - other.LLY) < delta)
      && (Math.Abs(URX - other.URX) < delta)            
      && (Math.Abs(URY - other.URY) < delta));
  }

  /// <summary>
  /// Touching segments give a zero-length pair such as [3, 3]; null only when disjoint.
  /// </summary>
  private double[] IntersectSegments(double line1Left, double line1Right, double line2Left, double line2Right)
  {
    //find a line gathering which begins last
    double gatherSegmentLeft = Math.Max(line1Left, line2Left);

    //find a line gathering which ends first
    double gatherSegmentRight = Math.Min(line1Right, line2Right);

    // that line crossing doesn't exist ?
    if (gatherSegmentLeft > gatherSegmentRight)
      return null;

    return new double[] { gatherSegmentLeft, gatherSegmentRight };
  }

  /// <summary>
  /// Assumes both rectangles are normalized. Shared edges yield a zero-width rectangle, not null.
  /// </summary>
  public Rectangle Intersect(Rectangle otherRect)
  {
    var left = this.LLX > otherRect.LLX ? this.LLX : otherRect.LLX;
    var right = this.URX < otherRect.URX ? this.URX : otherRect.URX;
    if (left <= right)
    {
      var bottom = this.LLY > otherRect.LLY ? this.LLY : otherRect.LLY;
      var top = this.URY < otherRect.URY ? this.URY : otherRect.URY;
      if (bottom <= top)
        return new Rectangle(left, bottom, right, top);
    }

    return null;
  }

  public Rectangle Join(Rectangle otherRect)
  {
    // Returns this instance itself, not a copy.
    if (otherRect == null)
      return this;
    // otherRect is normalized in place, so the caller's object may have its corners swapped.
    otherRect.Normalize();
    return new Rectangle(
      Math.Min(this.LLX, otherRect.LLX),
      Math.Min(this.LLY, otherRect.LLY),
      Math.Max(this.URX, otherRect.URX),
      Math.Max(this.URY, otherRect.URY));
  }

  /// <summary>
  /// Intersects in place. For disjoint boxes Normalize swaps the crossed values: X ranges 0..2 and
  /// 5..7 give 2..5.
  /// </summary>
  internal void CopyBoundsFrom(Rectangle rr)
  {
    this.llx = Math.Max(this.LLX, rr.LLX);
    this.urx = Math.Min(this.URX, rr.URX);
    this.lly = Math.Max(this.LLY, rr.LLY);
    this.ury = Math.Min(this.URY, rr.URY);
    this.Normalize();
  }

  /// <summary>
  /// Checks whether rectangles are intersecting
  /// </summary>        
  public bool IsIntersect(Rectangle otherRect)
  {
    // Edges that only touch count as intersecting.
    if ((this.LLX > otherRect.URX) || (this.URX < otherRect.LLX))
      return false;

    if ((this.LLY > otherRect.URY) || (this.URY < otherRect.LLY))
      return false;

    return true;
  }

  /// <summary>
  /// Checks whether rectangle contains the point
  /// </summary>
  /// <param name="point">Point to check</param>   
  public bool Contains(Point point, bool inclusive = false)
  {
    if (!inclusive)
      return (point.X > LLX) && (point.X < URX) && (point.Y > LLY) && (point.Y < URY);
    return (point.X >= LLX) && (point.X <= URX) && (point.Y >= LLY) && (point.Y <= URY);
  }

  /// <summary>
  /// Checks whether all points of line are in the rect
  /// </summary>
  public bool ContainsLine(double x1, double y1, double x2, double y2)
  {
    // A box is convex, so both endpoints inside means the whole segment is inside.
    return ContainsPoint(x1, y1) && ContainsPoint(x2, y2);
  }

  /// <summary>
  /// Checks whether rectangle contains the point
  /// </summary>
  public bool ContainsPoint(double x, double y)
  {
    return (x > LLX) && (x < URX) && (y > LLY) && (y < URY);
  }

  /// <summary>
  /// Gets the center of the rectangle
  /// </summary>
  /// <returns>Coordinates of rectangle center</returns>
  public Point Center()
  {
    return new Point((LLX+URX)/2, (LLY+URY)/2);
  }

  /// <summary>
  /// Normalizes this instance in place. The angle is in radians, and r is turned about its
  /// lower-left corner; below 0.0001 the plain corner test is used.
  /// </summary>
  internal bool ContainsRotated(Rectangle r, double angle)
  {
    Normalize();
    if (!CharTable.NearlyEqual(angle, 0, 0.0001))
    {
      //r rectangle is rotated, so each of its corners must be checked
      if (!IsCornerInside(r.LLX, r.LLY))
        return false;

      //corner opposite to the base corner
      double baseLLX = r.LLX;
      double baseLLY = r.LLY;
      double LLX = baseLLX + r.Width * Math.Cos(angle) - r.Height * Math.Sin(angle);
      double LLY = baseLLY + r.Width * Math.Sin(angle) + r.Height * Math.Cos(angle);
      if (!IsCornerInside(LLX, LLY))
        return false;

      //corner along the width
      LLX = baseLLX + r.Width * Math.Cos(angle);
      LLY = baseLLY + r.Width * Math.Sin(angle);
      if (!IsCornerInside(LLX, LLY))
        return false;

      //corner along the height
      LLX = baseLLX - r.Height * Math.Sin(angle);
      LLY = baseLLY + r.Height * Math.Cos(angle);
      if (!IsCornerInside(LLX, LLY))
        return false;

      return true;
    }

    return ContainsCorners(r);
  }

  internal bool ContainsCorners(Rectangle r)
  {
    //all corners of r rectangle must be in
    if (IsCornerInside(r.URX, r.URY) && IsCornerInside(r.URX, r.LLY) && IsCornerInside(r.LLX, r.URY))
      return IsCornerInside(r.LLX, r.LLY);

    return false;
  }

  /// <summary>
  /// Half-open: lower and left edges are inside, upper and right edges are not, so a rectangle does
  /// not pass ContainsCorners against itself.
  /// </summary>
  private bool IsCornerInside(double x, double y)
  {
    if ((x < LLX) || (x >= URX))
      return false;

    if ((y < LLY) || y >= URY)
      return false;

    return true;
  }

  /// <summary>
  /// A 90 or 270 turn swaps X and Y of both corners; any other value leaves the rectangle
  /// unchanged.
  /// </summary>
  public void Rotate(Rotation angle)
  {
    if (angle == Rotation.on90 || angle == Rotation.on270)
    {
      var swap = this.llx;
      this.llx = this.lly;
      this.lly = swap;

      swap = this.urx;
      this.urx = this.ury;
      this.ury = swap;
    }
  }

  public void Rotate(int angle)
  {
    // 0 and 360 are both accepted.
    if (angle < 0 || angle > 360)
      throw new ArgumentOutOfRangeException(StringTable2.GetString2(-1500511375), StringTable2.GetString2(-1500511382));

    double angleRad = angle * System.Math.PI / 180;

    // Center and corners are rounded to two decimals. The result is not normalized: at 0 degrees a
    // box 0,0,4,2 becomes llx 4, lly 0, urx 0, ury 2, while Width and Height stay 4 and 2.
    double centerX = System.Math.Round(((this.llx + this.urx) / 2), 2);
    double centerY = System.Math.Round(((this.lly + this.ury) / 2), 2);
    double hs, ws;
    hs = this.Height;
    ws = this.Width;

    this.llx = System.Math.Round(centerX + ((ws / 2) * System.Math.Cos(angleRad)) + ((hs / 2) * System.Math.Sin(angleRad)), 2);
    this.lly = System.Math.Round(centerY - ((hs / 2) * System.Math.Cos(angleRad)) + ((ws / 2) * System.Math.Sin(angleRad)), 2);
    this.urx = System.Math.Round(centerX - ((ws / 2) * System.Math.Cos(angleRad)) - ((hs / 2) * System.Math.Sin(angleRad)), 2);
    this.ury = System.Math.Round(centerY + ((hs / 2) * System.Math.Cos(angleRad)) - ((ws / 2) * System.Math.Sin(angleRad)), 2);
  }
  #region ICloneable Members

  public object Clone()
  {
    // The public constructor normalizes the copy.
    return new Rectangle(LLX, LLY, URX, URY);
  }

  #endregion

  public Point[] ToPoints()
  {
    // Order is lower-left, upper-left, upper-right, lower-right.
    Point[] points = new Point[4];
    points[0] = new Point(LLX, LLY);
    points[1] = new Point(LLX, URY);
    points[2] = new Point(URX, URY);
    points[3] = new Point(URX, LLY);
    return points;
  }

  internal static Rectangle FromBounds(INumericRange[] stroke)
  {
    // Only the first non-null entry is used; the rest are ignored. An empty or all-null array
    // gives Trivial.
    INumericRange firstNonnull = null;
    foreach (INumericRange each in stroke)
    {
      if (each != null)
      {
        firstNonnull = each;
        break;
      }
    }
    if (firstNonnull == null)
      return Rectangle.Trivial;
    double x1 = firstNonnull.GetMinimum();
    double y1 = firstNonnull.GetMaximum();
    double x2 = firstNonnull.GetSecondMinimum();
    double y2 = firstNonnull.GetSecondMaximum();
    // The first and third values become X, the second and fourth Y, each pair sorted.
    return new Rectangle(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2));
  }

  internal static Rectangle FromPoints(Point[] points)
  {
    if (points.Length == 0)
      return Rectangle.Trivial;
    // Starts as a point at the first entry and grows to cover the others.
    Rectangle r = new Rectangle(points[0].X, points[0].Y, points[0].X, points[0].Y);
    for (int i = 1; i < points.Length; i++)
    {
      if (points[i].X < r.LLX)
        r.LLX = points[i].X;
      if (points[i].X > r.URX)
        r.URX = points[i].X;
      if (points[i].Y < r.LLY)
        r.LLY = points[i].Y;
      if (points[i].Y > r.URY)
        r.URY = points[i].Y;
    }
    return r;
  }

  internal double Area()
  {
    return this.Width * this.Height;
  }

  public void MoveBy(double dx, double dy)
  {
    this.llx += dx;
    this.lly += dy;
    this.urx += dx;
    this.ury += dy;
  }

  /// <summary>
  /// Clamping is monotonic, so corner order is kept without renormalizing.
  /// </summary>
  internal void ClampCoordinates()
  {
    llx = ClampCoordinate(llx);
    lly = ClampCoordinate(lly);
    urx = ClampCoordinate(urx);
    ury = ClampCoordinate(ury);
  }

  /// <summary>
  /// Limits to -32768..32767 inclusive; NaN passes through because both comparisons are false.
  /// </summary>
  private double ClampCoordinate(double v)
  {
    if( v < -32768 )
      return -32768;
    if( v > 32767 )
      return 32767;
    return v;
  }

  /// <summary>
  /// Unlike ContainsRotated, the angle here is in degrees and the turn is about the center; a 4x2
  /// box at 90 degrees gives a 2x4 box with the same center.
  /// </summary>
  internal Rectangle GetRotatedBounds(double angle)
  {
    // convert to radians
    double angleRad = angle * System.Math.PI / 180;

    // first, get the center point of the rect
    Point center = this.Center();

    // then the original width and height
    double originalWidth = this.Width;
    double originalHeight = this.Height;

    // store the bounds
    RotatedBounds bounds = new RotatedBounds();
    bounds.Radians = angleRad;
    bounds.Center2 = center;
    // Double.MinValue is the most negative double, so the first vertex always replaces these
    // seeds.
    bounds.MinX = Double.MaxValue;
    bounds.MinY = Double.MaxValue;
    bounds.MaxX = Double.MinValue;
    bounds.MaxY = Double.MinValue;

    // rotate each vertex
    ExtendRotatedBounds(-(originalWidth / 2.0), -(originalHeight / 2.0), ref bounds);
    ExtendRotatedBounds(originalWidth / 2.0, -(originalHeight / 2.0), ref bounds);
    ExtendRotatedBounds(originalWidth / 2.0, originalHeight / 2.0, ref bounds);
    ExtendRotatedBounds(-(originalWidth / 2.0), originalHeight / 2.0, ref bounds);

    // create the new bounding rect
    return new Rectangle(bounds.MinX, bounds.MinY, bounds.MaxX, bounds.MaxY);
  }

  /// <summary>
  /// bounds is a struct passed by ref so each vertex widens the same copy.
  /// </summary>
  private static void ExtendRotatedBounds(double x, double y, ref RotatedBounds bounds)
  {
    double rx = x * Math.Cos(bounds.Radians) - y * Math.Sin(bounds.Radians);
    double ry = x * Math.Sin(bounds.Radians) + y * Math.Cos(bounds.Radians);

    double finalx = bounds.Center2.X + rx;
    double finaly = bounds.Center2.Y + ry;

    bounds.MinX = Math.Min(bounds.MinX, finalx);
    bounds.MinY = Math.Min(bounds.MinY, finaly);
    bounds.MaxX = Math.Max(bounds.MaxX, finalx);
    bounds.MaxY = Math.Max(bounds.MaxY, finaly);
  }

  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
  private struct RotatedBounds
  {
    public double Radians;
    public Point Center2;
    public double MinX;
    public double MinY;
    public double MaxX;
    public double MaxY;
  }
}
}
