/*
 * Supplies a rounding helper that sends halves upward, plus readonly NaN and negative-infinity
 * constants.
 */
using System.Security;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal sealed class Equality {
  /// <summary>
  /// Truncation toward zero comes first, then the fraction decides: 2.5 gives 3, -2.5 gives -2, and
  /// -2.6 gives -3.
  /// </summary>
  public static int Round(double value) {
    int intResult = (int) value;
    double num = value - intResult;
    if (num >= 1.0d || num <= -1.0d) {
      return intResult;
    }
    if (num >= 0.5d) {
      return intResult + 1;
    }
    if (num < -0.5d) {
      return intResult - 1;
    }
    return intResult;
  }

  public static readonly double NotANumber = double.NaN;

  public static readonly double NegativeInfinity = double.NegativeInfinity;
}
