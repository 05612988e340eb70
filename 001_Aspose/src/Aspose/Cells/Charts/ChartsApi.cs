/*
 * Enums and two small structs for chart code, covering frame, label, alignment, property, style
 * and series color kinds, plus data points that pair an int index with a numeric or a string
 * value.
 */
using System;
namespace Aspose.Cells.Charts
{
	#region class interface
	#endregion

	#region class normal
	internal enum AxisTitlePosType
	{
		Left,
		Right,
		Top,
		Bottom
	}
	public enum ChartDataType
	{
		None,
		CellAreaValue,
		ConstValue
	}
	internal enum ChartFrameType
	{
		ChartArea,
		PlotArea,
		Legend,
		ChartTitle,
		AxisTitle,
		DataLabel,
		TrendlineDataLabel,
		DisplayUnit
	}
	/// <summary>
	/// The Index and Value fields are internal, so only this assembly can set them, even though the
	/// struct itself is public.
	/// </summary>
	public struct ChartNumericDataPoint
	{
		internal int Index;
		internal double Value;
	}
	internal enum ChartPropertyType
	{
		CompoundLine,
		DashLine,
		LineCap,
		JoinLine,
		BeginArrowheadStyle,
		BeginArrowheadWidth,
		BeginArrowheadLength,
		EndArrowheadStyle,
		EndArrowheadWidth,
		EndArrowheadLength,
		StretchOffsetLeft,
		StretchOffsetRight,
		StretchOffsetTop,
		StretchOffsetBottom,
		TextureFillFormat
	}
	public struct ChartStringDataPoint
	{
		internal int Index;
		internal string Value;
	}
	/// <summary>
	/// Only two named values exist, 1 and 395, so any other int cast to this enum has no name.
	/// </summary>
	internal enum ChartStyleType { Style1 = 1, WaterfallStyle1 = 395 };
	/// <summary>
	/// File2007 is 1 and File2003 is 2, which leaves None at 0, the default value of an unset enum
	/// field.
	/// </summary>
	internal enum FileType
	{
		None = 0, File2007 = 1, File2003 = 2
	}
	internal enum LabelSetType
	{
		None,
		Value,
		Percentage,
		CategoryName,
		BubbleSize,
		SeriesName,
		CellRange
	}
	internal enum ParentLabelLayoutType
	{
		Banner,
		None,
		Overlapping,
		Aggregation
	}
	internal enum PosAlignType
	{
		Min,
		Center,
		Max
	}
	internal enum SeriesColorValueType
	{
		Automatic,
		Number,
		Percent
	}
	#endregion

}
