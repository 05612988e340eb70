/// <summary>
/// Mutable float x,y pair carried as a REAL32_XY binding. The constructor stores its PclParameter
/// in the inherited link field, then sets the coordinates.
/// </summary>
internal sealed class Point2Node : NodeBinding2
{
  private float x;
  private float y;

  public Point2Node(PclParameter parameter, float x, float y) : base(AttributeType.REAL32_XY)
  {
    link = parameter;
    this.x = x;
    this.y = y;
  }

  public float GetX()
  {
    return this.x;
  }

  public void SetX(float value)
  {
    this.x = value;
  }

  public float GetY()
  {
    return this.y;
  }

  public void SetY(float value)
  {
    this.y = value;
  }
}
