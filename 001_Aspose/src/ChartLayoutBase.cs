/*
 * Holds the display-unit label and text layout settings of a chart element as overloaded get/set
 * method pairs. Some setters change other state: setting a custom id switches the unit code to
 * Custom, and setting decimals clears the locked flag. DisplayText and Score are derived from the
 * unit code, and the Dispose pattern releases the owned baseData.
 */
using System;
using Aspose.Cells;

#pragma warning disable 1591

internal abstract class ChartLayoutBase
{
	internal ChartLayoutBase()
	{
		decimals = 0;
		alignmentH = TextAlignment.Center;
		alignmentV = TextAlignment.Center;
		locked = true;
	}

	internal bool Locked()
	{
		return locked;
	}

	internal void Locked(bool value)
	{
		locked = value;
	}

	public ChartElement2 BaseData()
	{
		return baseData;
	}

	public DisplayUnitCode NumberFormat()
	{
		return numberFormat;
	}

	public void NumberFormat(DisplayUnitCode value)
	{
		numberFormat = value;
	}

	public int CustomFormatId()
	{
		return customFormatId;
	}

	public void CustomFormatId(int value)
	{
		// A custom id only applies under the Custom code, so the code is switched first;
		// DisplayText and Score then read the id.
		NumberFormat(DisplayUnitCode.Custom);
		customFormatId = value;
	}

	public double Score()
	{
		// Built-in codes score as their enum integer value. A custom id scores as minus its
		// base-10 log, so id 100 gives -2, id 0 gives positive infinity and a negative id gives
		// NaN.
		if (NumberFormat() != DisplayUnitCode.Custom)
		{
			return (double)((int)NumberFormat());
		}
		return -Math.Log10((double)CustomFormatId());
	}

	public string DisplayText()
	{
		// A non-empty override wins over the unit-based label. Only the empty string falls
		// through, so a null override is returned as null.
		if (displayText != string.Empty)
		{
			return displayText;
		}
		switch (numberFormat)
		{
		case DisplayUnitCode.None:
			return StringTable.Get(-301366022);
		case DisplayUnitCode.Hundreds:
			return StringTable.Get(-300965455);
		case DisplayUnitCode.HundredMillions:
			return StringTable.Get(-301375113);
		case DisplayUnitCode.HundredThousands:
			return StringTable.Get(-301375194);
		case DisplayUnitCode.TenMillions:
			return StringTable.Get(-301375232);
		case DisplayUnitCode.TenThousands:
			return StringTable.Get(-301375180);
		case DisplayUnitCode.Thousands:
			return StringTable.Get(-301375036);
		case DisplayUnitCode.Millions:
			return StringTable.Get(-301375209);
		case DisplayUnitCode.Billions:
			return StringTable.Get(-301375131);
		case DisplayUnitCode.Trillions:
			return StringTable.Get(-301375146);
		case DisplayUnitCode.Custom:
			return StringTable.Get(-300965471) + CustomFormatId().ToString();
		default:
			return StringTable.Get(-301366022);
		}
	}

	public void DisplayText(string value)
	{
		displayText = value;
	}

	public int Decimals()
	{
		return decimals;
	}

	public void Decimals(int value)
	{
		decimals = value;
		Locked(false);
	}

	public TextAlignment AlignmentH()
	{
		return alignmentH;
	}

	public void AlignmentH(TextAlignment value)
	{
		alignmentH = value;
	}

	public TextAlignment AlignmentV()
	{
		return alignmentV;
	}

	public void AlignmentV(TextAlignment value)
	{
		alignmentV = value;
	}

	public bool ShrinkToFit()
	{
		return shrinkToFit;
	}

	public void ShrinkToFit(bool value)
	{
		shrinkToFit = value;
	}

	public bool Indent()
	{
		return indent;
	}

	public void Indent(bool value)
	{
		indent = value;
	}

	internal int IndentLevel()
	{
		// Shrink-to-fit takes precedence: with both flags set the level is 1, with only indent it
		// is 2, and with neither it is 0.
		if (ShrinkToFit())
		{
			return 1;
		}
		if (Indent())
		{
			return 2;
		}
		return 0;
	}

	public TextDirectionType TextDirection()
	{
		return textDirection;
	}

	public void TextDirection(TextDirectionType value)
	{
		textDirection = value;
	}

	public bool WrapText()
	{
		return wrapText;
	}

	public void WrapText(bool value)
	{
		wrapText = value;
	}

	~ChartLayoutBase()
	{
		Dispose(false);
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		// Repeated calls do nothing. baseData is released only on an explicit Dispose, not from
		// the finalizer.
		if (!disposed)
		{
			if (disposing && baseData != null)
			{
				baseData.Dispose();
			}
			disposed = true;
		}
	}

	protected ChartElement2 baseData;

	private string displayText = string.Empty;

	private DisplayUnitCode numberFormat;

	private int decimals;

	private TextAlignment alignmentH;

	private TextAlignment alignmentV;

	private bool wrapText;

	private bool locked;

	private int customFormatId;

	private bool shrinkToFit;

	private bool indent;

	private TextDirectionType textDirection;

	private bool disposed;
}
#pragma warning restore 1591
