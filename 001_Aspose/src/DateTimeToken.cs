/*
 * Formats numbers in scientific form. The magnitude is split into a mantissa and a power of ten
 * whose exponent is a multiple of exponentStep. Compose then renders the mantissa with one format
 * and the exponent with another, joined by a separator text. exponentStep and threshold come from
 * the first format's state at construction. Values that DoubleFormatter.stu flags are shown as
 * zero with exponent 0 through zeroFormat.
 */
using System;
using Aspose.Cells;

internal sealed class DateTimeToken : NumberFormatBase
{
	private readonly int exponentStep;

	private readonly bool signFlag;

	private readonly double threshold;

	private readonly NumberFormatBase zeroFormat;

	private readonly NumberFormatBase mantissaFormat;

	private readonly NumberFormatBase exponentFormat;

	internal DateTimeToken(FormatContext2 context, bool flag, NumberFormatBase firstFormat, NumberFormatBase secondFormat, NumberFormatBase thirdFormat)
		: base(context)
	{
		signFlag = flag;
		formatState = firstFormat.GetFormatState();
		zeroFormat = thirdFormat == null ? firstFormat : thirdFormat;
		mantissaFormat = firstFormat;
		exponentFormat = secondFormat;
		exponentStep = formatState.biij() - formatState.biii();
		if (exponentStep > 0)
		{
			// threshold is the point where the mantissa would round out of range at biii()
			// decimals: with step 1 and biii() of 2 it is 10 - 0.005 = 9.995.
			threshold = Math.Pow(10.0, exponentStep) - Math.Pow(10.0, -formatState.biii()) * 0.5;
		}
		else
		{
			threshold = 1.0 - Math.Pow(10.0, -formatState.biii()) * 0.5;
		}
	}

	protected override double ScaleValue(double value)
	{
		if (DoubleFormatter.stu(value))
		{
			return 0.0;
		}
		return DecimalRounder.buea(value, formatState.biii() + 1, false);
	}

	internal override ConvertedValue ScaleValue(FormatContext context, double value, FormatFlags flags)
	{
		if (DoubleFormatter.stu(value))
		{
			return Compose(context, 0.0, 0, zeroFormat, exponentFormat, flags);
		}
		double mantissa = ((!(value < 0.0)) ? value : (0.0 - value));
		int exponent = (int)Math.Floor(Math.Log10(mantissa));
		if (exponentStep == 1)
		{
			if (exponent != 0)
			{
				mantissa /= Math.Pow(10.0, exponent);
			}
			// Example: 9999 gives a mantissa of 9.999, which reaches 9.995, so it becomes 0.9999
			// with exponent 4 and later rounds to 1.00.
			if (mantissa >= threshold)
			{
				mantissa /= 10.0;
				exponent++;
			}
			if (value < 0.0)
			{
				mantissa = 0.0 - mantissa;
			}
			return Compose(context, mantissa, exponent, mantissaFormat, exponentFormat, flags);
		}
		if (exponentStep == 0)
		{
			if (exponent == -1)
			{
				exponent = 0;
			}
			else
			{
				exponent++;
				// This leaves the mantissa below 1; for example, 123 becomes 0.123 with exponent
				// 3.
				mantissa /= Math.Pow(10.0, exponent);
			}
			if (mantissa >= threshold)
			{
				exponent++;
				mantissa /= 10.0;
			}
			return Compose(context, (value < 0.0) ? (0.0 - mantissa) : mantissa, exponent, mantissaFormat, exponentFormat, flags);
		}
		if (exponent < 0)
		{
			// Negative exponents move down to a multiple of the step: with step 3, 0.0123
			// (exponent -2) becomes 12.3 with exponent -3.
			int remainder = (-exponent) % exponentStep;
			if (remainder != 0)
			{
				exponent -= exponentStep - remainder;
			}
		}
		else
		{
			exponent -= exponent % exponentStep;
		}
		mantissa /= Math.Pow(10.0, exponent);
		if (mantissa >= threshold)
		{
			exponent += exponentStep;
			if (exponent != 0)
			{
				// Dividing the signed value restores the sign here, so only the other branch has
				// to negate.
				mantissa = value / Math.Pow(10.0, exponent);
			}
		}
		else if (value < 0.0)
		{
			mantissa = 0.0 - mantissa;
		}
		return Compose(context, mantissa, exponent, mantissaFormat, exponentFormat, flags);
	}

	private ConvertedValue Compose(FormatContext context, double mantissa, int exponent, NumberFormatBase valueFormat, NumberFormatBase powerFormat, FormatFlags flags)
	{
		ConvertedValue obj = valueFormat.ScaleValue(context, mantissa, flags);
		if (exponent < 0)
		{
			// The separator depends on whether the exponent is negative or signFlag is set, and
			// the exponent itself is written unsigned.
			obj = obj.brtt(StringTable.xjd(-301416147));
		}
		else if (signFlag)
		{
			obj = obj.brtt(StringTable.xjd(-301415959));
		}
		else
		{
			obj = obj.brtt(StringTable.xjd(-301416156));
		}
		return obj.brtt(powerFormat.ScaleValue(context, Math.Abs(exponent), flags), flags);
	}

	public override bool CanRender(ChartFormat format)
	{
		if (!zeroFormat.CanRender(format))
		{
			return false;
		}
		if (!mantissaFormat.CanRender(format))
		{
			return false;
		}
		return exponentFormat.CanRender(format);
	}

	public override FormatFlags FormatType
	{
		get
		{
			return FormatFlags.brbm;
		}
	}

	public override NumberCategoryType CategoryType
	{
		get
		{
			return NumberCategoryType.Scientific;
		}
	}
}
