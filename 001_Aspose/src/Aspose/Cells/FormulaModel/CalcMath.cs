/*
 * Tolerant arithmetic helpers for formula evaluation: equality tests that allow for last-bit
 * rounding noise, an addition that can snap cancellation residue to zero, and integer-exponent
 * powers. The double equality test works on the raw IEEE 754 bit patterns and defers borderline
 * cases to PalFormatter.Compare15DigitsByString. The members share no state, so they can be called
 * in any order.
 */
using Aspose.Cells.Internal.Porting;
using System;

namespace Aspose.Cells.FormulaModel
{
  internal abstract class CalcMath
  {
    internal static bool IsEqual(double a, double b)
    {
      if (a == b)
        return true;
      // Only ±0 has a magnitude below double.Epsilon, so this branch means a is zero and b must be
      // zero as well.
      if ((double) a < 4.94065645841247E-324 && (double) a > -4.94065645841247E-324)
        return (double) b < 4.94065645841247E-324 && (double) b > -4.94065645841247E-324;
      if ((double) b < 4.94065645841247E-324 && (double) b > -4.94065645841247E-324)
        return false;
      double num1 = Math.Abs((double)a - (double)b);
      if ((double) num1 < 4.94065645841247E-324)
        return true;
      long num2 = BitConverter.DoubleToInt64Bits((double)a);
      long num3 = BitConverter.DoubleToInt64Bits((double)b);
      // A negative XOR means the sign bits differ, so the values cannot match once both are
      // nonzero.
      long num4 = num2 ^ num3;
      if (num4 < 0L)
        return false;
      // The exponents differ. The only pair allowed through straddles a power of two: the
      // exponents are adjacent, the smaller value's mantissa is near all ones and the larger one's
      // is at most 15.
      if (num4 >> 52 != 0L)
      {
        int num5 = (int) (num2 >> 52) & 2047;
        int num6 = (int) (num3 >> 52) & 2047;
        if (num5 > num6)
        {
          if (num5 - num6 > 1 || (num3 & 4503599627370495L) < 4503599627370488L || (num2 & 4503599627370495L) > 15L)
            return false;
        }
        else if (num6 - num5 > 1 || (num2 & 4503599627370495L) < 4503599627370488L || (num3 & 4503599627370495L) > 15L)
          return false;
        return PalFormatter.Compare15DigitsByString((double) a, (double) b);
      }
      // Same exponent. A XOR below 4 differs only in the two lowest mantissa bits, so for example
      // 1.0 and the next double up match without a string check.
      if (num4 < 4L)
        return true;
      if (num4 <= 15L)
        return PalFormatter.Compare15DigitsByString((double) a, (double) b);
      long num7 = num2 >> 4;
      long num8 = num3 >> 4;
      // These keep mantissa bits 4 to 51. Values more than 2 apart there are rejected, and closer
      // ones go to the digit comparison.
      long num9 = num7 & 281474976710655L;
      long num10 = num8 & 281474976710655L;
      if (num9 < num10)
      {
        if (num9 + 2L < num10)
          return false;
      }
      else if (num10 + 2L < num9)
        return false;
      return PalFormatter.Compare15DigitsByString((double) a, (double) b);
    }

    internal static bool IsEqual(double dv, int iv)
    {
      // Zero and out-of-range values are settled by NumberHelper before the sign check. A negative
      // target is mirrored so the rest only handles positives.
      if (iv == 0)
        return NumberHelper.IsZero(dv);
      if (!NumberHelper.InIntRange(dv))
        return false;
      if (iv < 0)
      {
        if ((double) dv >= -0.9999999999999994)
          return false;
        iv = -iv;
        dv = -dv;
      }
      else if ((double) dv <= 0.9999999999999994)
        return false;
      double num = Math.Abs((double)dv - (double)iv);
      if ((double) num >= 5E-06)
        return false;
      // The allowed error grows tenfold per digit of iv: 5E-15 for 1 to 9, and 5E-13 for iv = 123.
      // Ten-digit values only need the 5E-06 check above.
      if (iv <= 999999999)
      {
        if (iv <= 99999999)
        {
          if (iv <= 9999999)
          {
            if (iv <= 999999)
            {
              if (iv <= 99999)
              {
                if (iv <= 9999)
                {
                  if (iv <= 999)
                  {
                    if (iv <= 99)
                    {
                      if (iv <= 9)
                        return (double) num < 5E-15;
                      return (double) num < 5E-14;
                    }
                    return (double) num < 5E-13;
                  }
                  return (double) num < 5E-12;
                }
                return (double) num < 5E-11;
              }
              return (double) num < 5E-10;
            }
            return (double) num < 5E-09;
          }
          return (double) num < 5E-08;
        }
        return (double) num < 5E-07;
      }
      return true;
    }

