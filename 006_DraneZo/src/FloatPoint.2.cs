/// <summary>
/// A mutable pair of single-precision coordinates, both set by the constructor.
/// </summary>
struct FloatPoint
{
  public float X;
  public float Y;

  public FloatPoint(float a, float b)
  {
    X = a;
    Y = b;
  }
}
