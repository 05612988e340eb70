/// <summary>
/// Records a chart's size, scale, spacing and font index and checks whether another such record
/// matches it; FontIndex -1 means no font is set.
/// </summary>
internal sealed class ChartLabelLayout
{
	internal ushort HeightTwips;
	internal ushort WidthTwips;
	internal ushort Scale;
	internal int FontIndex;
	internal ushort Spacing;
	[FieldFlag]
	internal Aspose.Cells.Charts.Chart Chart;

	internal ChartLabelLayout(Aspose.Cells.Charts.Chart c, int e, bool g) : this(c, e, g, 1)
	{
		
	}

	internal ChartLabelLayout(Aspose.Cells.Charts.Chart c, int e, bool g, int i)
	{
		FontIndex = -1;
		Chart = c;
		Scale = (ushort)i;
		if(g)
		{
			SetSize(e);
		}
	}

	internal void SetSize(int c)
	{
		// For example, Width 400 with GetDpi() 96 gives 400*20*72/96 = 6000, plus 0.5 minus 135,
		// which is 5865 after the cast. Sizes above 32767 zero both fields.
		WidthTwips = (ushort)(Chart.ChartObject.Width * 20 * 72f / UnitConverter3.GetDpi() + 0.5-135);
		HeightTwips = (ushort)(Chart.ChartObject.Height * 20 * 72f / UnitConverter3.GetDpi() + 0.5-135);
		if(HeightTwips > 32767 || WidthTwips > 32767)
		{
			WidthTwips = 0;
			HeightTwips = 0;
		}
		Spacing = (ushort)(c * 20);
	}

	internal void CopyFrom(ChartLabelLayout c)
	{
		WidthTwips = c.WidthTwips;
		HeightTwips = c.HeightTwips;
		Scale = c.Scale;
		FontIndex = c.FontIndex;
		Spacing = c.Spacing;
	}

	internal bool Matches(ChartLabelLayout c, Aspose.Cells.Font e)
	{
		// Without a font this never matches. Spacing and FontIndex are not compared; only the
		// fonts are, via cetl.
		if(FontIndex == -1)
		{
			return false;
		}
		return WidthTwips == c.WidthTwips && HeightTwips == c.HeightTwips && Scale == c.Scale && GetFont().cetl(e);
	}

	internal Aspose.Cells.Font GetFont()
	{
		if(FontIndex != -1)
		{
			return Chart.cbwl().cjfg().ajdw(FontIndex);
		}
		return null;
	}
}
