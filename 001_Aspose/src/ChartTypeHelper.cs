/*
 * Sorts ChartType values into families and traits, using explicit case lists and numeric range
 * tests on the enum values. Every method is static and has no state, so callers can combine them
 * in any order. IsPlainChart is built from IsPieOrSunburst and IsBarOrColumn. CanCombineWith runs
 * Is3DChart on both types before applying its own pairing rules. Several predicates share the same
 * numeric ranges as the matching cases in IsSameChartFamily, so a range edited in one place must
 * be edited in the others.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;

internal sealed class ChartTypeHelper
{
	internal static bool IsDoughnut(ChartType type)
	{
		if (type == ChartType.Doughnut)
		{
			return true;
		}
		if (type == ChartType.DoughnutExploded)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Lists every 3D kind, including the cone, cylinder, pyramid and surface kinds. CanCombineWith
	/// throws for any unequal pair that contains one of these.
	/// </summary>
	internal static bool Is3DChart(ChartType type)
	{
		switch (type)
		{
		case ChartType.Area3D:
		case ChartType.Area3DStacked:
		case ChartType.Area3D100PercentStacked:
		case ChartType.Bar3DClustered:
		case ChartType.Bar3DStacked:
		case ChartType.Bar3D100PercentStacked:
		case ChartType.Bubble3D:
		case ChartType.Column3D:
		case ChartType.Column3DClustered:
		case ChartType.Column3DStacked:
		case ChartType.Column3D100PercentStacked:
		case ChartType.Cone:
		case ChartType.ConeStacked:
		case ChartType.Cone100PercentStacked:
		case ChartType.ConicalBar:
		case ChartType.ConicalBarStacked:
		case ChartType.ConicalBar100PercentStacked:
		case ChartType.ConicalColumn3D:
		case ChartType.Cylinder:
		case ChartType.CylinderStacked:
		case ChartType.Cylinder100PercentStacked:
		case ChartType.CylindricalBar:
		case ChartType.CylindricalBarStacked:
		case ChartType.CylindricalBar100PercentStacked:
		case ChartType.CylindricalColumn3D:
		case ChartType.Line3D:
		case ChartType.Pie3D:
		case ChartType.Pie3DExploded:
		case ChartType.Pyramid:
		case ChartType.PyramidStacked:
		case ChartType.Pyramid100PercentStacked:
		case ChartType.PyramidBar:
		case ChartType.PyramidBarStacked:
		case ChartType.PyramidBar100PercentStacked:
		case ChartType.PyramidColumn3D:
		case ChartType.Surface3D:
		case ChartType.SurfaceWireframe3D:
		case ChartType.SurfaceContour:
		case ChartType.SurfaceContourWireframe:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Equal types always match. Otherwise the case list gives the type's family, and other is
	/// tested against that family's numeric range. A type outside every listed family matches only
	/// itself.
	/// </summary>
	internal static bool IsSameChartFamily(ChartType type, ChartType other)
	{
		if (type == other)
		{
			return true;
		}
		switch (type)
		{
		case ChartType.Column:
		case ChartType.ColumnStacked:
		case ChartType.Column100PercentStacked:
		case ChartType.Column3D:
		case ChartType.Column3DClustered:
		case ChartType.Column3DStacked:
		case ChartType.Column3D100PercentStacked:
			// Casting other - 14 to uint folds both bounds into one compare, because values below
			// 14 wrap to huge numbers. For example, other = 13 gives 4294967295 and fails, while
			// other = 20 gives 6 and passes. So only 14 to 20 are accepted.
			if ((uint)(other - 14) <= 6u)
			{
				return true;
			}
			return false;
		case ChartType.Line:
		case ChartType.LineStacked:
		case ChartType.Line100PercentStacked:
		case ChartType.LineWithDataMarkers:
		case ChartType.LineStackedWithDataMarkers:
		case ChartType.Line100PercentStackedWithDataMarkers:
		case ChartType.Line3D:
			if ((uint)(other - 37) <= 6u)
			{
				return true;
			}
			return false;
		case ChartType.Area:
		case ChartType.AreaStacked:
		case ChartType.Area100PercentStacked:
		case ChartType.Area3D:
		case ChartType.Area3DStacked:
		case ChartType.Area3D100PercentStacked:
			// This range starts at zero, so no subtraction is needed and values 0 to 5 pass.
			if ((uint)other <= 5u)
			{
				return true;
			}
			return false;
		case ChartType.Scatter:
		case ChartType.ScatterConnectedByCurvesWithDataMarker:
		case ChartType.ScatterConnectedByCurvesWithoutDataMarker:
		case ChartType.ScatterConnectedByLinesWithDataMarker:
		case ChartType.ScatterConnectedByLinesWithoutDataMarker:
			// Values 60 to 64 pass, the same range that IsScatter tests.
			if ((uint)(other - 60) <= 4u)
			{
				return true;
			}
			return false;
		case ChartType.Bar:
		case ChartType.BarStacked:
		case ChartType.Bar100PercentStacked:
		case ChartType.Bar3DClustered:
		case ChartType.Bar3DStacked:
		case ChartType.Bar3D100PercentStacked:
			if ((uint)(other - 6) <= 5u)
			{
				return true;
			}
			return false;
		case ChartType.Pie:
		case ChartType.Pie3D:
		case ChartType.PiePie:
		case ChartType.PieExploded:
		case ChartType.Pie3DExploded:
		case ChartType.PieBar:
			if ((uint)(other - 44) <= 5u)
			{
				return true;
			}
			return false;
		case ChartType.Doughnut:
		case ChartType.DoughnutExploded:
			// Values 35 and 36 pass, the same pair that IsCartesian excludes.
			if ((uint)(other - 35) <= 1u)
			{
				return true;
			}
			return false;
		case ChartType.Radar:
		case ChartType.RadarWithDataMarkers:
		case ChartType.RadarFilled:
			if ((uint)(other - 57) <= 2u)
			{
				return true;
			}
			return false;
		case ChartType.Surface3D:
		case ChartType.SurfaceWireframe3D:
		case ChartType.SurfaceContour:
		case ChartType.SurfaceContourWireframe:
			if ((uint)(other - 69) <= 3u)
			{
				return true;
			}
			return false;
		case ChartType.Bubble:
		case ChartType.Bubble3D:
			if ((uint)(other - 12) <= 1u)
			{
				return true;
			}
			return false;
		case ChartType.StockHighLowClose:
		case ChartType.StockOpenHighLowClose:
		case ChartType.StockVolumeHighLowClose:
		case ChartType.StockVolumeOpenHighLowClose:
			if ((uint)(other - 65) <= 3u)
			{
				return true;
			}
			return false;
		case ChartType.Cone:
		case ChartType.ConeStacked:
		case ChartType.Cone100PercentStacked:
		case ChartType.ConicalBar:
		case ChartType.ConicalBarStacked:
		case ChartType.ConicalBar100PercentStacked:
		case ChartType.ConicalColumn3D:
			if ((uint)(other - 21) <= 6u)
			{
				return true;
			}
			return false;
		case ChartType.Cylinder:
		case ChartType.CylinderStacked:
		case ChartType.Cylinder100PercentStacked:
		case ChartType.CylindricalBar:
		case ChartType.CylindricalBarStacked:
		case ChartType.CylindricalBar100PercentStacked:
		case ChartType.CylindricalColumn3D:
			if ((uint)(other - 28) <= 6u)
			{
				return true;
			}
			return false;
		case ChartType.Pyramid:
		case ChartType.PyramidStacked:
		case ChartType.Pyramid100PercentStacked:
		case ChartType.PyramidBar:
		case ChartType.PyramidBarStacked:
		case ChartType.PyramidBar100PercentStacked:
		case ChartType.PyramidColumn3D:
			if ((uint)(other - 50) <= 6u)
			{
				return true;
			}
			return false;
		default:
			return false;
		}
	}

	/// <summary>
	/// Equal types return true before the 3D check, so a 3D type may combine with itself. Any other
	/// pair involving a 3D type throws CellsException of type Chart instead of returning false.
	/// </summary>
	internal static bool CanCombineWith(ChartType type, ChartType other)
	{
		if (type == other)
		{
			return true;
		}
		if (Is3DChart(type) || Is3DChart(other))
		{
			throw new CellsException(ExceptionType.Chart, StringTable.xjd(-301373477));
		}
		switch (type)
		{
		case ChartType.Area:
		case ChartType.AreaStacked:
		case ChartType.Area100PercentStacked:
		case ChartType.Column:
		case ChartType.ColumnStacked:
		case ChartType.Column100PercentStacked:
		case ChartType.Line:
		case ChartType.LineStacked:
		case ChartType.Line100PercentStacked:
		case ChartType.LineWithDataMarkers:
		case ChartType.LineStackedWithDataMarkers:
		case ChartType.Line100PercentStackedWithDataMarkers:
		case ChartType.Scatter:
		case ChartType.ScatterConnectedByCurvesWithDataMarker:
		case ChartType.ScatterConnectedByCurvesWithoutDataMarker:
		case ChartType.ScatterConnectedByLinesWithDataMarker:
		case ChartType.ScatterConnectedByLinesWithoutDataMarker:
			switch (other)
			{
			case ChartType.Area:
			case ChartType.AreaStacked:
			case ChartType.Area100PercentStacked:
			case ChartType.Column:
			case ChartType.ColumnStacked:
			case ChartType.Column100PercentStacked:
			case ChartType.Line:
			case ChartType.LineStacked:
			case ChartType.Line100PercentStacked:
			case ChartType.LineWithDataMarkers:
			case ChartType.LineStackedWithDataMarkers:
			case ChartType.Line100PercentStackedWithDataMarkers:
			case ChartType.Scatter:
			case ChartType.ScatterConnectedByCurvesWithDataMarker:
			case ChartType.ScatterConnectedByCurvesWithoutDataMarker:
			case ChartType.ScatterConnectedByLinesWithDataMarker:
			case ChartType.ScatterConnectedByLinesWithoutDataMarker:
				return true;
			default:
				return false;
			}
		case ChartType.Bar:
		case ChartType.BarStacked:
		case ChartType.Bar100PercentStacked:
			// Only the three values 6 to 8 pass, narrower than the 6 to 11 that IsBar accepts.
			if ((uint)(other - 6) <= 2u)
			{
				return true;
			}
			return false;
		case ChartType.Pie:
		case ChartType.PiePie:
		case ChartType.PieBar:
			switch (other)
			{
			case ChartType.Pie:
			case ChartType.PiePie:
			case ChartType.PieBar:
				return true;
			default:
				return false;
			}
		case ChartType.Radar:
		case ChartType.RadarWithDataMarkers:
			// Only 57 and 58 pass, not the 57 to 59 that IsRadar uses. RadarFilled, handled below,
			// combines only with itself.
			if ((uint)(other - 57) <= 1u)
			{
				return true;
			}
			return false;
		case ChartType.RadarFilled:
			if (other == ChartType.RadarFilled)
			{
				return true;
			}
			return false;
		case ChartType.Doughnut:
		case ChartType.DoughnutExploded:
			if ((uint)(other - 35) <= 1u)
			{
				return true;
			}
			return false;
		default:
			return false;
		}
	}

	/// <summary>
	/// True for the range 44 to 49, the same range the pie case of IsSameChartFamily tests, and
	/// also for Sunburst.
	/// </summary>
	internal static bool IsPieOrSunburst(ChartType type)
	{
		if ((uint)(type - 44) <= 5u || type == ChartType.Sunburst)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// False only for 35 to 36 and 44 to 49; every other value returns true, including values that
	/// belong to no family in this class.
	/// </summary>
	internal static bool IsCartesian(ChartType type)
	{
		if ((uint)(type - 35) <= 1u || (uint)(type - 44) <= 5u)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// True unless the type is pie, Sunburst or in IsBarOrColumn's list, so for example BoxWhisker
	/// and Waterfall return false.
	/// </summary>
	internal static bool IsPlainChart(ChartType type)
	{
		if (IsPieOrSunburst(type) || IsBarOrColumn(type))
		{
			return false;
		}
		return true;
	}

	internal static bool IsSurface(ChartType type)
	{
		if ((uint)(type - 69) <= 3u)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only the listed column, area, line and surface kinds are true; the 3D bar, pie and bubble
	/// kinds return false.
	/// </summary>
	internal static bool HasDepthSeries(ChartType type)
	{
		switch (type)
		{
		case ChartType.Area3D:
		case ChartType.Column3D:
		case ChartType.ConicalColumn3D:
		case ChartType.CylindricalColumn3D:
		case ChartType.Line3D:
		case ChartType.PyramidColumn3D:
		case ChartType.Surface3D:
		case ChartType.SurfaceWireframe3D:
		case ChartType.SurfaceContour:
		case ChartType.SurfaceContourWireframe:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Besides the 2D and 3D bar and column kinds, this list also includes BoxWhisker, Funnel,
	/// ParetoLine and Waterfall.
	/// </summary>
	internal static bool IsBarOrColumn(ChartType type)
	{
		switch (type)
		{
		case ChartType.Bar:
		case ChartType.BarStacked:
		case ChartType.Bar100PercentStacked:
		case ChartType.Bar3DClustered:
		case ChartType.Bar3DStacked:
		case ChartType.Bar3D100PercentStacked:
		case ChartType.Column:
		case ChartType.ColumnStacked:
		case ChartType.Column100PercentStacked:
		case ChartType.Column3D:
		case ChartType.Column3DClustered:
		case ChartType.Column3DStacked:
		case ChartType.Column3D100PercentStacked:
		case ChartType.BoxWhisker:
		case ChartType.Funnel:
		case ChartType.ParetoLine:
		case ChartType.Waterfall:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// The six values 6 to 11 pass, the same range the bar case of IsSameChartFamily uses.
	/// </summary>
	internal static bool IsBar(ChartType type)
	{
		if ((uint)(type - 6) <= 5u)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only the plain stacked kinds are true; every 100-percent-stacked kind returns false here.
	/// </summary>
	internal static bool IsStacked(ChartType type)
	{
		switch (type)
		{
		case ChartType.AreaStacked:
		case ChartType.Area3DStacked:
		case ChartType.BarStacked:
		case ChartType.Bar3DStacked:
		case ChartType.ColumnStacked:
		case ChartType.Column3DStacked:
		case ChartType.ConeStacked:
		case ChartType.ConicalBarStacked:
		case ChartType.CylinderStacked:
		case ChartType.CylindricalBarStacked:
		case ChartType.LineStacked:
		case ChartType.LineStackedWithDataMarkers:
		case ChartType.PyramidStacked:
		case ChartType.PyramidBarStacked:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Narrower than Is3DChart: Area3D, Bubble3D, Line3D, the Pie3D kinds and the surface kinds all
	/// return false here.
	/// </summary>
	internal static bool IsShape3D(ChartType type)
	{
		switch (type)
		{
		case ChartType.Bar3DClustered:
		case ChartType.Bar3DStacked:
		case ChartType.Bar3D100PercentStacked:
		case ChartType.Column3D:
		case ChartType.Column3DClustered:
		case ChartType.Column3DStacked:
		case ChartType.Column3D100PercentStacked:
		case ChartType.Cone:
		case ChartType.ConeStacked:
		case ChartType.Cone100PercentStacked:
		case ChartType.ConicalBar:
		case ChartType.ConicalBarStacked:
		case ChartType.ConicalBar100PercentStacked:
		case ChartType.ConicalColumn3D:
		case ChartType.Cylinder:
		case ChartType.CylinderStacked:
		case ChartType.Cylinder100PercentStacked:
		case ChartType.CylindricalBar:
		case ChartType.CylindricalBarStacked:
		case ChartType.CylindricalBar100PercentStacked:
		case ChartType.CylindricalColumn3D:
		case ChartType.Pyramid:
		case ChartType.PyramidStacked:
		case ChartType.Pyramid100PercentStacked:
		case ChartType.PyramidBar:
		case ChartType.PyramidBarStacked:
		case ChartType.PyramidBar100PercentStacked:
		case ChartType.PyramidColumn3D:
			return true;
		default:
			return false;
		}
	}

	internal static bool IsScatter(ChartType type)
	{
		if ((uint)(type - 60) <= 4u)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Combines the 12 to 13 range of IsBubble with the 60 to 64 range of IsScatter.
	/// </summary>
	internal static bool IsBubbleOrScatter(ChartType type)
	{
		if ((uint)(type - 12) <= 1u || (uint)(type - 60) <= 4u)
		{
			return true;
		}
		return false;
	}

	internal static bool IsLine(ChartType type)
	{
		if ((uint)(type - 37) <= 6u)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Accepts 57 to 59, one value wider than the radar range that CanCombineWith allows.
	/// </summary>
	internal static bool IsRadar(ChartType type)
	{
		if ((uint)(type - 57) <= 2u)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the same unsigned range test as the others, with a start of zero, so values 0 to 5
	/// pass.
	/// </summary>
	internal static bool IsArea(ChartType type)
	{
		if ((uint)type <= 5u)
		{
			return true;
		}
		return false;
	}

	internal static bool IsBoxWhisker(ChartType type)
	{
		if (type == ChartType.BoxWhisker)
		{
			return true;
		}
		return false;
	}

	internal static bool IsBubble(ChartType type)
	{
		if ((uint)(type - 12) <= 1u)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Values 65 to 68 pass, matching the stock case of IsSameChartFamily.
	/// </summary>
	internal static bool IsStock(ChartType type)
	{
		if ((uint)(type - 65) <= 3u)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Combines the 37 to 43 range of IsLine with the 60 to 64 range of IsScatter.
	/// </summary>
	internal static bool IsLineOrScatter(ChartType type)
	{
		if ((uint)(type - 37) <= 6u || (uint)(type - 60) <= 4u)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Accepts the seven values 74 to 80. No other method in this class tests this range.
	/// </summary>
	internal static bool IsFunnelFamily(ChartType type)
	{
		if ((uint)(type - 74) <= 6u)
		{
			return true;
		}
		return false;
	}
}
