/// <summary>
/// Converts resolution values between dpi, dpcm and dppx, rejecting any other unit and reporting
/// dpi as its display unit.
/// </summary>
internal sealed class ResolutionConverter : Measurement3
{
	[System.Runtime.CompilerServices.SpecialName]
	protected override UnitKind Kind()
	{
		return UnitKind.Resolution;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override int Scale()
	{
		return 1000;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override CssUnit2 DisplayUnit()
	{
		return CssUnit2.Dpi;
	}

	public override bool IsValidUnit(CssUnit2 unit)
	{
		if (unit == CssUnit2.Dpi)
		{
			return true;
		}
		if (unit == CssUnit2.Dpcm)
		{
			return true;
		}
		return unit == CssUnit2.Dppx;
	}

	protected override double Convert(CssUnit2 from, CssUnit2 to, double value)
	{
		if (!IsValidUnit(from) || !IsValidUnit(to))
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1580495598));
		}
		// Same-unit conversions return the value untouched, so no rounding enters.
		if (from == to)
		{
			return value;
		}
		switch (from)
		{
		case CssUnit2.Dpi:
			switch (to)
			{
			case CssUnit2.Dpcm:
				// An inch is 2.54 cm, so 300 dpi gives 300 / 2.54 ≈ 118.11 dpcm.
				return value / 2.54;
			case CssUnit2.Dppx:
				// CSS counts 96 dots per inch as 1 dppx, so 300 dpi is 300 / 96 = 3.125 dppx.
				return value / 96.0;
			}
			break;
		case CssUnit2.Dpcm:
			switch (to)
			{
			case CssUnit2.Dpi:
				return value * 2.54;
			case CssUnit2.Dppx:
				// Goes through dpi first: 37.8 dpcm * 2.54 ≈ 96 dpi, which is about 1 dppx.
				return value * 2.54 / 96.0;
			}
			break;
		case CssUnit2.Dppx:
			switch (to)
			{
			case CssUnit2.Dpi:
				return value * 96.0;
			case CssUnit2.Dpcm:
				return value * 96.0 / 2.54;
			}
			break;
		}
		throw new System.ArgumentException(StringDecoder2.GetString(1580495598));
	}
}
