/// <summary>
/// A three-component colour whose kind is always reported as DeviceRGB. Each constructor first
/// installs a zero-filled array of three doubles. Component setters then write into that array by
/// index through agah, and getters read it back through agad.
/// </summary>
internal class ColorValue : ColorSpace2
{
  /// <summary>
  /// One shared instance is returned by every GetRange call, so any caller that writes into it
  /// changes the range for all ColorValue objects.
  /// </summary>
  private static readonly double[] DefaultRange = new double[2] { 0.0, 1.0 };
  private bool isDeviceColor;

  public ColorValue()
  {
    // The other constructors chain here, so the three-slot array exists before their setters write
    // indexes 0, 1 and 2.
    this.agae(new double[3]);
  }

  public ColorValue(double first, double second, double third)
    : this()
  {
    this.SetComponent0(first);
    this.SetComponent1(second);
    this.SetComponent2(third);
  }

  /// <summary>
  /// Only this constructor sets the device flag; the others leave it false.
  /// </summary>
  public ColorValue(double first, double second, double third, bool deviceColor)
    : this()
  {
    this.SetComponent0(first);
    this.SetComponent1(second);
    this.SetComponent2(third);
    this.isDeviceColor = deviceColor;
  }

  public bool IsDeviceColor() => this.isDeviceColor;

  public double Component0() => this.agad()[0];

  public void SetComponent0(double value) => this.agah(value, 0);

  public double Component1() => this.agad()[1];

  public void SetComponent1(double value) => this.agah(value, 1);

  public double Component2() => this.agad()[2];

  public void SetComponent2(double value) => this.agah(value, 2);

  [System.Runtime.CompilerServices.SpecialName]
  protected override double[] GetRange() => ColorValue.DefaultRange;

  [System.Runtime.CompilerServices.SpecialName]
  public override ColorSpaceKind __n506e35da121caebbd813cdac() => ColorSpaceKind.DeviceRGB;
}
