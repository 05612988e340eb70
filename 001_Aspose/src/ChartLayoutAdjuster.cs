/*
 * Wraps a chart label element in bwix and uses TextLayout either to measure its text or to draw
 * it. RefreshLayout and ComputeSize both act only when bwjn() is non-zero and bwjy() is true. When
 * that guard fails, ComputeSize records and returns a 0 by 0 size and RefreshLayout does nothing.
 */
using System.Drawing;

internal sealed class ChartLayoutAdjuster : ChartLayoutBase
{
	internal ChartLayoutAdjuster(ChartElement chart, object owner, ElementKind2 kind)
	{
		// The kind argument is not used here; the element is always built with the fixed kind and
		// brush values passed below.
		bwix = new ChartLabelElement((ChartTitle)(object)chart, owner, (ElementKind2)13, (BrushKind)17);
		bwix.aoeg().acpr(default(ChartLayoutOption));
	}

	internal ChartLabelElement GetChart()
	{
		return (ChartLabelElement)(object)bwix;
	}

	internal void RefreshLayout()
	{
		ChartLabelElement label = (ChartLabelElement)(object)bwix;
		if (bwjn() != 0 && bwjy())
		{
			label.CommitBounds();
			ChartType2 kind = label.GetChart().GetChartKind();
			// The 100-percent-stacked kinds listed here still commit their bounds but skip drawing
			// the text; every other kind draws.
			switch (kind)
			{
			case ChartType2.Area100PercentStacked:
			case ChartType2.Area3D100PercentStacked:
			case ChartType2.Bar100PercentStacked:
			case ChartType2.Bar3D100PercentStacked:
			case ChartType2.Column100PercentStacked:
			case ChartType2.Column3D100PercentStacked:
			case ChartType2.Cone100PercentStacked:
			case ChartType2.ConicalBar100PercentStacked:
			case ChartType2.Cylinder100PercentStacked:
			case ChartType2.CylindricalBar100PercentStacked:
			case ChartType2.Line100PercentStacked:
			case ChartType2.Line100PercentStackedWithDataMarkers:
			case ChartType2.Pyramid100PercentStacked:
			case ChartType2.PyramidBar100PercentStacked:
				break;
			default:
				TextLayout.DrawText(label.GetChart().Mode(), base.bwix.aoec, bwjq(), bwjr(), base.bwix.Font(), base.bwix.Color(), bwjs(), bwjt(), bwjw(), bwjx());
				break;
			}
		}
	}

	internal Size ComputeSize(SizeF available)
	{
		ChartLabelElement label = (ChartLabelElement)bwix;
		Size result = new Size(0, 0);
		if (bwjn() != 0 && bwjy())
		{
			result = TextLayout.MeasureText(label.GetChart().Mode(), bwjq(), bwjr(), bwix.Font(), available, bwjs(), bwjt(), bwjw(), label.GetChart().IsEnabled());
		}
		// The result is stored on label.aodv before it is returned, whether it is the measured
		// size or the empty size. This leaves the element holding the size from the last call.
		label.aodv.Size = result;
		return result;
	}
}
