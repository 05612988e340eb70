/*
 * Three independent helpers live here: a cache of solid brushes keyed by colour and opacity, a
 * layout routine that moves a series and its first item vertically and then pushes items toward an
 * anchor, and a double-to-digits formatter. The formatter scales the double's normalized
 * significand by a cached power of ten so the integral part fits in 32 bits. It emits digits from
 * the integral part and then from the fractional part, and uses rounding checks to decide whether
 * the digits can be trusted. TryFormat reports failure rather than guessing, and turns the digit
 * count and exponent into a decimal point position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal sealed class BrushCache : IColorSampler
{
	private bool enabled;

	private SizeF viewSize;

	/// <summary>
	/// Keyed by the (color, opacity) pair, so one color at two opacities yields two distinct
	/// brushes; entries persist until ClearCache.
	/// </summary>
	private readonly Dictionary<Tuple<Color, float>, IHasType> brushes = new Dictionary<Tuple<Color, float>, IHasType>();

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public SizeF GetViewSize()
	{
		return viewSize;
	}

	public void SetViewSize(SizeF size)
	{
		viewSize = size;
	}

	public void ClearCache()
	{
		brushes.Clear();
	}

	/// <summary>
	/// The context's brush factory is consulted only on a cache miss, so a brush created under one
	/// context is returned for later calls made with another.
	/// </summary>
	public IHasType GetShadedBrush(Color color, IRenderContext context, float opacity)
	{
		Tuple<Color, float> key = Tuple.Create(color, opacity);
		if (!brushes.TryGetValue(key, out var value))
		{
			// Only alpha is scaled, truncated toward zero: A=200 with opacity 0.5 gives alpha 100.
			// An opacity outside 0..1 yields an alpha outside 0..255, and FromArgb then throws
			// ArgumentException.
			Color shaded = Color.FromArgb((int)((float)(int)color.A * opacity), color.R, color.G, color.B);
			value = (brushes[key] = (IHasType)context.GetBrushFactory().CreateSolidBrush(shaded));
		}
		return value;
	}

	/// <summary>
	/// The view size is written even when disabled; the return value tells the caller whether to
	/// use it.
	/// </summary>
	public bool TryGetEnabledSize(out SizeF size)
	{
		size = GetViewSize();
		return IsEnabled();
	}
}

internal sealed class ItemLayout
{
	public static void ArrangeItems(ISeries series)
	{
		// Nothing happens unless the series has items, has the expected kind, and its first item
		// has a label.
		if (series == null || series.GetItems().Count <= 0 || series.GetKind() != StringTable2.GetString2(2121984923) || !series.GetItems()[0].HasLabel())
		{
			return;
		}
		ISeries first = series.GetItems()[0];
		float offset = 0f;
		// An extra vertical offset applies only in Custom size mode: the item's own offset wins,
		// else the negated baseline when the format defines an offset; otherwise it stays 0.
		if (first.GetFormat().GetSizeMode() == AutoSizeMode.Custom)
		{
			if (!first.GetOffset().IsNaN())
			{
				offset = (float)first.GetOffset();
			}
			else if (!first.GetFormat().GetOffset().IsNaN())
			{
				offset = -(float)first.GetBaseline();
			}
		}
		// Series taller than the item's content: padding moves from bottom to top, then the item
		// is centered in the remaining height. With height 100 and content 60 the centering term
		// is 20 + 60 plus the top margin.
		if (series.GetHeight() > first.GetContentHeight())
		{
			series.SetBottom(series.GetBottom() - first.GetPadding());
			series.Translate(0f, -(float)first.GetPadding());
			series.SetTop(series.GetTop() + first.GetPadding());
			first.Translate(0f, (float)first.GetPadding());
			first.Translate(0f, offset - (float)(series.GetTopMargin() + (series.GetHeight() - first.GetContentHeight()) / (ElementAlignment)2 + first.GetContentHeight()));
		}
		else
		{
			// Item taller than series: the series grows by half the difference at its anchor
			// (inverted) or its top, and its bottom extends. The series then moves up and the item
			// down by the series height before the offset is applied.
			ElementAlignment shift = (first.GetContentHeight() - series.GetHeight()) / (ElementAlignment)2;
			if (series.IsInverted())
			{
				series.SetAnchor(series.GetAnchor() + shift);
			}
			else
			{
				series.SetTop(series.GetTop() + shift);
			}
			series.SetBottom(series.GetBottom() + (shift + first.GetLineHeight() - first.GetPadding()));
			series.Translate(0f, -(float)series.GetHeight());
			series.SetTop(series.GetTop() + series.GetHeight());
			first.Translate(0f, (float)series.GetHeight());
			first.Translate(0f, offset - (float)(series.GetHeight() + series.GetTopMargin()));
		}
		// Center and Far are mapped to item-level values because AlignItems acts only on
		// ItemsCenter and ItemsFar; any other alignment leaves horizontal positions unchanged.
		Alignment alignment = first.GetFormat().GetAlignment();
		if (alignment == Alignment.Center)
		{
			alignment = Alignment.ItemsCenter;
		}
		else if (alignment == Alignment.Far)
		{
			alignment = Alignment.ItemsFar;
		}
		AlignItems(series, alignment, series.GetAnchorX(), new ISeries[1] { first });
	}

	public static void AlignItems(ISeries series, Alignment alignment, ElementAlignment target, IEnumerable<ISeries> items)
	{
		// Each visible, non-empty item moves right by its gap to target, scaled by the given
		// function. An item with a NaN anchor X gets a NaN distance, which fails the > 0 test, so
		// it is skipped, as is any item already at or past the target.
		Action<Func<float, float>> applySpacing = delegate(Func<float, float> scale)
		{
			foreach (ISeries item in items.Where((ISeries t) => !t.IsHidden() && !t.IsEmpty()))
			{
				ElementAlignment distance = ((item.GetAnchorX() == ElementAlignment.NaN) ? ElementAlignment.NaN : (target - item.GetEndX()));
				if (distance > (ElementAlignment)0)
				{
					item.Translate(scale((float)distance), 0f);
				}
			}
		};
		if (alignment == Alignment.ItemsFar)
		{
			applySpacing((float value) => value);
		}
		else if (alignment == Alignment.ItemsCenter)
		{
			applySpacing((float value) => value / 2f);
		}
	}
}

internal sealed class DoubleFormatter2
{
	/// <summary>
	/// The last digit is decremented while that brings the candidate closer to w, where
	/// distanceTooHighW is w's distance from the too-high boundary. False is returned if one more
	/// step would also be closer within the unit error, or if rest is not inside the interval with
	/// margins of 2 and 4 units.
	/// </summary>
	private static bool RoundWeed(CharBuffer buffer, ulong distanceTooHighW, ulong unsafeInterval, ulong rest, ulong tenKappa, ulong unit)
	{
		ulong smallDistance = distanceTooHighW - unit;
		ulong bigDistance = distanceTooHighW + unit;
		while (rest < smallDistance && unsafeInterval - rest >= tenKappa && (rest + tenKappa < smallDistance || smallDistance - rest >= rest + tenKappa - smallDistance))
		{
			buffer.DecrementLast();
			rest += tenKappa;
		}
		if (rest < bigDistance && unsafeInterval - rest >= tenKappa && (rest + tenKappa < bigDistance || bigDistance - rest > rest + tenKappa - bigDistance))
		{
			return false;
		}
		return unit * 2 <= rest && rest <= unsafeInterval - unit * 4;
	}

	/// <summary>
	/// Decides whether the digits so far can be rounded given an error of unit. Returns true
	/// unchanged when rest is clearly below half of tenKappa, rounds up when clearly above, and
	/// false when ambiguous or the error is too large.
	/// </summary>
	private static bool RoundWeedCounted(CharBuffer buffer, ulong rest, ulong tenKappa, ulong unit, ref int kappa)
	{
		if (unit >= tenKappa)
		{
			return false;
		}
		if (tenKappa - unit <= unit)
		{
			return false;
		}
		if (tenKappa - rest > rest && tenKappa - rest * 2 >= unit * 2)
		{
			return true;
		}
		// Rounding up uses ':', the character after '9', as a carry marker: "199" becomes "19:",
		// then "1:0", then "200". If the carry reaches the first digit, it becomes '1' and kappa
		// grows by one because the number gained a digit.
		if (rest > unit && tenKappa - (rest - unit) <= rest - unit)
		{
			buffer.buffer[buffer.length - 1]++;
			for (int index = buffer.length - 1; index > 0; index--)
			{
				if (buffer.buffer[index] != ':')
				{
					break;
				}
				buffer.buffer[index] = '0';
				buffer.buffer[index - 1]++;
			}
			if (buffer.buffer[0] == ':')
			{
				buffer.buffer[0] = '1';
				kappa++;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the largest power of ten not above number, using numberBits to skip powers that
	/// cannot fit: 4321 with 32 bits gives 1000 and exponent 3. Zero gives power 0 and exponent -1;
	/// an out-of-range bit count gives 0 and 0.
	/// </summary>
	private static void BiggestPowerTen(uint number, int numberBits, out uint power, out int exponent)
	{
		if (numberBits < 0 || numberBits > 32)
		{
			power = 0u;
			exponent = 0;
			return;
		}
		if (numberBits >= 30 && 1000000000u <= number)
		{
			power = 1000000000u;
			exponent = 9;
			return;
		}
		if (numberBits >= 27 && 100000000u <= number)
		{
			power = 100000000u;
			exponent = 8;
			return;
		}
		if (numberBits >= 24 && 10000000u <= number)
		{
			power = 10000000u;
			exponent = 7;
			return;
		}
		if (numberBits >= 20 && 1000000u <= number)
		{
			power = 1000000u;
			exponent = 6;
			return;
		}
		if (numberBits >= 17 && 100000u <= number)
		{
			power = 100000u;
			exponent = 5;
			return;
		}
		if (numberBits >= 14 && 10000u <= number)
		{
			power = 10000u;
			exponent = 4;
			return;
		}
		if (numberBits >= 10 && 1000u <= number)
		{
			power = 1000u;
			exponent = 3;
			return;
		}
		if (numberBits >= 7 && 100u <= number)
		{
			power = 100u;
			exponent = 2;
			return;
		}
		if (numberBits >= 4 && 10u <= number)
		{
			power = 10u;
			exponent = 1;
			return;
		}
		if (numberBits >= 1 && 1u <= number)
		{
			power = 1u;
			exponent = 0;
			return;
		}
		power = 0u;
		exponent = -1;
	}

	private static bool DigitGen(ExtendedFloat low, ExtendedFloat w, ExtendedFloat high, CharBuffer buffer, int mk, out int kappa)
	{
		ulong unit = 1uL;
		// The boundaries are widened by one unit each side to cover multiplication error; digits
		// are cut from tooHigh and stop once the remainder is smaller than the widened interval.
		ExtendedFloat tooLow = new ExtendedFloat(low.Significand - unit, low.Exponent);
		ExtendedFloat tooHigh = new ExtendedFloat(high.Significand + unit, high.Exponent);
		ExtendedFloat unsafeInterval = ExtendedFloat.Subtract(tooHigh, tooLow);
		// one stands for 1.0 at w's exponent, so shifting by -exponent splits a significand into
		// integral and fractional parts.
		ExtendedFloat one = new ExtendedFloat(1uL << -w.Exponent, w.Exponent);
		uint integrals = (uint)(BitOps.ShiftRight(tooHigh.Significand, -one.Exponent) & 4294967295uL);
		ulong fractionals = tooHigh.Significand & (one.Significand - 1);
		BiggestPowerTen(integrals, 64 - -one.Exponent, out var divisor, out var divisorExponent);
		kappa = divisorExponent + 1;
		while (kappa > 0)
		{
			int digit = (int)(integrals / divisor);
			buffer.Append((char)(48 + digit));
			integrals %= divisor;
			kappa--;
			ulong rest = ((ulong)integrals << -one.Exponent) + fractionals;
			if (rest < unsafeInterval.Significand)
			{
				return RoundWeed(buffer, ExtendedFloat.Subtract(tooHigh, w).Significand, unsafeInterval.Significand, rest, (ulong)divisor << -one.Exponent, unit);
			}
			divisor /= 10u;
		}
		// Multiplying fractionals by 5 while halving one amounts to multiplying by 10 without
		// overflowing the fractional bits; unit grows alongside so the error stays on the same
		// scale.
		do
		{
			fractionals *= 5;
			unit *= 5;
			unsafeInterval = new ExtendedFloat(unsafeInterval.Significand * 5, unsafeInterval.Exponent + 1);
			one = new ExtendedFloat(BitOps.ShiftRight(one.Significand, 1), one.Exponent + 1);
			int digit = (int)(BitOps.ShiftRight(fractionals, -one.Exponent) & 4294967295uL);
			buffer.Append((char)(48 + digit));
			fractionals &= one.Significand - 1;
			kappa--;
		}
		while (fractionals >= unsafeInterval.Significand);
		return RoundWeed(buffer, ExtendedFloat.Subtract(tooHigh, w).Significand * unit, unsafeInterval.Significand, fractionals, one.Significand, unit);
	}

	private static bool DigitGenCounted(ExtendedFloat w, int requestedDigits, CharBuffer buffer, out int kappa)
	{
		ulong error = 1uL;
		ExtendedFloat one = new ExtendedFloat(1uL << -w.Exponent, w.Exponent);
		uint integrals = (uint)(w.Significand >> -one.Exponent);
		ulong fractionals = w.Significand & (one.Significand - 1);
		BiggestPowerTen(integrals, 64 - -one.Exponent, out var divisor, out var divisorExponent);
		kappa = divisorExponent + 1;
		while (kappa > 0)
		{
			int digit = (int)(integrals / divisor);
			buffer.Append((char)(48 + digit));
			requestedDigits--;
			integrals %= divisor;
			kappa--;
			if (requestedDigits == 0)
			{
				break;
			}
			divisor /= 10u;
		}
		if (requestedDigits == 0)
		{
			ulong rest = ((ulong)integrals << -one.Exponent) + fractionals;
			return RoundWeedCounted(buffer, rest, (ulong)divisor << -one.Exponent, error, ref kappa);
		}
		// Stops once the fractional part no longer exceeds the accumulated error, since further
		// digits would be noise; the method then fails unless every requested digit was produced.
		while (requestedDigits > 0 && fractionals > error)
		{
			fractionals *= 10;
			error *= 10;
			int digit = (int)(fractionals >> -one.Exponent);
			buffer.Append((char)(48 + digit));
			requestedDigits--;
			fractionals &= one.Significand - 1;
			kappa--;
		}
		if (requestedDigits != 0)
		{
			return false;
		}
		return RoundWeedCounted(buffer, fractionals, one.Significand, error, ref kappa);
	}

	private static bool FormatShortest(double value, CharBuffer buffer, out int decimalExponent)
	{
		long bits = BitConverter.DoubleToInt64Bits(value);
		ExtendedFloat w = DoubleParts.ToNormalized((ulong)bits);
		DoubleParts.Decomposition boundaries = DoubleParts.GetBoundaries((ulong)bits);
		ExtendedFloat lower = boundaries.Minus;
		ExtendedFloat upper = boundaries.Plus;
		// The power of ten is chosen from bounds derived from w's exponent so that the scaled
		// value's integral part fits the 32-bit digit loop.
		PowerTables.PowerEntry cached = PowerTables.GetCachedPower(-60 - (w.Exponent + 64), -32 - (w.Exponent + 64));
		short mk = cached.DecimalExponent;
		ExtendedFloat power = cached.Power;
		ExtendedFloat scaledW = ExtendedFloat.Multiply(w, power);
		ExtendedFloat scaledLower = ExtendedFloat.Multiply(lower, power);
		ExtendedFloat scaledUpper = ExtendedFloat.Multiply(upper, power);
		bool result = DigitGen(scaledLower, scaledW, scaledUpper, buffer, mk, out var kappa);
		// Negating mk undoes the scaling by the cached power, and kappa adds the positions left
		// after the emitted digits.
		decimalExponent = -mk + kappa;
		return result;
	}

	private static bool FormatCounted(double value, int requestedDigits, CharBuffer buffer, out int decimalExponent)
	{
		ExtendedFloat w = DoubleParts.ToNormalized((ulong)BitConverter.DoubleToInt64Bits(value));
		PowerTables.PowerEntry cached = PowerTables.GetCachedPower(-60 - (w.Exponent + 64), -32 - (w.Exponent + 64));
		short mk = cached.DecimalExponent;
		ExtendedFloat power = cached.Power;
		bool result = DigitGenCounted(ExtendedFloat.Multiply(w, power), requestedDigits, buffer, out var kappa);
		decimalExponent = -mk + kappa;
		return result;
	}

	public static bool TryFormat(double value, DigitMode mode, int requestedDigits, out int decimalPoint, CharBuffer buffer)
	{
		bool result = false;
		int decimalExponent = 0;
		switch (mode)
		{
		case DigitMode.Shortest:
			result = FormatShortest(value, buffer, out decimalExponent);
			break;
		case DigitMode.FixedPrecision:
			result = FormatCounted(value, requestedDigits, buffer, out decimalExponent);
			break;
		default:
			ErrorReporter.Unreachable();
			break;
		}
		if (result)
		{
			// The decimal point is a position within the digit string: digits "125" with
			// decimalExponent -1 give 2, meaning 12.5.
			decimalPoint = buffer.length + decimalExponent;
			return true;
		}
		// -1 marks failure; the buffer may already hold partial digits.
		decimalPoint = -1;
		return false;
	}
}
