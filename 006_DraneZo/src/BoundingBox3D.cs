/// <summary>
/// Holds six box bounds, a pair for each axis, set only in the constructor and read through one
/// getter per value.
/// </summary>
internal sealed class BoundingBox3D : CoordinateBase
{
  private double x1;
  private double x2;
  private double z1;
  private double y1;
  private double y2;
  private double z2;
  /// <summary>
  /// Arguments come as x1, y1, x2, y2, then z1, z2, not in the order the fields are declared.
  /// </summary>
  public BoundingBox3D(double x1, double y1, double x2, double y2, double z1, double z2)
  {
    this.x1 = x1;
    this.y1 = y1;
    this.x2 = x2;
    this.y2 = y2;
    this.z1 = z1;
    this.z2 = z2;
  }
  public double GetX1()
  {
    return this.x1;
  }
  public double GetY1()
  {
    return this.y1;
  }
  public double GetX2()
  {
    return this.x2;
  }
  public double GetY2()
  {
    return this.y2;
  }
  public double GetZ1()
  {
    return this.z1;
  }
  public double GetZ2()
  {
    return this.z2;
  }
}
