/// <summary>
/// Supplies the measurements a glyph measurer base asks for by forwarding to FontScale.axpv and
/// FontMetrics.awtu. MeasureFont first asks FontSizeAdjuster for a size from the run's font name
/// and size, uses any result above -1, and otherwise falls back to the base measurement.
/// </summary>
internal class TextMeasurer3 : GlyphMeasurerBase
{
	internal TextMeasurer3(bool flag, bool[] flags, float first, float second, WorksheetCellModel model, float factor, double[] values)
		: base(flag, flags, first, second, model, factor, values)
	{
	}

	protected override float MeasureWidth(double value, float size)
	{
		return FontScale.axpv(value, size);
	}

	[BoolFlag(true)]
	protected override float MeasureIndexed(FontMetrics metrics, int index, float size)
	{
		return metrics.awtu(index, size);
	}

	[BoolFlag(true)]
	protected override float MeasureNamed(FontMetrics metrics, string name, float size)
	{
		return metrics.awtu(name, size);
	}

	protected override float MeasureFont(FontMetrics metrics, RichTextRun run)
	{
		float num = FontSizeAdjuster.AdjustSize(run.buxz.Name, run.buxz.DoubleSize);
		if (num > -1f)
		{
			return num;
		}
		return base.MeasureFont(metrics, run);
	}
}