    internal static double Add(double leftCalcValue, double rightCalcValue, bool isRoot)
    {
      double num1;
      // Magnitudes below the smallest normal double count as zero. With opposite signs, the
      // negative operand is negated so both can be compared as positive bit patterns.
      if ((double) leftCalcValue >= 2.2250738585072014E-308)
      {
        if ((double) rightCalcValue >= 2.2250738585072014E-308)
          return leftCalcValue + rightCalcValue;
        if ((double) rightCalcValue > -2.2250738585072014E-308)
          return leftCalcValue;
        num1 = leftCalcValue + rightCalcValue;
        rightCalcValue = -rightCalcValue;
      }
      else
      {
        if ((double) leftCalcValue > -2.2250738585072014E-308)
        {
          if ((double) rightCalcValue >= 2.2250738585072014E-308 || (double) rightCalcValue <= -2.2250738585072014E-308)
            return rightCalcValue;
          return 0.0;
        }
        if ((double) rightCalcValue >= 2.2250738585072014E-308)
        {
          num1 = leftCalcValue + rightCalcValue;
          leftCalcValue = -leftCalcValue;
        }
        else
        {
          if ((double) rightCalcValue > -2.2250738585072014E-308)
            return leftCalcValue;
          return leftCalcValue + rightCalcValue;
        }
      }
      // The cancellation check runs only when isRoot is true, otherwise the raw sum is returned.
      if (!isRoot)
        return num1;
      long num2 = BitConverter.DoubleToInt64Bits(leftCalcValue);
      long num3 = BitConverter.DoubleToInt64Bits(rightCalcValue);
      int num4 = (int) (num2 >> 52);
      int num5 = (int) (num3 >> 52);
      if (num4 > num5)
      {
        if (num4 - num5 > 1 || (num3 & 4503599627370495L) < 4503599627370488L || (num2 & 4503599627370495L) > 15L)
          return num1;
      }
      else if (num4 < num5)
      {
        if (num5 - num4 > 1 || (num2 & 4503599627370495L) < 4503599627370488L || (num3 & 4503599627370495L) > 15L)
          return num1;
        // num4 and num2 end up holding the larger operand's exponent and bits.
        ++num4;
        num2 = num3;
      }
      // The & 2047 strips the sign bit of a negative sum. The drop is the number of exponent steps
      // lost to cancellation, so 1.0 + -1.0000000000000002 drops 52 and returns 0.0.
      int num6 = num4 - ((int) (BitConverter.DoubleToInt64Bits((double) num1) >> 52) & 2047);
      if (num6 > 49 || num6 == 49 && (num2 & 4503599627370495L) < 3096224743817215L)
        return 0.0;
      return (double) num1;
    }

    internal static double Power(double x, double y)
    {
      // A negative exponent becomes the reciprocal of the positive power. Only integral exponents
      // use the squaring loop.
      if ((double) y < 0.0)
        return 1.0 / CalcMath.Power(x, -y);
      int num = (int) y;
      if ((double) y != (double) num)
        return Math.Pow((double) x, (double) y);
      return CalcMath.Power(x, num);
    }

    internal static double Power(double a, int n)
    {
      // A zero base returns 0.0 before the n == 0 test, so 0 to the power 0 gives 0.0 here.
      if ((double) a == 0.0)
        return 0.0;
      if (n == 0)
        return 1.0;
      double num = 1.0;
      // Square-and-multiply: for a = 3 and n = 5, num goes 3 then 243 while a goes 9 then 81.
      for (; n != 0; n /= 2)
      {
        int n1 = n % 2;
        if (n1 != 0)
          num *= (double) a;
        a *= (double) a;
      }
      return num;
    }

    protected CalcMath()
    {
    }
  }
}
