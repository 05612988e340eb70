/*
 * Splits the raw IEEE 754 bits of a double into an integer significand and a binary exponent, so
 * the value equals significand times 2^exponent. From that, GetBoundaries computes the midpoints
 * to the neighbouring doubles. It normalizes the upper midpoint, then rescales the lower one to
 * the same exponent so the two can be compared as integers. NormalizeDouble shifts a significand
 * until its leading bit sits at bit 63.
 */
using System;
using System.Runtime.InteropServices;
internal sealed class DoubleBoundaries
{
  private static ScaledNumber ToScaledNumber(ulong d)
  {
    ulong significand = GetSignificand(d);
    int exponent = GetExponent(d);
    return
    new ScaledNumber(significand, exponent);
  }

  internal static ScaledNumber NormalizeDouble(ulong bits)
  {
    ulong num1 = GetSignificand(bits);
    int b = GetExponent(bits);
    // Shifts left until the hidden bit 2^52 is set, lowering the exponent once per shift.
    for (; ((long)num1 & 4503599627370496L) == 0L; --b)
      num1 <<= 1;
    // Eleven more shifts move bit 52 to bit 63.
    ulong num2 = num1 << 11;
    int num3 = b - 11;
    return new ScaledNumber(num2, num3);
  }

  /// <summary>
  /// Subtracts 1075, the bias 1023 plus 52 fraction bits. For 1.0 the field is 1023, giving -52.
  /// Zero and subnormals use -1074.
  /// </summary>
  internal static int GetExponent(ulong bits) => IsZeroOrSubnormal(bits) ? -1074 : (int)((long)BitShiftExtensions.ShiftRight(bits & 9218868437227405312UL, 52) & (long)uint.MaxValue) - 1075;

  internal static int NormalizeExponent(
    ulong signBits,
    int biasedExponent)
  {
    for (; ((long)signBits & 4503599627370496L) == 0L; --biasedExponent)
      signBits <<= 1;
    return biasedExponent;
  }

  internal static ulong GetSignificand(ulong bits)
  {
    ulong num = bits & 4503599627370495UL;
    // Normal numbers get the implicit 2^52 bit, so 1.0 becomes 2^52 × 2^-52.
    return
    !IsZeroOrSubnormal(bits) ? num + 4503599627370496UL : num;
  }

  private static bool IsZeroOrSubnormal(ulong bits) => (bits & 9218868437227405312UL) == 0UL;

  private static bool IsInfOrNaN(ulong bits) => (bits & 9218868437227405312UL) == 9218868437227405312UL;

  internal static DoubleBoundaries.Boundaries GetBoundaries(ulong bits)
  {
    ScaledNumber value = ToScaledNumber(bits);
    // When the fraction bits are zero, the next lower double has a smaller exponent, so the gap
    // below is half the gap above.
    bool lowerBoundaryIsCloser = value.Significand == 4503599627370496UL;
    // The upper midpoint is (2f+1)·2^(e-1).
    ScaledNumber plus = ScaledNumber.Normalize((value.Significand << 1) + 1UL, value.Exponent - 1);
    ScaledNumber minus;
    // At the minimum exponent the spacing stays uniform, so the narrow lower gap does not apply.
    if (lowerBoundaryIsCloser && value.Exponent != -1074)
    {
      // The lower midpoint is (4f-1)·2^(e-2), a quarter-step below.
      minus = new ScaledNumber((value.Significand << 2) - 1UL, value.Exponent - 2);
    }
    else
    {
      minus = new ScaledNumber((value.Significand << 1) - 1UL, value.Exponent - 1);
    }
    // Shifts the lower significand by the exponent difference so both boundaries share the upper
    // exponent.
    minus = new ScaledNumber(minus.Significand << minus.Exponent - plus.Exponent, plus.Exponent);
    return
    new DoubleBoundaries.Boundaries(minus, plus);
  }

  [StructLayout(LayoutKind.Auto)]
  internal struct Boundaries
  {
    internal readonly ScaledNumber Lower;
    internal readonly ScaledNumber Upper;

    public Boundaries(ScaledNumber lower, ScaledNumber upper)
    {
      this.Lower = lower;
      this.Upper = upper;
    }
  }
}
