/// <summary>
/// Translates enumeration values from the Aspose.Cells chart, drawing and cell APIs into the
/// program's own code enums and into System.Drawing hatch styles, and for markers and cell value
/// types translates back into Aspose values. Every method is static and keeps no state, so calls
/// need no setup and can run in any order. Each method is a switch or an if chain that maps most
/// named members one to one, usually to a member of the same name. Every other input goes to a
/// fixed fallback, and that includes an integer cast to the enum outside its declared members.
/// Because a fallback often equals an explicit case, distinct inputs can collapse to one output,
/// and a forward-then-reverse round trip restores only the values that both directions list.
/// WeightToPoints is the one method that computes a number instead of choosing a member, scaling by
/// UnitConverter3.GetDpi().
/// </summary>
internal sealed class ChartEnumMapper
	{
		/// <summary>
		/// Each of the ten named display units maps to the code of the same name. Any other input
		/// reaches the default and yields DisplayUnitCode.None, including a value cast from an
		/// integer outside the enum. A caller that receives None therefore cannot tell an unlisted
		/// member from an out-of-range number.
		/// </summary>
		internal static DisplayUnitCode DisplayUnitToCode(Aspose.Cells.Charts.DisplayUnitType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.DisplayUnitType.Billions:
				return DisplayUnitCode.Billions;
			case Aspose.Cells.Charts.DisplayUnitType.HundredMillions:
				return DisplayUnitCode.HundredMillions;
			case Aspose.Cells.Charts.DisplayUnitType.HundredThousands:
				return DisplayUnitCode.HundredThousands;
			case Aspose.Cells.Charts.DisplayUnitType.Hundreds:
				return DisplayUnitCode.Hundreds;
			case Aspose.Cells.Charts.DisplayUnitType.Millions:
				return DisplayUnitCode.Millions;
			case Aspose.Cells.Charts.DisplayUnitType.Thousands:
				return DisplayUnitCode.Thousands;
			case Aspose.Cells.Charts.DisplayUnitType.Trillions:
				return DisplayUnitCode.Trillions;
			case Aspose.Cells.Charts.DisplayUnitType.TenMillions:
				return DisplayUnitCode.TenMillions;
			case Aspose.Cells.Charts.DisplayUnitType.TenThousands:
				return DisplayUnitCode.TenThousands;
			case Aspose.Cells.Charts.DisplayUnitType.Custom:
				return DisplayUnitCode.Custom;
			default:
				// None is reached only through this default, because no source member is mapped to
				// it by its own case.
				return DisplayUnitCode.None;
			}
		}
		/// <summary>
		/// Converts a fill pattern into a System.Drawing hatch style, the type a HatchBrush takes.
		/// Most pattern names carry over unchanged. The GrayN patterns become PercentN styles, so
		/// Gray25 becomes Percent25 and Gray5 becomes Percent05.
		/// </summary>
		internal static System.Drawing.Drawing2D.HatchStyle FillPatternToHatch(Aspose.Cells.Drawing.FillPattern c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.FillPattern.DarkDownwardDiagonal:
				return System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;
			case Aspose.Cells.Drawing.FillPattern.DarkHorizontal:
				return System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;
			case Aspose.Cells.Drawing.FillPattern.DarkUpwardDiagonal:
				return System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;
			case Aspose.Cells.Drawing.FillPattern.DarkVertical:
				return System.Drawing.Drawing2D.HatchStyle.DarkVertical;
			case Aspose.Cells.Drawing.FillPattern.DashedDownwardDiagonal:
				return System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
			case Aspose.Cells.Drawing.FillPattern.DashedHorizontal:
				return System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
			case Aspose.Cells.Drawing.FillPattern.DashedUpwardDiagonal:
				return System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;
			case Aspose.Cells.Drawing.FillPattern.DashedVertical:
				return System.Drawing.Drawing2D.HatchStyle.DashedVertical;
			case Aspose.Cells.Drawing.FillPattern.DiagonalBrick:
				return System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;
			case Aspose.Cells.Drawing.FillPattern.Divot:
				return System.Drawing.Drawing2D.HatchStyle.Divot;
			case Aspose.Cells.Drawing.FillPattern.DottedDiamond:
				return System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
			case Aspose.Cells.Drawing.FillPattern.DottedGrid:
				return System.Drawing.Drawing2D.HatchStyle.DottedGrid;
			case Aspose.Cells.Drawing.FillPattern.HorizontalBrick:
				return System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
			case Aspose.Cells.Drawing.FillPattern.LargeCheckerBoard:
				return System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;
			case Aspose.Cells.Drawing.FillPattern.LargeConfetti:
				return System.Drawing.Drawing2D.HatchStyle.LargeConfetti;
			// LargeGrid has no same-named hatch in this mapping and becomes Cross. The default
			// branch returns Cross as well, so LargeGrid and any unlisted pattern give the same
			// hatch style.
			case Aspose.Cells.Drawing.FillPattern.LargeGrid:
				return System.Drawing.Drawing2D.HatchStyle.Cross;
			case Aspose.Cells.Drawing.FillPattern.LightDownwardDiagonal:
				return System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
			case Aspose.Cells.Drawing.FillPattern.LightHorizontal:
				return System.Drawing.Drawing2D.HatchStyle.LightHorizontal;
			case Aspose.Cells.Drawing.FillPattern.LightUpwardDiagonal:
				return System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
			case Aspose.Cells.Drawing.FillPattern.LightVertical:
				return System.Drawing.Drawing2D.HatchStyle.LightVertical;
			case Aspose.Cells.Drawing.FillPattern.NarrowHorizontal:
				return System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;
			case Aspose.Cells.Drawing.FillPattern.NarrowVertical:
				return System.Drawing.Drawing2D.HatchStyle.NarrowVertical;
			case Aspose.Cells.Drawing.FillPattern.OutlinedDiamond:
				return System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;
			case Aspose.Cells.Drawing.FillPattern.Plaid:
				return System.Drawing.Drawing2D.HatchStyle.Plaid;
			case Aspose.Cells.Drawing.FillPattern.Shingle:
				return System.Drawing.Drawing2D.HatchStyle.Shingle;
			case Aspose.Cells.Drawing.FillPattern.SmallCheckerBoard:
				return System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;
			case Aspose.Cells.Drawing.FillPattern.SmallConfetti:
				return System.Drawing.Drawing2D.HatchStyle.SmallConfetti;
			case Aspose.Cells.Drawing.FillPattern.SmallGrid:
				return System.Drawing.Drawing2D.HatchStyle.SmallGrid;
			case Aspose.Cells.Drawing.FillPattern.SolidDiamond:
				return System.Drawing.Drawing2D.HatchStyle.SolidDiamond;
			case Aspose.Cells.Drawing.FillPattern.Sphere:
				return System.Drawing.Drawing2D.HatchStyle.Sphere;
			case Aspose.Cells.Drawing.FillPattern.Trellis:
				return System.Drawing.Drawing2D.HatchStyle.Trellis;
			case Aspose.Cells.Drawing.FillPattern.Wave:
				return System.Drawing.Drawing2D.HatchStyle.Wave;
			case Aspose.Cells.Drawing.FillPattern.Weave:
				return System.Drawing.Drawing2D.HatchStyle.Weave;
			case Aspose.Cells.Drawing.FillPattern.WideDownwardDiagonal:
				return System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;
			case Aspose.Cells.Drawing.FillPattern.WideUpwardDiagonal:
				return System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
			case Aspose.Cells.Drawing.FillPattern.ZigZag:
				return System.Drawing.Drawing2D.HatchStyle.ZigZag;
			// The Gray series covers 5, 10, 20, 25, 30, 40, 50, 60, 70, 75, 80 and 90. The number
			// carries over as the percent and is written with two digits for 5, as in Percent05.
			case Aspose.Cells.Drawing.FillPattern.Gray5:
				return System.Drawing.Drawing2D.HatchStyle.Percent05;
			case Aspose.Cells.Drawing.FillPattern.Gray10:
				return System.Drawing.Drawing2D.HatchStyle.Percent10;
			case Aspose.Cells.Drawing.FillPattern.Gray20:
				return System.Drawing.Drawing2D.HatchStyle.Percent20;
			case Aspose.Cells.Drawing.FillPattern.Gray25:
				return System.Drawing.Drawing2D.HatchStyle.Percent25;
			case Aspose.Cells.Drawing.FillPattern.Gray30:
				return System.Drawing.Drawing2D.HatchStyle.Percent30;
			case Aspose.Cells.Drawing.FillPattern.Gray40:
				return System.Drawing.Drawing2D.HatchStyle.Percent40;
			case Aspose.Cells.Drawing.FillPattern.Gray50:
				return System.Drawing.Drawing2D.HatchStyle.Percent50;
			case Aspose.Cells.Drawing.FillPattern.Gray60:
				return System.Drawing.Drawing2D.HatchStyle.Percent60;
			case Aspose.Cells.Drawing.FillPattern.Gray70:
				return System.Drawing.Drawing2D.HatchStyle.Percent70;
			case Aspose.Cells.Drawing.FillPattern.Gray75:
				return System.Drawing.Drawing2D.HatchStyle.Percent75;
			case Aspose.Cells.Drawing.FillPattern.Gray80:
				return System.Drawing.Drawing2D.HatchStyle.Percent80;
			case Aspose.Cells.Drawing.FillPattern.Gray90:
				return System.Drawing.Drawing2D.HatchStyle.Percent90;
			// Any pattern not named above, and any out-of-range value, falls back to Cross.
			default:
				return System.Drawing.Drawing2D.HatchStyle.Cross;
			}
		}
		/// <summary>
		/// Maps eleven marker types one to one by name, and anything else becomes
		/// MarkerShape.Automatic. CodeToMarkerType below is its mirror, so each of these eleven
		/// values survives a round trip unchanged.
		/// </summary>
		internal static MarkerShape MarkerTypeToCode(Aspose.Cells.Charts.ChartMarkerType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.ChartMarkerType.Circle:
				return MarkerShape.Circle;
			case Aspose.Cells.Charts.ChartMarkerType.Dash:
				return MarkerShape.Dash;
			case Aspose.Cells.Charts.ChartMarkerType.Diamond:
				return MarkerShape.Diamond;
			case Aspose.Cells.Charts.ChartMarkerType.Dot:
				return MarkerShape.Dot;
			case Aspose.Cells.Charts.ChartMarkerType.None:
				return MarkerShape.None;
			case Aspose.Cells.Charts.ChartMarkerType.Square:
				return MarkerShape.Square;
			case Aspose.Cells.Charts.ChartMarkerType.SquarePlus:
				return MarkerShape.SquarePlus;
			case Aspose.Cells.Charts.ChartMarkerType.SquareStar:
				return MarkerShape.SquareStar;
			case Aspose.Cells.Charts.ChartMarkerType.SquareX:
				return MarkerShape.SquareX;
			case Aspose.Cells.Charts.ChartMarkerType.Triangle:
				return MarkerShape.Triangle;
			case Aspose.Cells.Charts.ChartMarkerType.Picture:
				return MarkerShape.Picture;
			default:
				// Automatic is reached only through this default, which also catches values
				// outside the enum.
				return MarkerShape.Automatic;
			}
		}
		/// <summary>
		/// Reverses MarkerTypeToCode over the same eleven names. Any other MarkerShape, including
		/// Automatic, comes back as ChartMarkerType.Automatic, so Automatic maps to itself in both
		/// directions. A new marker needs a case in both methods, or it round-trips to Automatic.
		/// </summary>
		internal static Aspose.Cells.Charts.ChartMarkerType CodeToMarkerType(MarkerShape c)
		{
			switch (c)
			{
			case MarkerShape.Circle:
				return Aspose.Cells.Charts.ChartMarkerType.Circle;
			case MarkerShape.Dash:
				return Aspose.Cells.Charts.ChartMarkerType.Dash;
			case MarkerShape.Diamond:
				return Aspose.Cells.Charts.ChartMarkerType.Diamond;
			case MarkerShape.Dot:
				return Aspose.Cells.Charts.ChartMarkerType.Dot;
			case MarkerShape.None:
				return Aspose.Cells.Charts.ChartMarkerType.None;
			case MarkerShape.Square:
				return Aspose.Cells.Charts.ChartMarkerType.Square;
			case MarkerShape.SquarePlus:
				return Aspose.Cells.Charts.ChartMarkerType.SquarePlus;
			case MarkerShape.SquareStar:
				return Aspose.Cells.Charts.ChartMarkerType.SquareStar;
			case MarkerShape.SquareX:
				return Aspose.Cells.Charts.ChartMarkerType.SquareX;
			case MarkerShape.Triangle:
				return Aspose.Cells.Charts.ChartMarkerType.Triangle;
			case MarkerShape.Picture:
				return Aspose.Cells.Charts.ChartMarkerType.Picture;
			default:
				return Aspose.Cells.Charts.ChartMarkerType.Automatic;
			}
		}
		/// <summary>
		/// Maps data label separators to ContentKind by name. Auto has its own case and is also the
		/// default, so Auto, any unlisted separator and any out-of-range value all produce
		/// ContentKind.Auto.
		/// </summary>
		internal static ContentKind SeparatorToCode(Aspose.Cells.Charts.DataLabelsSeparatorType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.DataLabelsSeparatorType.Comma:
				return ContentKind.Comma;
			case Aspose.Cells.Charts.DataLabelsSeparatorType.NewLine:
				return ContentKind.NewLine;
			case Aspose.Cells.Charts.DataLabelsSeparatorType.Period:
				return ContentKind.Period;
			case Aspose.Cells.Charts.DataLabelsSeparatorType.Semicolon:
				return ContentKind.Semicolon;
			case Aspose.Cells.Charts.DataLabelsSeparatorType.Space:
				return ContentKind.Space;
			case Aspose.Cells.Charts.DataLabelsSeparatorType.Auto:
				return ContentKind.Auto;
			default:
				return ContentKind.Auto;
			}
		}
		/// <summary>
		/// Only SizeIsArea is tested, so this is a two-way split rather than a full
		/// member-by-member mapping.
		/// </summary>
		internal static BubbleSizeCode BubbleSizeToCode(Aspose.Cells.Charts.BubbleSizeRepresents c)
		{
			if (c == Aspose.Cells.Charts.BubbleSizeRepresents.SizeIsArea)
			{
				return BubbleSizeCode.Area;
			}
			// Reached for every value other than SizeIsArea, including values outside the enum.
			return BubbleSizeCode.Width;
		}
		/// <summary>
		/// Days, Months and Years map by name. The default also returns Days, so an unlisted unit
		/// is treated as days and cannot be told apart from Days afterwards.
		/// </summary>
		internal static AxisScale TimeUnitToCode(Aspose.Cells.Charts.TimeUnit c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.TimeUnit.Days:
				return AxisScale.Days;
			case Aspose.Cells.Charts.TimeUnit.Months:
				return AxisScale.Months;
			case Aspose.Cells.Charts.TimeUnit.Years:
				return AxisScale.Years;
			default:
				return AxisScale.Days;
			}
		}
		/// <summary>
		/// Maximum, Minimum, Custom and Automatic map by name. Automatic is handled both by its own
		/// case and by the default, so unlisted and out-of-range values behave as Automatic.
		/// </summary>
		internal static AxisKind3 CrossTypeToCode(Aspose.Cells.Charts.CrossType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.CrossType.Maximum:
				return AxisKind3.Maximum;
			case Aspose.Cells.Charts.CrossType.Minimum:
				return AxisKind3.Minimum;
			case Aspose.Cells.Charts.CrossType.Custom:
				return AxisKind3.Custom;
			case Aspose.Cells.Charts.CrossType.Automatic:
				return AxisKind3.Automatic;
			default:
				return AxisKind3.Automatic;
			}
		}
		/// <summary>
		/// The nested ifs give three outcomes. CategoryScale gives Category, TimeScale gives Time,
		/// and any other value falls out of the first branch to the final Automatic return.
		/// </summary>
		internal static AxisKind CategoryTypeToCode(Aspose.Cells.Charts.CategoryType c)
		{
			if (c != Aspose.Cells.Charts.CategoryType.CategoryScale)
			{
				if (c == Aspose.Cells.Charts.CategoryType.TimeScale)
				{
					return AxisKind.Time;
				}
			}
			else
			{
				return AxisKind.Category;
			}
			// Reached only when c is neither CategoryScale nor TimeScale.
			return AxisKind.Automatic;
		}
		/// <summary>
		/// Maps each named chart type to the ChartType2 member of the same name. The cases cover
		/// the area, bar, bubble, column, cone, cylinder, doughnut, line, pie, pyramid, radar,
		/// scatter, stock and surface families, plus box-whisker, waterfall, funnel, Pareto,
		/// sunburst, treemap and histogram.
		/// </summary>
		internal static ChartType2 ChartTypeToCode(Aspose.Cells.Charts.ChartType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.ChartType.Area:
				return ChartType2.Area;
			case Aspose.Cells.Charts.ChartType.Area100PercentStacked:
				return ChartType2.Area100PercentStacked;
			case Aspose.Cells.Charts.ChartType.Area3D:
				return ChartType2.Area3D;
			case Aspose.Cells.Charts.ChartType.Area3D100PercentStacked:
				return ChartType2.Area3D100PercentStacked;
			case Aspose.Cells.Charts.ChartType.Area3DStacked:
				return ChartType2.Area3DStacked;
			case Aspose.Cells.Charts.ChartType.AreaStacked:
				return ChartType2.AreaStacked;
			case Aspose.Cells.Charts.ChartType.Bar:
				return ChartType2.Bar;
			case Aspose.Cells.Charts.ChartType.Bar100PercentStacked:
				return ChartType2.Bar100PercentStacked;
			case Aspose.Cells.Charts.ChartType.Bar3D100PercentStacked:
				return ChartType2.Bar3D100PercentStacked;
			case Aspose.Cells.Charts.ChartType.Bar3DClustered:
				return ChartType2.Bar3DClustered;
			case Aspose.Cells.Charts.ChartType.Bar3DStacked:
				return ChartType2.Bar3DStacked;
			case Aspose.Cells.Charts.ChartType.BarStacked:
				return ChartType2.BarStacked;
			case Aspose.Cells.Charts.ChartType.Bubble:
				return ChartType2.Bubble;
			case Aspose.Cells.Charts.ChartType.Bubble3D:
				return ChartType2.Bubble3D;
			case Aspose.Cells.Charts.ChartType.Column:
				return ChartType2.Column;
			case Aspose.Cells.Charts.ChartType.Column100PercentStacked:
				return ChartType2.Column100PercentStacked;
			case Aspose.Cells.Charts.ChartType.Column3D:
				return ChartType2.Column3D;
			case Aspose.Cells.Charts.ChartType.Column3D100PercentStacked:
				return ChartType2.Column3D100PercentStacked;
			case Aspose.Cells.Charts.ChartType.Column3DClustered:
				return ChartType2.Column3DClustered;
			case Aspose.Cells.Charts.ChartType.Column3DStacked:
				return ChartType2.Column3DStacked;
			case Aspose.Cells.Charts.ChartType.ColumnStacked:
				return ChartType2.ColumnStacked;
			case Aspose.Cells.Charts.ChartType.Cone:
				return ChartType2.Cone;
			case Aspose.Cells.Charts.ChartType.Cone100PercentStacked:
				return ChartType2.Cone100PercentStacked;
			case Aspose.Cells.Charts.ChartType.ConeStacked:
				return ChartType2.ConeStacked;
			case Aspose.Cells.Charts.ChartType.ConicalBar:
				return ChartType2.ConicalBar;
			case Aspose.Cells.Charts.ChartType.ConicalBar100PercentStacked:
				return ChartType2.ConicalBar100PercentStacked;
			case Aspose.Cells.Charts.ChartType.ConicalBarStacked:
				return ChartType2.ConicalBarStacked;
			case Aspose.Cells.Charts.ChartType.ConicalColumn3D:
				return ChartType2.ConicalColumn3D;
			case Aspose.Cells.Charts.ChartType.Cylinder:
				return ChartType2.Cylinder;
			case Aspose.Cells.Charts.ChartType.Cylinder100PercentStacked:
				return ChartType2.Cylinder100PercentStacked;
			case Aspose.Cells.Charts.ChartType.CylindricalBar:
				return ChartType2.CylindricalBar;
			case Aspose.Cells.Charts.ChartType.CylindricalBar100PercentStacked:
				return ChartType2.CylindricalBar100PercentStacked;
			case Aspose.Cells.Charts.ChartType.CylindricalBarStacked:
				return ChartType2.CylindricalBarStacked;
			case Aspose.Cells.Charts.ChartType.CylindricalColumn3D:
				return ChartType2.CylindricalColumn3D;
			case Aspose.Cells.Charts.ChartType.CylinderStacked:
				return ChartType2.CylinderStacked;
			case Aspose.Cells.Charts.ChartType.Doughnut:
				return ChartType2.Doughnut;
			case Aspose.Cells.Charts.ChartType.DoughnutExploded:
				return ChartType2.DoughnutExploded;
			// The stacked, 100-percent and marker variants of Line stay distinct, so
			// LineStackedWithDataMarkers does not fold into LineStacked.
			case Aspose.Cells.Charts.ChartType.Line:
				return ChartType2.Line;
			case Aspose.Cells.Charts.ChartType.Line100PercentStacked:
				return ChartType2.Line100PercentStacked;
			case Aspose.Cells.Charts.ChartType.Line100PercentStackedWithDataMarkers:
				return ChartType2.Line100PercentStackedWithDataMarkers;
			case Aspose.Cells.Charts.ChartType.Line3D:
				return ChartType2.Line3D;
			case Aspose.Cells.Charts.ChartType.LineStacked:
				return ChartType2.LineStacked;
			case Aspose.Cells.Charts.ChartType.LineStackedWithDataMarkers:
				return ChartType2.LineStackedWithDataMarkers;
			case Aspose.Cells.Charts.ChartType.LineWithDataMarkers:
				return ChartType2.LineWithDataMarkers;
			case Aspose.Cells.Charts.ChartType.Pie:
				return ChartType2.Pie;
			case Aspose.Cells.Charts.ChartType.Pie3D:
				return ChartType2.Pie3D;
			case Aspose.Cells.Charts.ChartType.Pie3DExploded:
				return ChartType2.Pie3DExploded;
			case Aspose.Cells.Charts.ChartType.PieBar:
				return ChartType2.PieBar;
			case Aspose.Cells.Charts.ChartType.PieExploded:
				return ChartType2.PieExploded;
			case Aspose.Cells.Charts.ChartType.PiePie:
				return ChartType2.PiePie;
			case Aspose.Cells.Charts.ChartType.Pyramid:
				return ChartType2.Pyramid;
			case Aspose.Cells.Charts.ChartType.Pyramid100PercentStacked:
				return ChartType2.Pyramid100PercentStacked;
			case Aspose.Cells.Charts.ChartType.PyramidBar:
				return ChartType2.PyramidBar;
			case Aspose.Cells.Charts.ChartType.PyramidBar100PercentStacked:
				return ChartType2.PyramidBar100PercentStacked;
			case Aspose.Cells.Charts.ChartType.PyramidBarStacked:
				return ChartType2.PyramidBarStacked;
			case Aspose.Cells.Charts.ChartType.PyramidColumn3D:
				return ChartType2.PyramidColumn3D;
			case Aspose.Cells.Charts.ChartType.PyramidStacked:
				return ChartType2.PyramidStacked;
			case Aspose.Cells.Charts.ChartType.Radar:
				return ChartType2.Radar;
			case Aspose.Cells.Charts.ChartType.RadarFilled:
				return ChartType2.RadarFilled;
			case Aspose.Cells.Charts.ChartType.RadarWithDataMarkers:
				return ChartType2.RadarWithDataMarkers;
			// The four connected scatter variants keep both the curves-or-lines choice and the
			// with-or-without-marker choice in the target name.
			case Aspose.Cells.Charts.ChartType.Scatter:
				return ChartType2.Scatter;
			case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithDataMarker:
				return ChartType2.ScatterConnectedByCurvesWithDataMarker;
			case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithoutDataMarker:
				return ChartType2.ScatterConnectedByCurvesWithoutDataMarker;
			case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithDataMarker:
				return ChartType2.ScatterConnectedByLinesWithDataMarker;
			case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithoutDataMarker:
				return ChartType2.ScatterConnectedByLinesWithoutDataMarker;
			// Volume and open are kept as separate members, so the four stock kinds give four
			// distinct codes.
			case Aspose.Cells.Charts.ChartType.StockHighLowClose:
				return ChartType2.StockHighLowClose;
			case Aspose.Cells.Charts.ChartType.StockOpenHighLowClose:
				return ChartType2.StockOpenHighLowClose;
			case Aspose.Cells.Charts.ChartType.StockVolumeHighLowClose:
				return ChartType2.StockVolumeHighLowClose;
			case Aspose.Cells.Charts.ChartType.StockVolumeOpenHighLowClose:
				return ChartType2.StockVolumeOpenHighLowClose;
			case Aspose.Cells.Charts.ChartType.Surface3D:
				return ChartType2.Surface3D;
			case Aspose.Cells.Charts.ChartType.SurfaceContour:
				return ChartType2.SurfaceContour;
			case Aspose.Cells.Charts.ChartType.SurfaceContourWireframe:
				return ChartType2.SurfaceContourWireframe;
			case Aspose.Cells.Charts.ChartType.SurfaceWireframe3D:
				return ChartType2.SurfaceWireframe3D;
			// BoxWhisker through Histogram follow the same by-name rule as the cases above.
			case Aspose.Cells.Charts.ChartType.BoxWhisker:
				return ChartType2.BoxWhisker;
			case Aspose.Cells.Charts.ChartType.Waterfall:
				return ChartType2.Waterfall;
			case Aspose.Cells.Charts.ChartType.Funnel:
				return ChartType2.Funnel;
			case Aspose.Cells.Charts.ChartType.ParetoLine:
				return ChartType2.ParetoLine;
			case Aspose.Cells.Charts.ChartType.Sunburst:
				return ChartType2.Sunburst;
			case Aspose.Cells.Charts.ChartType.Treemap:
				return ChartType2.Treemap;
			case Aspose.Cells.Charts.ChartType.Histogram:
				return ChartType2.Histogram;
			// Any chart type without a case here, and any out-of-range value, maps to Column.
			default:
				return ChartType2.Column;
			}
		}
		/// <summary>
		/// Both, Minus and Plus map by name into Alignment. Every other display type, and any
		/// out-of-range value, becomes Alignment.None.
		/// </summary>
		internal static Alignment ErrorBarDisplayToCode(Aspose.Cells.Charts.ErrorBarDisplayType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.ErrorBarDisplayType.Both:
				return Alignment.Both;
			case Aspose.Cells.Charts.ErrorBarDisplayType.Minus:
				return Alignment.Minus;
			case Aspose.Cells.Charts.ErrorBarDisplayType.Plus:
				return Alignment.Plus;
			default:
				return Alignment.None;
			}
		}
		/// <summary>
		/// Custom, Percent, StDev and StError map by name. Anything else becomes FixedValue, which
		/// has no case of its own and is reached only through the default.
		/// </summary>
		internal static LabelValueMode ErrorBarTypeToCode(Aspose.Cells.Charts.ErrorBarType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.ErrorBarType.Custom:
				return LabelValueMode.Custom;
			case Aspose.Cells.Charts.ErrorBarType.Percent:
				return LabelValueMode.Percent;
			case Aspose.Cells.Charts.ErrorBarType.StDev:
				return LabelValueMode.StDev;
			case Aspose.Cells.Charts.ErrorBarType.StError:
				return LabelValueMode.StError;
			default:
				return LabelValueMode.FixedValue;
			}
		}
		/// <summary>
		/// None gives None, Custom gives Custom, and any other value reaches the final Automatic
		/// return. LineFormattingToCode below produces the same ChartLayoutOption type for line
		/// formats.
		/// </summary>
		internal static ChartLayoutOption FormattingTypeToCode(Aspose.Cells.Charts.FormattingType c)
		{
			if (c != Aspose.Cells.Charts.FormattingType.None)
			{
				if (c == Aspose.Cells.Charts.FormattingType.Custom)
				{
					return ChartLayoutOption.Custom;
				}
			}
			else
			{
				return ChartLayoutOption.None;
			}
			return ChartLayoutOption.Automatic;
		}
		/// <summary>
		/// Eight label positions map by name, and anything else yields LabelPosition2.Default.
		/// </summary>
		internal static LabelPosition2 LabelPositionToCode(Aspose.Cells.Charts.LabelPositionType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.LabelPositionType.Above:
				return LabelPosition2.Above;
			case Aspose.Cells.Charts.LabelPositionType.Below:
				return LabelPosition2.Below;
			case Aspose.Cells.Charts.LabelPositionType.Center:
				return LabelPosition2.Center;
			case Aspose.Cells.Charts.LabelPositionType.InsideBase:
				return LabelPosition2.InsideBase;
			case Aspose.Cells.Charts.LabelPositionType.InsideEnd:
				return LabelPosition2.InsideEnd;
			case Aspose.Cells.Charts.LabelPositionType.Left:
				return LabelPosition2.Left;
			case Aspose.Cells.Charts.LabelPositionType.OutsideEnd:
				return LabelPosition2.OutsideEnd;
			case Aspose.Cells.Charts.LabelPositionType.Right:
				return LabelPosition2.Right;
			default:
				return LabelPosition2.Default;
			}
		}
		/// <summary>
		/// Six legend positions map by name. The default returns Left, the same result as the Left
		/// case, so an unlisted or out-of-range position also gives Left.
		/// </summary>
		internal static LegendPosition LegendPositionToCode(Aspose.Cells.Charts.LegendPositionType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.LegendPositionType.Bottom:
				return LegendPosition.Bottom;
			case Aspose.Cells.Charts.LegendPositionType.Corner:
				return LegendPosition.Corner;
			case Aspose.Cells.Charts.LegendPositionType.Left:
				return LegendPosition.Left;
			case Aspose.Cells.Charts.LegendPositionType.NotDocked:
				return LegendPosition.NotDocked;
			case Aspose.Cells.Charts.LegendPositionType.Right:
				return LegendPosition.Right;
			case Aspose.Cells.Charts.LegendPositionType.Top:
				return LegendPosition.Top;
			default:
				return LegendPosition.Left;
			}
		}
		/// <summary>
		/// Ten alignments map by name into a single target type that holds both horizontal values
		/// such as Left and Justify and vertical values such as Top and Bottom. Anything else
		/// becomes Center.
		/// </summary>
		internal static TextAlignment TextAlignmentToCode(Aspose.Cells.TextAlignmentType c)
		{
			switch (c)
			{
			case Aspose.Cells.TextAlignmentType.Bottom:
				return TextAlignment.Bottom;
			case Aspose.Cells.TextAlignmentType.Center:
				return TextAlignment.Center;
			case Aspose.Cells.TextAlignmentType.CenterAcross:
				return TextAlignment.CenterAcross;
			case Aspose.Cells.TextAlignmentType.Distributed:
				return TextAlignment.Distributed;
			case Aspose.Cells.TextAlignmentType.Fill:
				return TextAlignment.Fill;
			case Aspose.Cells.TextAlignmentType.General:
				return TextAlignment.General;
			case Aspose.Cells.TextAlignmentType.Justify:
				return TextAlignment.Justify;
			case Aspose.Cells.TextAlignmentType.Left:
				return TextAlignment.Left;
			case Aspose.Cells.TextAlignmentType.Right:
				return TextAlignment.Right;
			case Aspose.Cells.TextAlignmentType.Top:
				return TextAlignment.Top;
			default:
				return TextAlignment.Center;
			}
		}
		/// <summary>
		/// High, Low and None map by name. Every other value becomes NextToAxis, which has no case
		/// of its own.
		/// </summary>
		internal static LabelPosition TickLabelPositionToCode(Aspose.Cells.Charts.TickLabelPositionType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.TickLabelPositionType.High:
				return LabelPosition.High;
			case Aspose.Cells.Charts.TickLabelPositionType.Low:
				return LabelPosition.Low;
			case Aspose.Cells.Charts.TickLabelPositionType.None:
				return LabelPosition.None;
			default:
				return LabelPosition.NextToAxis;
			}
		}
		/// <summary>
		/// Cross, Inside, None and Outside map by name. The default also returns Cross, so unlisted
		/// values are indistinguishable from Cross.
		/// </summary>
		internal static TickMarkType2 TickMarkToCode(Aspose.Cells.Charts.TickMarkType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.TickMarkType.Cross:
				return TickMarkType2.Cross;
			case Aspose.Cells.Charts.TickMarkType.Inside:
				return TickMarkType2.Inside;
			case Aspose.Cells.Charts.TickMarkType.None:
				return TickMarkType2.None;
			case Aspose.Cells.Charts.TickMarkType.Outside:
				return TickMarkType2.Outside;
			default:
				return TickMarkType2.Cross;
			}
		}
		/// <summary>
		/// Six trendline kinds map by name to ItemValue. The default repeats Exponential, so an
		/// unlisted value produces the same code as an exponential trendline.
		/// </summary>
		internal static ItemValue TrendlineToCode(Aspose.Cells.Charts.TrendlineType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.TrendlineType.Exponential:
				return ItemValue.Exponential;
			case Aspose.Cells.Charts.TrendlineType.Linear:
				return ItemValue.Linear;
			case Aspose.Cells.Charts.TrendlineType.Logarithmic:
				return ItemValue.Logarithmic;
			case Aspose.Cells.Charts.TrendlineType.MovingAverage:
				return ItemValue.MovingAverage;
			case Aspose.Cells.Charts.TrendlineType.Polynomial:
				return ItemValue.Polynomial;
			case Aspose.Cells.Charts.TrendlineType.Power:
				return ItemValue.Power;
			default:
				return ItemValue.Exponential;
			}
		}
		/// <summary>
		/// Maps line formatting into the same ChartLayoutOption that FormattingTypeToCode uses.
		/// Solid has no member of its own there and becomes Custom, so a solid line and a custom
		/// format produce the same code.
		/// </summary>
		internal static ChartLayoutOption LineFormattingToCode(Aspose.Cells.Charts.ChartLineFormattingType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.ChartLineFormattingType.Automatic:
				return ChartLayoutOption.Automatic;
			case Aspose.Cells.Charts.ChartLineFormattingType.Gradient:
				return ChartLayoutOption.Gradient;
			case Aspose.Cells.Charts.ChartLineFormattingType.None:
				return ChartLayoutOption.None;
			case Aspose.Cells.Charts.ChartLineFormattingType.Solid:
				return ChartLayoutOption.Custom;
			default:
				// Unlisted values are treated as Automatic, the same as the explicit Automatic
				// case.
				return ChartLayoutOption.Automatic;
			}
		}
		/// <summary>
		/// Eight dash styles map by name. Anything else becomes Solid, which is also what Solid
		/// itself maps to.
		/// </summary>
		internal static DashStyleCode DashStyleToCode(Aspose.Cells.Drawing.MsoLineDashStyle c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.MsoLineDashStyle.Dash:
				return DashStyleCode.Dash;
			case Aspose.Cells.Drawing.MsoLineDashStyle.DashLongDash:
				return DashStyleCode.DashLongDash;
			case Aspose.Cells.Drawing.MsoLineDashStyle.DashDot:
				return DashStyleCode.DashDot;
			case Aspose.Cells.Drawing.MsoLineDashStyle.DashLongDashDot:
				return DashStyleCode.DashLongDashDot;
			case Aspose.Cells.Drawing.MsoLineDashStyle.DashDotDot:
				return DashStyleCode.DashDotDot;
			case Aspose.Cells.Drawing.MsoLineDashStyle.RoundDot:
				return DashStyleCode.RoundDot;
			case Aspose.Cells.Drawing.MsoLineDashStyle.SquareDot:
				return DashStyleCode.SquareDot;
			case Aspose.Cells.Drawing.MsoLineDashStyle.Solid:
				return DashStyleCode.Solid;
			default:
				return DashStyleCode.Solid;
			}
		}
		/// <summary>
		/// Maps LineType onto the same DashStyleCode that DashStyleToCode uses, but with separate
		/// targets. DashDotDot becomes LineDashDotDot and Dot becomes LineDot, so a LineType and an
		/// MsoLineDashStyle with similar names give different codes. The three gray types have
		/// their own codes. Any other value becomes Solid.
		/// </summary>
		internal static DashStyleCode LineTypeToDashCode(Aspose.Cells.Drawing.LineType c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.LineType.DarkGray:
				return DashStyleCode.DarkGray;
			case Aspose.Cells.Drawing.LineType.Dash:
				return DashStyleCode.Dash;
			case Aspose.Cells.Drawing.LineType.DashDot:
				return DashStyleCode.DashDot;
			case Aspose.Cells.Drawing.LineType.DashDotDot:
				return DashStyleCode.LineDashDotDot;
			case Aspose.Cells.Drawing.LineType.Dot:
				return DashStyleCode.LineDot;
			case Aspose.Cells.Drawing.LineType.LightGray:
				return DashStyleCode.LightGray;
			case Aspose.Cells.Drawing.LineType.MediumGray:
				return DashStyleCode.MediumGray;
			default:
				return DashStyleCode.Solid;
			}
		}
		/// <summary>
		/// Returns a width by multiplying a base of 0.25, 1, 2 or 3 by UnitConverter3.GetDpi() /
		/// 72. With a DPI of 96, HairLine gives about 0.333, SingleLine 1.333, MediumLine 2.667 and
		/// WideLine 4.0.
		/// </summary>
		internal static double WeightToPoints(Aspose.Cells.Drawing.WeightType c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.WeightType.HairLine:
				return 0.25 * UnitConverter3.GetDpi() / 72d;
			case Aspose.Cells.Drawing.WeightType.SingleLine:
				// Dividing by 72d keeps the result fractional even if GetDpi returns an integer:
				// 96 / 72d is 1.333, where integer division would give 1.
				return UnitConverter3.GetDpi() / 72d;
			case Aspose.Cells.Drawing.WeightType.MediumLine:
				return 2 * UnitConverter3.GetDpi() / 72d;
			case Aspose.Cells.Drawing.WeightType.WideLine:
				return 3 * UnitConverter3.GetDpi() / 72d;
			default:
				// Same as SingleLine, so an unlisted weight gets the single-line width.
				return UnitConverter3.GetDpi() / 72d;
			}
		}
		/// <summary>
		/// Five compound line styles map by name. Anything else becomes Single, which also has its
		/// own case.
		/// </summary>
		internal static LineStyleCode MsoLineStyleToCode(Aspose.Cells.Drawing.MsoLineStyle c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.MsoLineStyle.Single:
				return LineStyleCode.Single;
			case Aspose.Cells.Drawing.MsoLineStyle.ThickBetweenThin:
				return LineStyleCode.ThickBetweenThin;
			case Aspose.Cells.Drawing.MsoLineStyle.ThickThin:
				return LineStyleCode.ThickThin;
			case Aspose.Cells.Drawing.MsoLineStyle.ThinThick:
				return LineStyleCode.ThinThick;
			case Aspose.Cells.Drawing.MsoLineStyle.ThinThin:
				return LineStyleCode.ThinThin;
			default:
				return LineStyleCode.Single;
			}
		}
		/// <summary>
		/// Flat, None, Round and Square map by name, and the default is Round.
		/// </summary>
		internal static LineCapCode LineCapToCode(Aspose.Cells.Drawing.LineCapType c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.LineCapType.Flat:
				return LineCapCode.Flat;
			case Aspose.Cells.Drawing.LineCapType.None:
				return LineCapCode.None;
			case Aspose.Cells.Drawing.LineCapType.Round:
				return LineCapCode.Round;
			case Aspose.Cells.Drawing.LineCapType.Square:
				return LineCapCode.Square;
			default:
				return LineCapCode.Round;
			}
		}
		/// <summary>
		/// Bevel, Miter, None and Round map by name. The default is Round, the same fallback that
		/// LineCapToCode uses.
		/// </summary>
		internal static LineJoinCode LineJoinToCode(Aspose.Cells.Drawing.LineJoinType c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.LineJoinType.Bevel:
				return LineJoinCode.Bevel;
			case Aspose.Cells.Drawing.LineJoinType.Miter:
				return LineJoinCode.Miter;
			case Aspose.Cells.Drawing.LineJoinType.None:
				return LineJoinCode.None;
			case Aspose.Cells.Drawing.LineJoinType.Round:
				return LineJoinCode.Round;
			default:
				return LineJoinCode.Round;
			}
		}
		/// <summary>
		/// Five arrowhead shapes map by name. Any other style, and any out-of-range value, becomes
		/// None.
		/// </summary>
		internal static ArrowheadStyleCode ArrowheadStyleToCode(Aspose.Cells.Drawing.MsoArrowheadStyle c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.MsoArrowheadStyle.Arrow:
				return ArrowheadStyleCode.Arrow;
			case Aspose.Cells.Drawing.MsoArrowheadStyle.ArrowDiamond:
				return ArrowheadStyleCode.ArrowDiamond;
			case Aspose.Cells.Drawing.MsoArrowheadStyle.ArrowOpen:
				return ArrowheadStyleCode.ArrowOpen;
			case Aspose.Cells.Drawing.MsoArrowheadStyle.ArrowOval:
				return ArrowheadStyleCode.ArrowOval;
			case Aspose.Cells.Drawing.MsoArrowheadStyle.ArrowStealth:
				return ArrowheadStyleCode.ArrowStealth;
			default:
				return ArrowheadStyleCode.None;
			}
		}
		/// <summary>
		/// Medium, Short and Long map by name, and the default is Short.
		/// </summary>
		internal static ArrowheadLengthCode ArrowheadLengthToCode(Aspose.Cells.Drawing.MsoArrowheadLength c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.MsoArrowheadLength.Medium:
				return ArrowheadLengthCode.Medium;
			case Aspose.Cells.Drawing.MsoArrowheadLength.Short:
				return ArrowheadLengthCode.Short;
			case Aspose.Cells.Drawing.MsoArrowheadLength.Long:
				return ArrowheadLengthCode.Long;
			default:
				return ArrowheadLengthCode.Short;
			}
		}
		/// <summary>
		/// Wide, Medium and Narrow map by name. The default is Narrow, which pairs with the Short
		/// fallback of ArrowheadLengthToCode.
		/// </summary>
		internal static ArrowheadWidthCode ArrowheadWidthToCode(Aspose.Cells.Drawing.MsoArrowheadWidth c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.MsoArrowheadWidth.Wide:
				return ArrowheadWidthCode.Wide;
			case Aspose.Cells.Drawing.MsoArrowheadWidth.Medium:
				return ArrowheadWidthCode.Medium;
			case Aspose.Cells.Drawing.MsoArrowheadWidth.Narrow:
				return ArrowheadWidthCode.Narrow;
			default:
				return ArrowheadWidthCode.Narrow;
			}
		}
		/// <summary>
		/// Five cone, cylinder and pyramid shapes map by name into SeriesKind2. Every other shape
		/// becomes Box, which has no case of its own.
		/// </summary>
		internal static SeriesKind2 Bar3DShapeToCode(Aspose.Cells.Charts.Bar3DShapeType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.Bar3DShapeType.ConeToMax:
				return SeriesKind2.ConeToMax;
			case Aspose.Cells.Charts.Bar3DShapeType.ConeToPoint:
				return SeriesKind2.ConeToPoint;
			case Aspose.Cells.Charts.Bar3DShapeType.Cylinder:
				return SeriesKind2.Cylinder;
			case Aspose.Cells.Charts.Bar3DShapeType.PyramidToMax:
				return SeriesKind2.PyramidToMax;
			case Aspose.Cells.Charts.Bar3DShapeType.PyramidToPoint:
				return SeriesKind2.PyramidToPoint;
			default:
				return SeriesKind2.Box;
			}
		}
		/// <summary>
		/// Linear, Path and Radial map by name. Every other value becomes Rectangle, which has no
		/// case of its own.
		/// </summary>
		internal static GradientFillCode GradientFillToCode(Aspose.Cells.Drawing.GradientFillType c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.GradientFillType.Linear:
				return GradientFillCode.Linear;
			case Aspose.Cells.Drawing.GradientFillType.Path:
				return GradientFillCode.Path;
			case Aspose.Cells.Drawing.GradientFillType.Radial:
				return GradientFillCode.Radial;
			default:
				return GradientFillCode.Rectangle;
			}
		}
		/// <summary>
		/// FromCenter and the four corner directions map by name. Any other direction becomes
		/// Unknown.
		/// </summary>
		internal static GradientDirectionCode GradientDirectionToCode(Aspose.Cells.Drawing.GradientDirectionType c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.GradientDirectionType.FromCenter:
				return GradientDirectionCode.FromCenter;
			case Aspose.Cells.Drawing.GradientDirectionType.FromLowerLeftCorner:
				return GradientDirectionCode.FromLowerLeftCorner;
			case Aspose.Cells.Drawing.GradientDirectionType.FromLowerRightCorner:
				return GradientDirectionCode.FromLowerRightCorner;
			case Aspose.Cells.Drawing.GradientDirectionType.FromUpperLeftCorner:
				return GradientDirectionCode.FromUpperLeftCorner;
			case Aspose.Cells.Drawing.GradientDirectionType.FromUpperRightCorner:
				return GradientDirectionCode.FromUpperRightCorner;
			default:
				return GradientDirectionCode.Unknown;
			}
		}
		/// <summary>
		/// Maps nine-way alignments onto fewer codes: BottomLeft and BottomRight both become
		/// Bottom, while TopRight keeps its own code. TopLeft has no case, so it reaches the
		/// default, which returns TopLeft, the same result any unlisted value gets.
		/// </summary>
		internal static RectangleAlignCode RectangleAlignToCode(Aspose.Cells.Drawing.RectangleAlignmentType c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.RectangleAlignmentType.Bottom:
				return RectangleAlignCode.Bottom;
			// The bottom corners lose their left or right part here, so BottomLeft, BottomRight
			// and Bottom all yield the same code.
			case Aspose.Cells.Drawing.RectangleAlignmentType.BottomLeft:
				return RectangleAlignCode.Bottom;
			case Aspose.Cells.Drawing.RectangleAlignmentType.BottomRight:
				return RectangleAlignCode.Bottom;
			case Aspose.Cells.Drawing.RectangleAlignmentType.Center:
				return RectangleAlignCode.Center;
			case Aspose.Cells.Drawing.RectangleAlignmentType.Left:
				return RectangleAlignCode.Left;
			case Aspose.Cells.Drawing.RectangleAlignmentType.Right:
				return RectangleAlignCode.Right;
			case Aspose.Cells.Drawing.RectangleAlignmentType.Top:
				return RectangleAlignCode.Top;
			case Aspose.Cells.Drawing.RectangleAlignmentType.TopRight:
				return RectangleAlignCode.TopRight;
			default:
				return RectangleAlignCode.TopLeft;
			}
		}
		/// <summary>
		/// Both and Vertical map by name, and MirrorType.Horizonal maps to MirrorCode.Horizontal.
		/// Every other value becomes None.
		/// </summary>
		internal static MirrorCode MirrorToCode(Aspose.Cells.Drawing.MirrorType c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.MirrorType.Both:
				return MirrorCode.Both;
			case Aspose.Cells.Drawing.MirrorType.Horizonal:
				return MirrorCode.Horizontal;
			case Aspose.Cells.Drawing.MirrorType.Vertical:
				return MirrorCode.Vertical;
			default:
				return MirrorCode.None;
			}
		}
		/// <summary>
		/// Stack and StackAndScale map by name. Anything else becomes Stretch, which has no case of
		/// its own.
		/// </summary>
		internal static FillPictureCode FillPictureToCode(Aspose.Cells.Drawing.FillPictureType c)
		{
			switch (c)
			{
			case Aspose.Cells.Drawing.FillPictureType.Stack:
				return FillPictureCode.Stack;
			case Aspose.Cells.Drawing.FillPictureType.StackAndScale:
				return FillPictureCode.StackAndScale;
			default:
				return FillPictureCode.Stretch;
			}
		}
		/// <summary>
		/// Custom, PercentValue, Position and Value map by name into LabelMode. Anything else
		/// becomes Auto.
		/// </summary>
		internal static LabelMode ChartSplitToCode(Aspose.Cells.Charts.ChartSplitType c)
		{
			switch (c)
			{
			case Aspose.Cells.Charts.ChartSplitType.Custom:
				return LabelMode.Custom;
			case Aspose.Cells.Charts.ChartSplitType.PercentValue:
				return LabelMode.PercentValue;
			case Aspose.Cells.Charts.ChartSplitType.Position:
				return LabelMode.Position;
			case Aspose.Cells.Charts.ChartSplitType.Value:
				return LabelMode.Value;
			default:
				return LabelMode.Auto;
			}
		}
		/// <summary>
		/// Six cell value types map by name without the Is prefix, so IsNumeric becomes Numeric.
		/// Anything else becomes Unknown. CodeToCellValue reverses this mapping, so these six
		/// survive a round trip.
		/// </summary>
		internal static CellValueCode CellValueToCode(Aspose.Cells.CellValueType c)
		{
			switch (c)
			{
			case Aspose.Cells.CellValueType.IsBool:
				return CellValueCode.Bool;
			case Aspose.Cells.CellValueType.IsDateTime:
				return CellValueCode.DateTime;
			case Aspose.Cells.CellValueType.IsError:
				return CellValueCode.Error;
			case Aspose.Cells.CellValueType.IsNull:
				return CellValueCode.Null;
			case Aspose.Cells.CellValueType.IsNumeric:
				return CellValueCode.Numeric;
			case Aspose.Cells.CellValueType.IsString:
				return CellValueCode.String;
			default:
				return CellValueCode.Unknown;
			}
		}
		/// <summary>
		/// Mirror of CellValueToCode: Unknown and any other unlisted code come back as IsUnknown. A
		/// new cell value type needs a case in both methods to round-trip.
		/// </summary>
		internal static Aspose.Cells.CellValueType CodeToCellValue(CellValueCode c)
		{
			switch (c)
			{
			case CellValueCode.Bool:
				return Aspose.Cells.CellValueType.IsBool;
			case CellValueCode.DateTime:
				return Aspose.Cells.CellValueType.IsDateTime;
			case CellValueCode.Error:
				return Aspose.Cells.CellValueType.IsError;
			case CellValueCode.Null:
				return Aspose.Cells.CellValueType.IsNull;
			case CellValueCode.Numeric:
				return Aspose.Cells.CellValueType.IsNumeric;
			case CellValueCode.String:
				return Aspose.Cells.CellValueType.IsString;
			default:
				return Aspose.Cells.CellValueType.IsUnknown;
			}
		}
		/// <summary>
		/// Unlike every other method here, this maps between two of the program's own enums rather
		/// than to or from an Aspose type. None, Inside, Outside and Cross map by name from
		/// AxisMarkKind to AxisDirection. Any other value yields None, the same as the explicit
		/// None case.
		/// </summary>
		internal static AxisDirection StateToCode(AxisMarkKind c)
		{
			switch (c)
			{
			case AxisMarkKind.None:
				return AxisDirection.None;
			case AxisMarkKind.Inside:
				return AxisDirection.Inside;
			case AxisMarkKind.Outside:
				return AxisDirection.Outside;
			case AxisMarkKind.Cross:
				return AxisDirection.Cross;
			default:
				return AxisDirection.None;
			}
		}
	}
