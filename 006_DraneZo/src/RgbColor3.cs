/*
 * Represents a DeviceRGB color whose red, green and blue sit at indices 0, 1 and 2 of the base
 * value array. Each component reports the range 0 to 1. An optional flag marks the color as a
 * stroke color.
 */
#nullable disable

internal class RgbColor3 : ValueMapBase
{
  /// <summary>
  /// Minimum and maximum for each component, returned by GetLimits.
  /// </summary>
  private static readonly double[] limits;
  private bool isStroke;

  /// <summary>
  /// A new color starts as 0, 0, 0, which is black in DeviceRGB.
  /// </summary>
  public RgbColor3() => this.SetValues(new double[3]);

  /// <summary>
  /// The chained constructor allocates the array before the setters write into it.
  /// </summary>
  public RgbColor3(double A_0, double A_1, double A_2) : this()
  {
    this.SetRed(A_0);
    this.SetGreen(A_1);
    this.SetBlue(A_2);
  }

  public RgbColor3(double A_0, double A_1, double A_2, bool A_3) : this()
  {
    this.SetRed(A_0);
    this.SetGreen(A_1);
    this.SetBlue(A_2);
    this.isStroke = A_3;
  }

  public bool IsStroke() => this.isStroke;

  public double GetRed() => this.GetValues()[0];

  public void SetRed(double A_0) => this.SetValueAt(A_0, 0);

  public double GetGreen() => this.GetValues()[1];

  public void SetGreen(double A_0) => this.SetValueAt(A_0, 1);

  public double GetBlue() => this.GetValues()[2];

  public void SetBlue(double A_0) => this.SetValueAt(A_0, 2);

  protected override double[] GetLimits() => RgbColor3.limits;

  public override ColorSpaceKind GetRoot() => ColorSpaceKind.DeviceRGB;

  static RgbColor3()
  {
    RgbColor3.limits = new double[2]{ 0.0, 1.0 };
  }
}
