/*
 * Static numeric helpers for unit conversion, tolerance comparison, rounding, min/max/absolute,
 * and hex or one-decimal formatting. They share static constants that the static constructor sets
 * once. Creating an instance only calls the empty Prepare hook; every method is static and stands
 * alone.
 */
using System;

internal sealed class DoubleComparer : MemberAccessor
{
	public static double DefaultTolerance;
	public static int EmuPerPoint;
	public static double PointsPerPixel;
	public static double PixelsPerPoint;

	static DoubleComparer()
	{
		DefaultTolerance = 0.01;
		EmuPerPoint = 12700;
		PointsPerPixel = 0.75;
		// Derived from PointsPerPixel, so it comes to about 1.333 pixels per point.
		PixelsPerPoint = 1.0 / PointsPerPixel;
	}

	public DoubleComparer()
	{
		Prepare(this);
	}

	protected static void Prepare(DoubleComparer instance)
	{
	}

	public static int PointsToTwips(double points)
	{
		double num = 0.0;
		double value = points;
		// Negative results are clamped to zero before flooring: 1.26 pt gives 25.2 and then 25
		// twips, and -3 pt gives 0.
		return (int)Math.Floor(Math.Max(num, value * 20.0));
	}

	public static int ToEmu(double points)
	{
		// Uses the literal 12700 rather than the EmuPerPoint field, so reassigning that field does
		// not change this result.
		return Equality.clke(points * 12700.0);
	}

	public static bool AreApproximatelyEqual(double a, double b, Tolerance<double> c)
	{
		// When ctdq is false the tolerance falls back to DefaultTolerance (0.01), and the
		// comparison with ctdp includes the boundary.
		if (!c.ctdq)
		{
			c = new Tolerance<double>(DefaultTolerance, true);
		}
		return Math.Abs(a - b) <= c.ctdp;
	}

	public static int Larger(int a, int b)
	{
		if (a <= b)
		{
			return b;
		}
		return a;
	}

	public static double RoundToHalf(double value)
	{
		double num = 2.0;
		// Moves up to the next half only near it: 1.4 gives floor(2.975)/2 = 1.0, while 1.45 gives
		// floor(3.075)/2 = 1.5.
		return (int)Math.Floor(value * num + 0.175) / num;
	}

	public static string FormatOneDecimal(double value)
	{
		// The value is scaled by ten, so the last character of the resulting text is the tenths
		// digit. The remaining characters are the whole part.
		value = Equality.clke(value * 10.0);
		string text = ValueConverter2.cqab(string.Empty, ValueConverter2.cpzx(value));
		int length = text.Length;
		if (length <= 1)
		{
			// One character or less gets a looked-up prefix in front of it.
			return ValueConverter2.cqab(StringTable5.Lookup(-843804028), text);
		}
		string right = TextHelper.Substring(text, 0, new Tolerance<int>(length - 1, true));
		string right2 = TextHelper.Substring(text, length - 1, default(Tolerance<int>));
		// When the last character matches the looked-up string, only the leading part is returned.
		// Otherwise a looked-up separator is placed between the two parts.
		if (right2 == StringTable5.Lookup(-844755877))
		{
			return right;
		}
		return ValueConverter2.cqab(ValueConverter2.cqab(right, StringTable5.Lookup(-844757322)), right2);
	}

	public static double MinOverDifference(int a, int b)
	{
		if (a == b)
		{
			return 0.0;
		}
		// Divides the larger value by the absolute difference, so 6 and 4 give 6 / 2 = 3. The
		// equality check above returns 0 before a division by zero can happen.
		return (double)Larger(a, b) / (double)Absolute(a - b);
	}

	public static int Smaller(int a, int b)
	{
		if (a >= b)
		{
			return b;
		}
		return a;
	}

	public static int Absolute(int n)
	{
		if (n >= 0)
		{
			return n;
		}
		return -n;
	}

	public static double RoundTo(double a, Tolerance<int> b)
	{
		// An empty digit count defaults to 2 places: the value is scaled by 10^2, passed through
		// clke and divided back.
		int num2 = b.ctdq ? b.ctdp : 2;
		a *= Math.Pow(10.0, num2);
		return Equality.clke(a) / Math.Pow(10.0, num2);
	}

	public static bool IsWithinPercent(double a, double b, double percent)
	{
		// The difference is measured against the larger value, so 95 and 100 with a percent of 5
		// gives 0.05 <= 0.05, which is true.
		return (Math.Max(a, b) - Math.Min(a, b)) / Math.Max(a, b) <= percent / 100.0;
	}

	public static double Average(double a, double b)
	{
		return (a + b) / 2.0;
	}

	public static double Range(double a, double b)
	{
		return Math.Max(a, b) - Math.Min(a, b);
	}

	public static string ToHexString(int value, Tolerance<int> length)
	{
		string result = string.Empty;
		// Builds digits from the lowest nibble upward. The unsigned shift makes negative input
		// stop after eight digits, and the do-while gives 0 one digit.
		string digits = StringTable5.Lookup(-843807189);
		do
		{
			result = ValueConverter2.cqab(TextHelper.Substring(digits, value & 15, new Tolerance<int>(1, true)), result);
			value = (int)((uint)value >> 4);
		}
		while (value > 0);
		if (length.ctdq)
		{
			while (result.Length < length.ctdp)
			{
				result = ValueConverter2.cqab(StringTable5.Lookup(-844755877), result);
			}
		}
		// An eight-character result whose requested length fails the cpzi check against 8 loses
		// its first two characters.
		if (result.Length == 8 && !ValueConverter2.cpzi(length.ctdt(), 8))
		{
			return TextHelper.Substring(result, 2, default(Tolerance<int>));
		}
		return result;
	}
}
