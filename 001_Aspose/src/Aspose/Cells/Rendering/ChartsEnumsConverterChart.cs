/*
 * Translates the option values of the public chart and drawing model into the separate enum types,
 * and a few numbers, that chart rendering works with. Every method is a pure static switch from
 * one enum to another, with no state shared between calls, so the methods can be called in any
 * order. Each method sends any source value it does not list to a fixed fallback. Choosing that
 * fallback is the main decision each method makes, and it differs from method to method. Two pairs
 * of methods, for marker types and for cell value types, convert in both directions. One method
 * turns a legacy line weight into a pixel width by using the shared DPI value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Holds only static conversion methods and no fields, so the type is never instantiated for
    /// its state. Each method gives the same result for the same input, whatever else has been
    /// called. When a new value is added to a source enum, the matching method here falls to its
    /// default until a case is added for it, so the renderer shows the fallback style and does not
    /// throw.
    /// </summary>
    class ChartsEnumsConverterChart
    {
        /// <summary>
        /// Maps the axis display unit one to one for the ten named scales and for Custom. Anything
        /// else, including a source None, becomes DisplayUnitTypeChart.None, so the renderer does
        /// no unit scaling for it. For example, Thousands maps to Thousands, and an unlisted value
        /// maps to None.
        /// </summary>
        internal static DisplayUnitTypeChart ToDisplayUnitType(Aspose.Cells.Charts.DisplayUnitType type)
        {
            switch (type)
            {
                case Aspose.Cells.Charts.DisplayUnitType.Billions:
                    return DisplayUnitTypeChart.Billions;
                case Aspose.Cells.Charts.DisplayUnitType.HundredMillions:
                    return DisplayUnitTypeChart.HundredMillions;
                case Aspose.Cells.Charts.DisplayUnitType.HundredThousands:
                    return DisplayUnitTypeChart.HundredThousands;
                case Aspose.Cells.Charts.DisplayUnitType.Hundreds:
                    return DisplayUnitTypeChart.Hundreds;
                case Aspose.Cells.Charts.DisplayUnitType.Millions:
                    return DisplayUnitTypeChart.Millions;
                case Aspose.Cells.Charts.DisplayUnitType.Thousands:
                    return DisplayUnitTypeChart.Thousands;
                case Aspose.Cells.Charts.DisplayUnitType.Trillions:
                    return DisplayUnitTypeChart.Trillions;
                case Aspose.Cells.Charts.DisplayUnitType.TenMillions:
                    return DisplayUnitTypeChart.TenMillions;
                case Aspose.Cells.Charts.DisplayUnitType.TenThousands:
                    return DisplayUnitTypeChart.TenThousands;
                case Aspose.Cells.Charts.DisplayUnitType.Custom:
                    return DisplayUnitTypeChart.Custom;
                // The fallback covers both a true "no unit" value and any value added to the
                // source enum later. Either way the axis is drawn unscaled.
                default:
                    return DisplayUnitTypeChart.None;
            }
        }
        /// <summary>
        /// Converts a cell or chart fill pattern into a GDI+ hatch style that a System.Drawing
        /// HatchBrush can use. Most names carry over unchanged. The grey percentage patterns are
        /// renamed to the library's PercentNN styles.
        /// </summary>
        internal static System.Drawing.Drawing2D.HatchStyle ToHatchStyle(FillPattern pattern)
        {
            switch (pattern)
            {
                case FillPattern.DarkDownwardDiagonal:
                    return System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;
                case FillPattern.DarkHorizontal:
                    return System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;
                case FillPattern.DarkUpwardDiagonal:
                    return System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;
                case FillPattern.DarkVertical:
                    return System.Drawing.Drawing2D.HatchStyle.DarkVertical;
                case FillPattern.DashedDownwardDiagonal:
                    return System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
                case FillPattern.DashedHorizontal:
                    return System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
                case FillPattern.DashedUpwardDiagonal:
                    return System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;
                case FillPattern.DashedVertical:
                    return System.Drawing.Drawing2D.HatchStyle.DashedVertical;
                case FillPattern.DiagonalBrick:
                    return System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;
                case FillPattern.Divot:
                    return System.Drawing.Drawing2D.HatchStyle.Divot;
                case FillPattern.DottedDiamond:
                    return System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
                case FillPattern.DottedGrid:
                    return System.Drawing.Drawing2D.HatchStyle.DottedGrid;
                case FillPattern.HorizontalBrick:
                    return System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
                case FillPattern.LargeCheckerBoard:
                    return System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;
                case FillPattern.LargeConfetti:
                    return System.Drawing.Drawing2D.HatchStyle.LargeConfetti;
                // LargeGrid has no hatch of the same name, so it maps to Cross. Cross draws
                // crossing horizontal and vertical lines.
                case FillPattern.LargeGrid:
                    return System.Drawing.Drawing2D.HatchStyle.Cross;
                case FillPattern.LightDownwardDiagonal:
                    return System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
                case FillPattern.LightHorizontal:
                    return System.Drawing.Drawing2D.HatchStyle.LightHorizontal;
                case FillPattern.LightUpwardDiagonal:
                    return System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
                case FillPattern.LightVertical:
                    return System.Drawing.Drawing2D.HatchStyle.LightVertical;
                case FillPattern.NarrowHorizontal:
                    return System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;
                case FillPattern.NarrowVertical:
                    return System.Drawing.Drawing2D.HatchStyle.NarrowVertical;
                case FillPattern.OutlinedDiamond:
                    return System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;
                case FillPattern.Plaid:
                    return System.Drawing.Drawing2D.HatchStyle.Plaid;
                case FillPattern.Shingle:
                    return System.Drawing.Drawing2D.HatchStyle.Shingle;
                case FillPattern.SmallCheckerBoard:
                    return System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;
                case FillPattern.SmallConfetti:
                    return System.Drawing.Drawing2D.HatchStyle.SmallConfetti;
                case FillPattern.SmallGrid:
                    return System.Drawing.Drawing2D.HatchStyle.SmallGrid;
                case FillPattern.SolidDiamond:
                    return System.Drawing.Drawing2D.HatchStyle.SolidDiamond;
                case FillPattern.Sphere:
                    return System.Drawing.Drawing2D.HatchStyle.Sphere;
                case FillPattern.Trellis:
                    return System.Drawing.Drawing2D.HatchStyle.Trellis;
                case FillPattern.Wave:
                    return System.Drawing.Drawing2D.HatchStyle.Wave;
                case FillPattern.Weave:
                    return System.Drawing.Drawing2D.HatchStyle.Weave;
                case FillPattern.WideDownwardDiagonal:
                    return System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;
                case FillPattern.WideUpwardDiagonal:
                    return System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
                case FillPattern.ZigZag:
                    return System.Drawing.Drawing2D.HatchStyle.ZigZag;
                // Gray5 maps to Percent05. The GDI+ enum names its single-digit percentages with a
                // leading zero, so the source and target names differ here.
                case FillPattern.Gray5:
                    return System.Drawing.Drawing2D.HatchStyle.Percent05;
                case FillPattern.Gray10:
                    return System.Drawing.Drawing2D.HatchStyle.Percent10;
                case FillPattern.Gray20:
                    return System.Drawing.Drawing2D.HatchStyle.Percent20;
                case FillPattern.Gray25:
                    return System.Drawing.Drawing2D.HatchStyle.Percent25;
                case FillPattern.Gray30:
                    return System.Drawing.Drawing2D.HatchStyle.Percent30;
                case FillPattern.Gray40:
                    return System.Drawing.Drawing2D.HatchStyle.Percent40;
                case FillPattern.Gray50:
                    return System.Drawing.Drawing2D.HatchStyle.Percent50;
                case FillPattern.Gray60:
                    return System.Drawing.Drawing2D.HatchStyle.Percent60;
                case FillPattern.Gray70:
                    return System.Drawing.Drawing2D.HatchStyle.Percent70;
                case FillPattern.Gray75:
                    return System.Drawing.Drawing2D.HatchStyle.Percent75;
                case FillPattern.Gray80:
                    return System.Drawing.Drawing2D.HatchStyle.Percent80;
                case FillPattern.Gray90:
                    return System.Drawing.Drawing2D.HatchStyle.Percent90;
                // Any pattern not listed above also becomes Cross, the same style as LargeGrid. An
                // unrecognised pattern is therefore drawn as a visible grid, not skipped, and
                // callers cannot tell from the result whether the input was LargeGrid or unknown.
                default:
                    return System.Drawing.Drawing2D.HatchStyle.Cross;
            }
        }
        /// <summary>
        /// Converts a series marker type into the renderer's marker enum. Eleven named shapes, None
        /// and Picture included, map to their namesakes. Every other value, such as an automatic
        /// marker, maps to ChartMarkerTypeChart.Automatic, so the renderer chooses the shape
        /// itself.
        /// </summary>
        internal static ChartMarkerTypeChart ToMarkerStyle(ChartMarkerType type)
        {
            switch (type)
            {
                case ChartMarkerType.Circle:
                    return ChartMarkerTypeChart.Circle;
                case ChartMarkerType.Dash:
                    return ChartMarkerTypeChart.Dash;
                case ChartMarkerType.Diamond:
                    return ChartMarkerTypeChart.Diamond;
                case ChartMarkerType.Dot:
                    return ChartMarkerTypeChart.Dot;
                case ChartMarkerType.None:
                    return ChartMarkerTypeChart.None;
                case ChartMarkerType.Square:
                    return ChartMarkerTypeChart.Square;
                case ChartMarkerType.SquarePlus:
                    return ChartMarkerTypeChart.SquarePlus;
                case ChartMarkerType.SquareStar:
                    return ChartMarkerTypeChart.SquareStar;
                case ChartMarkerType.SquareX:
                    return ChartMarkerTypeChart.SquareX;
                case ChartMarkerType.Triangle:
                    return ChartMarkerTypeChart.Triangle;
                case ChartMarkerType.Picture:
                    return ChartMarkerTypeChart.Picture;
                default:
                    return ChartMarkerTypeChart.Automatic;
            }
        }
        /// <summary>
        /// Reverses ToMarkerStyle case for case, with the same eleven values and the same Automatic
        /// fallback in the opposite direction. A marker type that round-trips through both methods
        /// is unchanged if it is one of the eleven, and becomes Automatic otherwise. Keep the two
        /// case lists in step when either enum gains a value, or round trips will quietly lose the
        /// new value.
        /// </summary>
        internal static ChartMarkerType ToMarkerStyleFromChart(ChartMarkerTypeChart type)
        {
            switch (type)
            {
                case ChartMarkerTypeChart.Circle:
                    return ChartMarkerType.Circle;
                case ChartMarkerTypeChart.Dash:
                    return ChartMarkerType.Dash;
                case ChartMarkerTypeChart.Diamond:
                    return ChartMarkerType.Diamond;
                case ChartMarkerTypeChart.Dot:
                    return ChartMarkerType.Dot;
                case ChartMarkerTypeChart.None:
                    return ChartMarkerType.None;
                case ChartMarkerTypeChart.Square:
                    return ChartMarkerType.Square;
                case ChartMarkerTypeChart.SquarePlus:
                    return ChartMarkerType.SquarePlus;
                case ChartMarkerTypeChart.SquareStar:
                    return ChartMarkerType.SquareStar;
                case ChartMarkerTypeChart.SquareX:
                    return ChartMarkerType.SquareX;
                case ChartMarkerTypeChart.Triangle:
                    return ChartMarkerType.Triangle;
                case ChartMarkerTypeChart.Picture:
                    return ChartMarkerType.Picture;
                default:
                    return ChartMarkerType.Automatic;
            }
        }

        /// <summary>
        /// Maps the separator placed between parts of a data label, such as value and category. The
        /// source NewLine becomes the target Newline, which differs only in letter case.
        /// </summary>
        internal static LabelSeparatorTypeChart ToSeporatorType(DataLabelsSeparatorType source)
        {
            switch (source)
            {
                case DataLabelsSeparatorType.Comma:
                    return LabelSeparatorTypeChart.Comma;
                case DataLabelsSeparatorType.NewLine:
                    return LabelSeparatorTypeChart.Newline;
                case DataLabelsSeparatorType.Period:
                    return LabelSeparatorTypeChart.Period;
                case DataLabelsSeparatorType.Semicolon:
                    return LabelSeparatorTypeChart.Semicolon;
                case DataLabelsSeparatorType.Space:
                    return LabelSeparatorTypeChart.Space;
                // Auto is listed explicitly, but its result is the same as the default branch, so
                // removing this case would not change any output.
                case DataLabelsSeparatorType.Auto:
                    return LabelSeparatorTypeChart.Auto;
                default:
                    return LabelSeparatorTypeChart.Auto;
            }
        }
        /// <summary>
        /// Only SizeIsArea is tested. Every other value, SizeIsWidth or anything else, gives
        /// SizeIsWidth. A bubble chart therefore scales bubble width by value unless the area
        /// option is set exactly.
        /// </summary>
        internal static BubbleSizeRepresentsTypeChart ToBubbleSize(BubbleSizeRepresents source)
        {
            if (source == BubbleSizeRepresents.SizeIsArea)
            {
                return BubbleSizeRepresentsTypeChart.SizeIsArea;
            }
            return BubbleSizeRepresentsTypeChart.SizeIsWidth;
        }
        /// <summary>
        /// Maps the base unit of a date axis. Days, Months and Years carry over directly. Any other
        /// value is treated as Days, the finest of the three units.
        /// </summary>
        internal static TimeUnitChart ToTimeUnit(TimeUnit source)
        {
            switch (source)
            {
                case TimeUnit.Days:
                    return TimeUnitChart.Days;
                case TimeUnit.Months:
                    return TimeUnitChart.Months;
                case TimeUnit.Years:
                    return TimeUnitChart.Years;
                default:
                    return TimeUnitChart.Days;
            }
        }
        /// <summary>
        /// Maps where one axis crosses the other. Maximum, Minimum and Custom carry over.
        /// Automatic, and any value not listed, gives Automatic, so the renderer falls back to its
        /// own crossing rule.
        /// </summary>
        internal static CrossTypeChart ToCrossType(CrossType source)
        {
            switch (source)
            {
                case CrossType.Maximum:
                    return CrossTypeChart.Maximum;
                case CrossType.Minimum:
                    return CrossTypeChart.Minimum;
                case CrossType.Custom:
                    return CrossTypeChart.Custom;
                case CrossType.Automatic:
                    return CrossTypeChart.Automatic;
                default:
                    return CrossTypeChart.Automatic;
            }
        }
        /// <summary>
        /// Chooses how the category axis is scaled. The switch has no default branch, so every
        /// value other than TimeScale and CategoryScale falls through to the return after it and
        /// gives AutomaticScale.
        /// </summary>
        internal static CategoryTypeChart ToCategoryType(CategoryType source)
        {
            switch (source)
            {
                case CategoryType.TimeScale:
                    return CategoryTypeChart.TimeScale;
                case CategoryType.CategoryScale:
                    return CategoryTypeChart.CategoryScale;
            }
            return CategoryTypeChart.AutomaticScale;
        }
        /// <summary>
        /// Maps the chart type enum name for name, covering the classic area, bar, column, 3D,
        /// cone, cylinder, pyramid, line, pie, radar, scatter, stock and surface families and the
        /// newer box-whisker, waterfall, funnel, Pareto, sunburst, treemap and histogram types.
        /// </summary>
        internal static ChartTypeChart ToChartType(ChartType source)
        {
            switch (source)
            {
                case ChartType.Area:
                    return ChartTypeChart.Area;
                case ChartType.Area100PercentStacked:
                    return ChartTypeChart.Area100PercentStacked;
                case ChartType.Area3D:
                    return ChartTypeChart.Area3D;
                case ChartType.Area3D100PercentStacked:
                    return ChartTypeChart.Area3D100PercentStacked;
                case ChartType.Area3DStacked:
                    return ChartTypeChart.Area3DStacked;
                case ChartType.AreaStacked:
                    return ChartTypeChart.AreaStacked;
                case ChartType.Bar:
                    return ChartTypeChart.Bar;
                case ChartType.Bar100PercentStacked:
                    return ChartTypeChart.Bar100PercentStacked;
                case ChartType.Bar3D100PercentStacked:
                    return ChartTypeChart.Bar3D100PercentStacked;
                case ChartType.Bar3DClustered:
                    return ChartTypeChart.Bar3DClustered;
                case ChartType.Bar3DStacked:
                    return ChartTypeChart.Bar3DStacked;
                case ChartType.BarStacked:
                    return ChartTypeChart.BarStacked;
                case ChartType.Bubble:
                    return ChartTypeChart.Bubble;
                case ChartType.Bubble3D:
                    return ChartTypeChart.Bubble3D;
                case ChartType.Column:
                    return ChartTypeChart.Column;
                case ChartType.Column100PercentStacked:
                    return ChartTypeChart.Column100PercentStacked;
                case ChartType.Column3D:
                    return ChartTypeChart.Column3D;
                case ChartType.Column3D100PercentStacked:
                    return ChartTypeChart.Column3D100PercentStacked;
                case ChartType.Column3DClustered:
                    return ChartTypeChart.Column3DClustered;
                case ChartType.Column3DStacked:
                    return ChartTypeChart.Column3DStacked;
                case ChartType.ColumnStacked:
                    return ChartTypeChart.ColumnStacked;
                case ChartType.Cone:
                    return ChartTypeChart.Cone;
                case ChartType.Cone100PercentStacked:
                    return ChartTypeChart.Cone100PercentStacked;
                case ChartType.ConeStacked:
                    return ChartTypeChart.ConeStacked;
                case ChartType.ConicalBar:
                    return ChartTypeChart.ConicalBar;
                case ChartType.ConicalBar100PercentStacked:
                    return ChartTypeChart.ConicalBar100PercentStacked;
                case ChartType.ConicalBarStacked:
                    return ChartTypeChart.ConicalBarStacked;
                case ChartType.ConicalColumn3D:
                    return ChartTypeChart.ConicalColumn3D;
                case ChartType.Cylinder:
                    return ChartTypeChart.Cylinder;
                case ChartType.Cylinder100PercentStacked:
                    return ChartTypeChart.Cylinder100PercentStacked;
                case ChartType.CylindricalBar:
                    return ChartTypeChart.CylindricalBar;
                case ChartType.CylindricalBar100PercentStacked:
                    return ChartTypeChart.CylindricalBar100PercentStacked;
                case ChartType.CylindricalBarStacked:
                    return ChartTypeChart.CylindricalBarStacked;
                case ChartType.CylindricalColumn3D:
                    return ChartTypeChart.CylindricalColumn3D;
                case ChartType.CylinderStacked:
                    return ChartTypeChart.CylinderStacked;
                case ChartType.Doughnut:
                    return ChartTypeChart.Doughnut;
                case ChartType.DoughnutExploded:
                    return ChartTypeChart.DoughnutExploded;
                case ChartType.Line:
                    return ChartTypeChart.Line;
                case ChartType.Line100PercentStacked:
                    return ChartTypeChart.Line100PercentStacked;
                case ChartType.Line100PercentStackedWithDataMarkers:
                    return ChartTypeChart.Line100PercentStackedWithDataMarkers;
                case ChartType.Line3D:
                    return ChartTypeChart.Line3D;
                case ChartType.LineStacked:
                    return ChartTypeChart.LineStacked;
                case ChartType.LineStackedWithDataMarkers:
                    return ChartTypeChart.LineStackedWithDataMarkers;
                case ChartType.LineWithDataMarkers:
                    return ChartTypeChart.LineWithDataMarkers;
                case ChartType.Pie:
                    return ChartTypeChart.Pie;
                case ChartType.Pie3D:
                    return ChartTypeChart.Pie3D;
                case ChartType.Pie3DExploded:
                    return ChartTypeChart.Pie3DExploded;
                case ChartType.PieBar:
                    return ChartTypeChart.PieBar;
                case ChartType.PieExploded:
                    return ChartTypeChart.PieExploded;
                case ChartType.PiePie:
                    return ChartTypeChart.PiePie;
                case ChartType.Pyramid:
                    return ChartTypeChart.Pyramid;
                case ChartType.Pyramid100PercentStacked:
                    return ChartTypeChart.Pyramid100PercentStacked;
                case ChartType.PyramidBar:
                    return ChartTypeChart.PyramidBar;
                case ChartType.PyramidBar100PercentStacked:
                    return ChartTypeChart.PyramidBar100PercentStacked;
                case ChartType.PyramidBarStacked:
                    return ChartTypeChart.PyramidBarStacked;
                case ChartType.PyramidColumn3D:
                    return ChartTypeChart.PyramidColumn3D;
                case ChartType.PyramidStacked:
                    return ChartTypeChart.PyramidStacked;
                case ChartType.Radar:
                    return ChartTypeChart.Radar;
                case ChartType.RadarFilled:
                    return ChartTypeChart.RadarFilled;
                case ChartType.RadarWithDataMarkers:
                    return ChartTypeChart.RadarWithDataMarkers;
                case ChartType.Scatter:
                    return ChartTypeChart.Scatter;
                case ChartType.ScatterConnectedByCurvesWithDataMarker:
                    return ChartTypeChart.ScatterConnectedByCurvesWithDataMarker;
                case ChartType.ScatterConnectedByCurvesWithoutDataMarker:
                    return ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker;
                case ChartType.ScatterConnectedByLinesWithDataMarker:
                    return ChartTypeChart.ScatterConnectedByLinesWithDataMarker;
                case ChartType.ScatterConnectedByLinesWithoutDataMarker:
                    return ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker;
                case ChartType.StockHighLowClose:
                    return ChartTypeChart.StockHighLowClose;
                case ChartType.StockOpenHighLowClose:
                    return ChartTypeChart.StockOpenHighLowClose;
                case ChartType.StockVolumeHighLowClose:
                    return ChartTypeChart.StockVolumeHighLowClose;
                case ChartType.StockVolumeOpenHighLowClose:
                    return ChartTypeChart.StockVolumeOpenHighLowClose;
                case ChartType.Surface3D:
                    return ChartTypeChart.Surface3D;
                case ChartType.SurfaceContour:
                    return ChartTypeChart.SurfaceContour;
                case ChartType.SurfaceContourWireframe:
                    return ChartTypeChart.SurfaceContourWireframe;
                case ChartType.SurfaceWireframe3D:
                    return ChartTypeChart.SurfaceWireframe3D;
                case ChartType.BoxWhisker:
                    return ChartTypeChart.BoxWhisker;
                case ChartType.Waterfall:
                    return ChartTypeChart.Waterfall;
                case ChartType.Funnel:
                    return ChartTypeChart.Funnel;
                case ChartType.ParetoLine:
                    return ChartTypeChart.ParetoLine;
                case ChartType.Sunburst:
                    return ChartTypeChart.Sunburst;
                case ChartType.Treemap:
                    return ChartTypeChart.Treemap;
                case ChartType.Histogram:
                    return ChartTypeChart.Histogram;
                case ChartType.RadialHistogram:
                    return ChartTypeChart.RadialHistogram;
                // A chart type with no case here is drawn as a plain Column chart, not rejected. A
                // new chart type added to the source enum will silently render as columns until it
                // gets a case above.
                default:
                    return ChartTypeChart.Column;
            }
        }
        /// <summary>
        /// Maps which sides of a data point the error bars are drawn on. Both, Minus and Plus carry
        /// over. Every other value, including a source None, gives None, so no error bar is drawn.
        /// </summary>
        internal static ErrorBarDisplayTypeChart ToErrorBarDisplayType(ErrorBarDisplayType source)
        {
            switch (source)
            {
                case ErrorBarDisplayType.Both:
                    return ErrorBarDisplayTypeChart.Both;
                case ErrorBarDisplayType.Minus:
                    return ErrorBarDisplayTypeChart.Minus;
                case ErrorBarDisplayType.Plus:
                    return ErrorBarDisplayTypeChart.Plus;
                default:
                    return ErrorBarDisplayTypeChart.None;
            }
        }

        /// <summary>
        /// Maps how the error amount is worked out. Custom, Percent, StDev and StError carry over.
        /// Everything else, a fixed value included, becomes FixedValue.
        /// </summary>
        internal static ErrorBarTypeChart ToErrorBarType(ErrorBarType source)
        {
            switch (source)
            {
                case ErrorBarType.Custom:
                    return ErrorBarTypeChart.Custom;
                case ErrorBarType.Percent:
                    return ErrorBarTypeChart.Percent;
                case ErrorBarType.StDev:
                    return ErrorBarTypeChart.StDev;
                case ErrorBarType.StError:
                    return ErrorBarTypeChart.StError;
                default:
                    return ErrorBarTypeChart.FixedValue;
            }
        }
        /// <summary>
        /// Converts a fill or line formatting mode. Custom becomes Solid, because the target enum
        /// has no Custom member and the renderer draws a custom format as a solid one. None stays
        /// None. Any other value, Automatic included, gives Automatic through the return after the
        /// switch.
        /// </summary>
        internal static FormattingTypeChart ToFormattingType(FormattingType source)
        {
            switch (source)
            {
                case FormattingType.Custom:
                    return FormattingTypeChart.Solid;
                case FormattingType.None:
                    return FormattingTypeChart.None;
            }
            return FormattingTypeChart.Automatic;
        }
        /// <summary>
        /// Maps where a data label sits relative to its point. The switch has no default, so a
        /// value not among the eight listed positions, such as a best-fit or automatic position,
        /// falls through to Auto.
        /// </summary>
        internal static LabelPositionTypeChart ToLabelPositionType(LabelPositionType source)
        {
            switch (source)
            {
                case LabelPositionType.Above:
                    return LabelPositionTypeChart.Above;
                case LabelPositionType.Below:
                    return LabelPositionTypeChart.Below;
                case LabelPositionType.Center:
                    return LabelPositionTypeChart.Center;
                case LabelPositionType.InsideBase:
                    return LabelPositionTypeChart.InsideBase;
                case LabelPositionType.InsideEnd:
                    return LabelPositionTypeChart.InsideEnd;
                case LabelPositionType.Left:
                    return LabelPositionTypeChart.Left;
                case LabelPositionType.OutsideEnd:
                    return LabelPositionTypeChart.OutsideEnd;
                case LabelPositionType.Right:
                    return LabelPositionTypeChart.Right;
            }
            return LabelPositionTypeChart.Auto;
        }
        /// <summary>
        /// Maps the legend's docking position. The six named positions carry over. An unlisted
        /// value gives Left, which means the default branch gives the same result as an explicit
        /// Left.
        /// </summary>
        internal static LegendPositionTypeChart ToLegendPositionType(LegendPositionType source)
        {
            switch (source)
            {
                case LegendPositionType.Bottom:
                    return LegendPositionTypeChart.Bottom;
                case LegendPositionType.Corner:
                    return LegendPositionTypeChart.Corner;
                case LegendPositionType.Left:
                    return LegendPositionTypeChart.Left;
                case LegendPositionType.NotDocked:
                    return LegendPositionTypeChart.NotDocked;
                case LegendPositionType.Right:
                    return LegendPositionTypeChart.Right;
                case LegendPositionType.Top:
                    return LegendPositionTypeChart.Top;
                default:
                    return LegendPositionTypeChart.Left;
            }
        }
        /// <summary>
        /// Maps text alignment values, shared by horizontal and vertical alignment, for chart text.
        /// The ten named values carry over. Any other value gives Center, so unknown alignments are
        /// centred.
        /// </summary>
        internal static TextAlignmentTypeChart ToTextAlignmentType(TextAlignmentType source)
        {
            switch (source)
            {
                case TextAlignmentType.Bottom:
                    return TextAlignmentTypeChart.Bottom;
                case TextAlignmentType.Center:
                    return TextAlignmentTypeChart.Center;
                case TextAlignmentType.CenterAcross:
                    return TextAlignmentTypeChart.CenterAcross;
                case TextAlignmentType.Distributed:
                    return TextAlignmentTypeChart.Distributed;
                case TextAlignmentType.Fill:
                    return TextAlignmentTypeChart.Fill;
                case TextAlignmentType.General:
                    return TextAlignmentTypeChart.General;
                case TextAlignmentType.Justify:
                    return TextAlignmentTypeChart.Justify;
                case TextAlignmentType.Left:
                    return TextAlignmentTypeChart.Left;
                case TextAlignmentType.Right:
                    return TextAlignmentTypeChart.Right;
                case TextAlignmentType.Top:
                    return TextAlignmentTypeChart.Top;
                default:
                    return TextAlignmentTypeChart.Center;
            }
        }

        /// <summary>
        /// Maps where tick labels are placed on an axis. High, Low and None carry over. Everything
        /// else, next-to-axis included, gives NextToAxis, the placement beside the axis line.
        /// </summary>
        internal static TickLabelPositionTypeChart ToTickLabelPos(TickLabelPositionType source)
        {
            switch (source)
            {
                case TickLabelPositionType.High:
                    return TickLabelPositionTypeChart.High;
                case TickLabelPositionType.Low:
                    return TickLabelPositionTypeChart.Low;
                case TickLabelPositionType.None:
                    return TickLabelPositionTypeChart.None;
                default :
                    return TickLabelPositionTypeChart.NextToAxis;
            }
        }
        /// <summary>
        /// Maps major and minor tick marks. Cross, Inside, None and Outside carry over. Any
        /// unlisted value also gives Cross, so unknown tick marks are drawn through the axis line.
        /// </summary>
        internal static TickMarkTypeChart ToTickMarkerType(TickMarkType source)
        {
            switch (source)
            {
                case TickMarkType.Cross:
                    return TickMarkTypeChart.Cross;
                case TickMarkType.Inside:
                    return TickMarkTypeChart.Inside;
                case TickMarkType.None:
                    return TickMarkTypeChart.None;
                case TickMarkType.Outside:
                    return TickMarkTypeChart.Outside;
                default:
                    return TickMarkTypeChart.Cross;
            }
        }
        /// <summary>
        /// Maps the trendline fitting method. The six named methods carry over. An unlisted value
        /// falls back to Exponential, so the result cannot show whether the input was really
        /// exponential.
        /// </summary>
        internal static TrendlineTypeChart ToTrendlineType(TrendlineType type)
        {
            switch (type)
            {
                case TrendlineType.Exponential:
                    return TrendlineTypeChart.Exponential;
                case TrendlineType.Linear:
                    return TrendlineTypeChart.Linear;
                case TrendlineType.Logarithmic:
                    return TrendlineTypeChart.Logarithmic;
                case TrendlineType.MovingAverage:
                    return TrendlineTypeChart.MovingAverage;
                case TrendlineType.Polynomial:
                    return TrendlineTypeChart.Polynomial;
                case TrendlineType.Power:
                    return TrendlineTypeChart.Power;
                default:
                    return TrendlineTypeChart.Exponential;
            }
        }
        /// <summary>
        /// Maps a chart line's formatting mode into the same FormattingTypeChart used by
        /// ToFormattingType. Unlike that method, this one keeps Gradient and passes Solid through
        /// directly. Automatic and any unlisted value give Automatic.
        /// </summary>
        internal static FormattingTypeChart ToLineFormattingType(ChartLineFormattingType type)
        {
            switch (type)
            {
                case ChartLineFormattingType.Automatic:
                    return FormattingTypeChart.Automatic;
                case ChartLineFormattingType.Gradient:
                    return FormattingTypeChart.Gradient;
                case ChartLineFormattingType.None:
                    return FormattingTypeChart.None;
                case ChartLineFormattingType.Solid:
                    return FormattingTypeChart.Solid;
                default:
                    return FormattingTypeChart.Automatic;
            }
        }
        /// <summary>
        /// Maps the dash pattern of lines defined in the newer drawing model. The seven patterns
        /// and Solid carry over. Any other pattern is drawn solid.
        /// </summary>
        internal static LineDashStyleTypeChart ToLineDashStyle(MsoLineDashStyle msoLineDashStyle)
        {
            switch (msoLineDashStyle)
            {
                case MsoLineDashStyle.Dash:
                    return LineDashStyleTypeChart.Dash;
                case MsoLineDashStyle.DashLongDash:
                    return LineDashStyleTypeChart.DashLongDash;
                case MsoLineDashStyle.DashDot:
                    return LineDashStyleTypeChart.DashDot;
                case MsoLineDashStyle.DashLongDashDot:
                    return LineDashStyleTypeChart.DashLongDashDot;
                case MsoLineDashStyle.DashDotDot:
                    return LineDashStyleTypeChart.DashDotDot;
                case MsoLineDashStyle.RoundDot:
                    return LineDashStyleTypeChart.RoundDot;
                case MsoLineDashStyle.SquareDot:
                    return LineDashStyleTypeChart.SquareDot;
                case MsoLineDashStyle.Solid:
                    return LineDashStyleTypeChart.Solid;
                default:
                    return LineDashStyleTypeChart.Solid;
            }
        }
        /// <summary>
        /// Maps the dash pattern of lines defined by the older line type enum into the same target
        /// enum as ToLineDashStyle. It also covers the three grey-shade line types, which
        /// ToLineDashStyle never produces. Solid, and any value not listed, give Solid.
        /// </summary>
        internal static LineDashStyleTypeChart ToLineDashStyle2003(LineType source)
        {
            switch (source)
            {
                case LineType.DarkGray:
                    return LineDashStyleTypeChart.DarkGray;
                case LineType.Dash:
                    return LineDashStyleTypeChart.Dash;
                case LineType.DashDot:
                    return LineDashStyleTypeChart.DashDot;
                case LineType.DashDotDot:
                    return LineDashStyleTypeChart.DashDotDot;
                case LineType.Dot:
                    return LineDashStyleTypeChart.Dot;
                case LineType.LightGray:
                    return LineDashStyleTypeChart.LightGray;
                case LineType.MediumGray:
                    return LineDashStyleTypeChart.MediumGray;
                default:
                    return LineDashStyleTypeChart.Solid;
            }
        }
        /// <summary>
        /// Turns a legacy line weight into a width for the renderer. It multiplies a point width
        /// (0.25, 1, 2 or 3 points) by UnitHelper.DPI / 72, since a point is 1/72 inch. For
        /// example, if DPI were 96, a hairline would be 0.25 × 96 / 72 ≈ 0.33 and a wide line would
        /// be 3 × 96 / 72 = 4.
        /// </summary>
        internal static double ToLineWeight2003(WeightType weightType)
        {
            switch (weightType)
            {
                // Here 0.25 is multiplied first, which makes the product a double before the
                // division by 72. In the other branches the literal 72.0 does the same job. Either
                // way the result is never cut down by integer division.
                case WeightType.HairLine:
                    return (0.25 * UnitHelper.DPI / 72);
                case WeightType.SingleLine:
                    return UnitHelper.DPI / 72.0;
                case WeightType.MediumLine:
                    return 2 * UnitHelper.DPI / 72.0;
                case WeightType.WideLine:
                    return 3 * UnitHelper.DPI / 72.0;
                // Any weight not listed is given the single-line width, one point scaled by DPI.
                default:
                    return UnitHelper.DPI / 72.0;
            }
        }
        /// <summary>
        /// Maps the compound line style, meaning how many parallel strokes one line has and how
        /// thick each is. The five styles carry over. Any other style becomes Single, one plain
        /// stroke.
        /// </summary>
        internal static LineCompoundTypeChart ToLineCompoundType(MsoLineStyle msoLineStyle)
        {
            switch (msoLineStyle)
            {
                case MsoLineStyle.Single:
                    return LineCompoundTypeChart.Single;
                case MsoLineStyle.ThickBetweenThin:
                    return LineCompoundTypeChart.ThickBetweenThin;
                case MsoLineStyle.ThickThin:
                    return LineCompoundTypeChart.ThickThin;
                case MsoLineStyle.ThinThick:
                    return LineCompoundTypeChart.ThinThick;
                case MsoLineStyle.ThinThin:
                    return LineCompoundTypeChart.ThinThin;
                default:
                    return LineCompoundTypeChart.Single;
            }
        }

        /// <summary>
        /// Maps the shape drawn at the open ends of a line. Flat, None, Round and Square carry
        /// over. An unlisted cap becomes Round.
        /// </summary>
        internal static LineCapTypeChart ToLineCapType(LineCapType msoLineCap)
        {
            switch (msoLineCap)
            {
                case LineCapType.Flat:
                    return LineCapTypeChart.Flat;
                case LineCapType.None:
                    return LineCapTypeChart.None;
                case LineCapType.Round:
                    return LineCapTypeChart.Round;
                case LineCapType.Square:
                    return LineCapTypeChart.Square;
                default:
                    return LineCapTypeChart.Round;
            }
        }
        /// <summary>
        /// Maps how line segments meet at corners. Bevel, Miter, None and Round carry over. An
        /// unlisted join becomes Round, the same as the fallback for caps above.
        /// </summary>
        internal static LineJoinTypeChart ToLineJoinType(LineJoinType msoLineJoin)
        {
            switch (msoLineJoin)
            {
                case LineJoinType.Bevel:
                    return LineJoinTypeChart.Bevel;
                case LineJoinType.Miter:
                    return LineJoinTypeChart.Miter;
                case LineJoinType.None:
                    return LineJoinTypeChart.None;
                case LineJoinType.Round:
                    return LineJoinTypeChart.Round;
                default:
                    return LineJoinTypeChart.Round;
            }
        }
        /// <summary>
        /// Maps the shape of an arrowhead at a line end. The five arrow shapes carry over. Anything
        /// else, including no arrowhead, gives None, so nothing is drawn at that end.
        /// </summary>
        internal static ArrowheadStyleChart ToLineArrowheadStyle(MsoArrowheadStyle msoArrowheadStyle)
        {
            switch (msoArrowheadStyle)
            {
                case MsoArrowheadStyle.Arrow:
                    return ArrowheadStyleChart.Arrow;
                case MsoArrowheadStyle.ArrowDiamond:
                    return ArrowheadStyleChart.ArrowDiamond;
                case MsoArrowheadStyle.ArrowOpen:
                    return ArrowheadStyleChart.ArrowOpen;
                case MsoArrowheadStyle.ArrowOval:
                    return ArrowheadStyleChart.ArrowOval;
                case MsoArrowheadStyle.ArrowStealth:
                    return ArrowheadStyleChart.ArrowStealth;
                default:
                    return ArrowheadStyleChart.None;
            }
        }

        /// <summary>
        /// Maps arrowhead length into the renderer's enum, whose members are named by width. Short
        /// goes to Narrow, Medium to Medium and Long to Wide. An unlisted length gives Narrow, the
        /// same as Short.
        /// </summary>
        internal static ArrowheadLengthChart ToLineArrowheadLength(MsoArrowheadLength msoArrowheadLength)
        {
            switch (msoArrowheadLength)
            {
                case MsoArrowheadLength.Medium:
                    return ArrowheadLengthChart.Medium;
                case MsoArrowheadLength.Short:
                    return ArrowheadLengthChart.Narrow;
                case MsoArrowheadLength.Long:
                    return ArrowheadLengthChart.Wide;
                default:
                    return ArrowheadLengthChart.Narrow;
            }
        }
        /// <summary>
        /// Maps arrowhead width into the renderer's enum, whose members are named by length, the
        /// reverse naming of the method above. Wide goes to Long, Medium to Medium and Narrow to
        /// Short. An unlisted width gives Short.
        /// </summary>
        internal static ArrowheadWidthChart ToLineArrowheadWidth(MsoArrowheadWidth msoArrowheadWidth)
        {
            switch (msoArrowheadWidth)
            {
                case MsoArrowheadWidth.Wide:
                    return ArrowheadWidthChart.Long;
                case MsoArrowheadWidth.Medium:
                    return ArrowheadWidthChart.Medium;
                case MsoArrowheadWidth.Narrow:
                    return ArrowheadWidthChart.Short;
                default:
                    return ArrowheadWidthChart.Short;
            }
        }

        /// <summary>
        /// Maps the solid used for bars in 3D bar and column charts. The cone, cylinder and pyramid
        /// variants carry over. Any other shape, the plain box included, gives Box.
        /// </summary>
        internal static Bar3DShapeTypeChart ToBar3DShapeType(Bar3DShapeType type)
        {
            switch (type)
            {
                case Bar3DShapeType.ConeToMax:
                    return Bar3DShapeTypeChart.ConeToMax;
                case Bar3DShapeType.ConeToPoint:
                    return Bar3DShapeTypeChart.ConeToPoint;
                case Bar3DShapeType.Cylinder:
                    return Bar3DShapeTypeChart.Cylinder;
                case Bar3DShapeType.PyramidToMax:
                    return Bar3DShapeTypeChart.PyramidToMax;
                case Bar3DShapeType.PyramidToPoint:
                    return Bar3DShapeTypeChart.PyramidToPoint;
                default:
                    return Bar3DShapeTypeChart.Box;
            }
        }
        /// <summary>
        /// Maps the gradient fill geometry. Linear, Path and Radial carry over. Any other value
        /// becomes Rectangle.
        /// </summary>
        internal static GradientFillTypeChart ToGradientFillType(GradientFillType type)
        {
            switch (type)
            {
                case GradientFillType.Linear:
                    return GradientFillTypeChart.Linear;
                case GradientFillType.Path:
                    return GradientFillTypeChart.Path;
                case GradientFillType.Radial:
                    return GradientFillTypeChart.Radial;
                default:
                    return GradientFillTypeChart.Rectangle;
            }
        }
        /// <summary>
        /// Maps the corner or centre a gradient starts from. The five named origins carry over. Any
        /// other direction gives Unknown, and the renderer has to handle that value itself.
        /// </summary>
        internal static GradientDirectionTypeChart ToGradientDirectionType(GradientDirectionType type)
        {
            switch (type)
            {
                case GradientDirectionType.FromCenter:
                    return GradientDirectionTypeChart.FromCenter;
                case GradientDirectionType.FromLowerLeftCorner:
                    return GradientDirectionTypeChart.FromLowerLeftCorner;
                case GradientDirectionType.FromLowerRightCorner:
                    return GradientDirectionTypeChart.FromLowerRightCorner;
                case GradientDirectionType.FromUpperLeftCorner:
                    return GradientDirectionTypeChart.FromUpperLeftCorner;
                case GradientDirectionType.FromUpperRightCorner:
                    return GradientDirectionTypeChart.FromUpperRightCorner;
                default:
                    return GradientDirectionTypeChart.Unknown;
            }
        }

        /// <summary>
        /// Maps where a tiled picture fill is anchored. Several source values share one result:
        /// Bottom, BottomLeft and BottomRight all give Bottom, and Center gives BottomRight. Left,
        /// Right, Top and TopRight carry over by name. Any other value, TopLeft included, reaches
        /// the default and gives TopLeft.
        /// </summary>
        internal static TileAlignmentTypeChart ToTileAlignmentType(RectangleAlignmentType type)
        {
            switch (type)
            {
                case RectangleAlignmentType.Bottom:
                    return TileAlignmentTypeChart.Bottom;
                case RectangleAlignmentType.BottomLeft:
                    return TileAlignmentTypeChart.Bottom;
                case RectangleAlignmentType.BottomRight:
                    return TileAlignmentTypeChart.Bottom;
                case RectangleAlignmentType.Center:
                    return TileAlignmentTypeChart.BottomRight;
                case RectangleAlignmentType.Left:
                    return TileAlignmentTypeChart.Left;
                case RectangleAlignmentType.Right:
                    return TileAlignmentTypeChart.Right;
                case RectangleAlignmentType.Top:
                    return TileAlignmentTypeChart.Top;
                case RectangleAlignmentType.TopRight:
                    return TileAlignmentTypeChart.TopRight;
                default:
                    return TileAlignmentTypeChart.TopLeft;
            }
        }
        /// <summary>
        /// Maps how a tiled fill is mirrored between tiles. Both, Horizonal and Vertical carry
        /// over, keeping the spelling both enums share. Any other value gives None, so tiles are
        /// not mirrored.
        /// </summary>
        internal static TileMirrorTypeChart ToTileMirrorType(MirrorType type)
        {
            switch (type)
            {
                case MirrorType.Both:
                    return TileMirrorTypeChart.Both;
                case MirrorType.Horizonal:
                    return TileMirrorTypeChart.Horizonal;
                case MirrorType.Vertical:
                    return TileMirrorTypeChart.Vertical;
                default:
                    return TileMirrorTypeChart.None;
            }
        }
        /// <summary>
        /// Chooses how a picture fills a bar or area. Stack and StackAndScale carry over. The
        /// switch has no default, so every other value falls through to Stretch, which draws one
        /// picture scaled to the shape.
        /// </summary>
        internal static FillPictureTypeChart ToFillPictureType(FillPictureType type)
        {
            switch (type)
            {
                case FillPictureType.Stack:
                    return FillPictureTypeChart.Stack;
                case FillPictureType.StackAndScale:
                    return FillPictureTypeChart.StackAndScale;
            }
            return FillPictureTypeChart.Stretch;
        }
        /// <summary>
        /// Maps the rule that decides which pie points move into the secondary pie or bar of a
        /// pie-of-pie or bar-of-pie chart. Custom, PercentValue, Position and Value carry over. Any
        /// other rule gives Auto.
        /// </summary>
        internal static SliceSplitTypeChart ToSliceSplitType(ChartSplitType chartSplitType)
        {
            switch (chartSplitType)
            {
                case ChartSplitType.Custom:
                    return SliceSplitTypeChart.Custom;
                case ChartSplitType.PercentValue:
                    return SliceSplitTypeChart.PercentValue;
                case ChartSplitType.Position:
                    return SliceSplitTypeChart.Position;
                case ChartSplitType.Value:
                    return SliceSplitTypeChart.Value;
                default:
                    return SliceSplitTypeChart.Auto;
            }
        }

        /// <summary>
        /// Converts a cell value's type tag into the renderer's own type tag. It is the forward
        /// half of a pair with ToBaseCellValueType. Bool, DateTime, Error, Null, Numeric and String
        /// carry over, and any other value becomes IsUnknown.
        /// </summary>
        internal static CellValueTypeChart ToCellValueType(CellValueType cellValueType)
        {
            switch (cellValueType)
            {
                case CellValueType.IsBool:
                    return CellValueTypeChart.IsBool;
                case CellValueType.IsDateTime:
                    return CellValueTypeChart.IsDateTime;
                case CellValueType.IsError:
                    return CellValueTypeChart.IsError;
                case CellValueType.IsNull:
                    return CellValueTypeChart.IsNull;
                case CellValueType.IsNumeric:
                    return CellValueTypeChart.IsNumeric;
                case CellValueType.IsString:
                    return CellValueTypeChart.IsString;
                default:
                    return CellValueTypeChart.IsUnknown;
            }
        }
        /// <summary>
        /// Reverses ToCellValueType with the same six cases. An unlisted value goes back to
        /// CellValueType.IsUnknown, so a round trip through both methods keeps the six known types
        /// and turns anything else into IsUnknown.
        /// </summary>
        internal static CellValueType ToBaseCellValueType(CellValueTypeChart cellValueType)
        {
            switch (cellValueType)
            {
                case CellValueTypeChart.IsBool:
                    return CellValueType.IsBool;
                case CellValueTypeChart.IsDateTime:
                    return CellValueType.IsDateTime;
                case CellValueTypeChart.IsError:
                    return CellValueType.IsError;
                case CellValueTypeChart.IsNull:
                    return CellValueType.IsNull;
                case CellValueTypeChart.IsNumeric:
                    return CellValueType.IsNumeric;
                case CellValueTypeChart.IsString:
                    return CellValueType.IsString;
                default:
                    return CellValueType.IsUnknown;
            }
        }

        /// <summary>
        /// Converts in the opposite direction to most methods here, from the renderer's axis title
        /// position back to the public enum. Bottom, Left, Right and Top carry over. Any other
        /// position gives Bottom, so the default result is the same as an explicit Bottom.
        /// </summary>
        internal static AxisTitlePosType ToAxisTitleType(AxisTitlePosTypeChart type)
        {
            switch (type)
            {
                case AxisTitlePosTypeChart.Bottom:
                    return AxisTitlePosType.Bottom;
                case AxisTitlePosTypeChart.Left:
                    return AxisTitlePosType.Left;
                case AxisTitlePosTypeChart.Right:
                    return AxisTitlePosType.Right;
                case AxisTitlePosTypeChart.Top:
                    return AxisTitlePosType.Top;
                default:
                    return AxisTitlePosType.Bottom;
            }
        }
    }
}
