/// <summary>
/// An axis-aligned rectangle: the inherited point is one corner, and the edges lie at X+Width and
/// Y+Height. It offers in-place mutators for union, intersection, inflation and a width/height swap
/// about the center.
/// </summary>
internal class BoundingBox : Point2D {

  private double width;
  private double height;

  #region 構築
  public BoundingBox() : this(0, 0, 0, 0) {
  }

  public BoundingBox(BoundingBox e) : this(e.GetX(), e.GetY(), e.Width(), e.Height()) {
  }

  public BoundingBox(System.Drawing.Rectangle e) : this(e.X, e.Y, e.Width, e.Height) {
  }

  public BoundingBox(double e, double f, double i, double v) : base(e, f) {
    this.SetWidth(i);
    SetHeight(v);
  }
  #endregion

  #region プロパティ
  public double Width() {
    return width;
  }
  public void SetWidth(double e) {
    width = e;
  }
  public double Height() {
    return height;
  }
  public void SetHeight(double e) {
    height = e;
  }
  public void SetBounds(double e, double f, double i, double v) {
    SetX(e);
    SetY(f);
    this.SetWidth(i);
    SetHeight(v);
  }
  public double CenterX() {
    return GetX() + Width() / 2;
  }

  public double CenterY() {
    return GetY() + this.Height() / 2;
  }

  /// <summary>
  /// A null argument leaves the box unchanged; for example, (0,0,2,2) united with (1,1,3,1) becomes
  /// (0,0,4,2).
  /// </summary>
  public void UnionWith(BoundingBox e) {
    if (e != null) {
      double minX = System.Math.Min(GetX(), e.GetX());
      double minY = System.Math.Min(GetY(), e.GetY());
      double maxX = System.Math.Max(GetX() + Width(), e.GetX() + e.Width());
      double maxY = System.Math.Max(GetY() + this.Height(), e.GetY() + e.Height());

      SetX(minX);
      SetY(minY);
      this.SetWidth(maxX - minX);
      SetHeight(maxY - minY);
    }
  }

  /// <summary>
  /// The far edges are computed before SetX/SetY move the origin. Without overlap the width or
  /// height becomes negative: (0,0,1,1) with (2,0,1,1) gives X=2 and width -1.
  /// </summary>
  public void IntersectWith(BoundingBox e) {
    if (e != null) {
      double x11 = GetX() + Width();
      double x12 = e.GetX() + e.Width();
      double y11 = GetY() + this.Height();
      double y12 = e.GetY() + e.Height();
      SetX(System.Math.Max(GetX(), e.GetX()));
      SetY(System.Math.Max(GetY(), e.GetY()));
      this.SetWidth(System.Math.Min(x11, x12) - GetX());
      SetHeight(System.Math.Min(y11, y12) - GetY());
    }
  }

  /// <summary>
  /// A negative amount shrinks the box by that much on every side.
  /// </summary>
  public void Inflate(double e) {
    SetX(GetX() - e);
    SetY(GetY() - e);
    this.SetWidth(Width() + 2 * e);
    SetHeight(this.Height() + 2 * e);
  }

  public Point2D ToPoint() {
    return new Point2D(GetX(), GetY());
  }

  /// <summary>
  /// Keeps the center fixed: (0,0,4,2) has diff 1 and becomes (1,-1,2,4), with the center still at
  /// (2,1).
  /// </summary>
  public void SwapDimensions() {
    double diff = (Width() - this.Height()) / 2;
    SetX(GetX() + diff);
    SetY(GetY() - diff);
    double temp = Width();
    this.SetWidth(this.Height());
    SetHeight(temp);
  }

  /// <summary>
  /// Compares all four values with exact double equality; any non-BoundingBox, including null, is
  /// unequal.
  /// </summary>
  public bool IsSameBox(object e) {
    if (!(e is BoundingBox)) {
      return false;
    }
    BoundingBox f = (BoundingBox)e;
    return (f.GetX() == GetX() && f.GetY() == GetY() && f.Width() == Width() && f.Height() == this.Height());
  }

  public static BoundingBox FromPoint(Point2D e) {
    return new BoundingBox(e.GetX(), e.GetY(), 0, 0);
  }

  public static BoundingBox Copy(BoundingBox e) {
    return new BoundingBox(e.GetX(), e.GetY(), e.Width(), e.Height());
  }

  public BoundingBox Clone2() {
    return new BoundingBox(this);
  }
  #endregion
}
