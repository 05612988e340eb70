/// <summary>
/// Two short coordinates; the IntPtr constructor leaves both at zero.
/// </summary>
internal struct PointPair
{
  public short X;
  public short Y;

  public PointPair(System.IntPtr handle)
  {
    this.X = (short) 0;
    this.Y = (short) 0;
  }
}
