/// <summary>
/// Static wrappers for double arithmetic that follow IEEE rules: Divide by zero gives infinity or
/// NaN instead of throwing, and Sqrt of a negative gives NaN.
/// </summary>
internal sealed class DoubleMath
{
  public static double Add(double a, double b) => a + b;

  public static double Subtract(double a, double b) => a - b;

  public static double Abs(double value) => System.Math.Abs(value);

  public static double Negate(double value) => -value;

  public static double Divide(double a, double b) => a / b;

  public static double Multiply(double a, double b) => a * b;

  public static double Sqrt(double value) => System.Math.Sqrt(value);
}
