/*
 * Enums for drawing code, covering arrows, blips, dash and line properties, fills, shadows, paths,
 * pens and text effects. Most list their values by position, while several fix numbers by hand, so
 * adding members leaves those numbers unchanged.
 */
using System;
using System.Drawing;
namespace Aspose.Cells.Drawing
{
	#region class interface
	#endregion

	#region class normal
	/// <summary>
	/// Size1 through Size9 map to 0 through 8, one less than the digit in each name.
	/// </summary>
	internal enum ArrowSizeType
	{
		Size1 = 0,
		Size2 = 1,
		Size3 = 2,
		Size4 = 3,
		Size5 = 4,
		Size6 = 5,
		Size7 = 6,
		Size8 = 7,
		Size9 = 8
	}
	/// <summary>
	/// LinkToFile jumps to 8, past the 0 to 4 run of the other members, and Type sits at 3.
	/// </summary>
	internal enum BlipFlag
	{
		Default,
		File,
		URL,
		Type,
		DoNotSave,
		LinkToFile = 8
	}
	internal enum DashLineType
	{
		Dash = 0,
		DashDot = 1,
		DashDotDot = 2,
		DashLongDash = 3,
		DashLongDashDot = 4,
		RoundDot = 5,
		Solid = 6,
		SquareDot = 7
	}
	/// <summary>
	/// None 0, Gamma 1, Sigma 2, Band 4 and OneColor 8 are each zero or a single bit, while Default
	/// holds a much larger fixed value.
	/// </summary>
	internal enum FillShadeType
	{
		None,
		Gamma,
		Sigma,
		Band = 4,
		OneColor = 8,
		Default = 1073741835
	}
	/// <summary>
	/// Numbers are explicit and leave gaps: no member has 7, 10 or 12 to 14, and Color is 15.
	/// </summary>
	internal enum LineProperType
	{
		Weight = 0, Compound = 1, Dash = 2,
		Cap = 3, Join = 4, BeginArrow = 5,
		BeginArrowSize = 6, EndArrow = 8, EndArrowSize = 9,
		Alignment = 11, Color = 15
	}
	/// <summary>
	/// Solid through Background run from 0 to 9 by position, and None is set apart at 100.
	/// </summary>
	internal enum MsoFillType
	{
		Solid,
		Pattern,
		Texture,
		Picture,
		Shade,
		ShadeCenter,
		ShadeShape,
		ShadeScale,
		ShadeTitle,
		Background,
		None = 100
	}
	public enum MsoShadowType
	{
		Offset = 0,
		Double = 1,
		Rich = 2,
		Shape = 3,
		Drawing = 4,
		EmbossOrEngrave = 5
	}
	internal enum OpType
	{
		Reading,
		Saving,
		Displaying
	}
	internal enum PathFillMode
	{
		Darken = 0,
		DarkenLess = 1,
		Lighten = 2,
		LightenLess = 3,
		None = 4,
		Norm = 5
	}
	internal enum PathShadeType : int
	{
		Circle = 0,
		Rectangle = 1,
		Shape = 2
	};
	internal enum PenAlignmentType
	{
		Center = 0,
		Inset = 1
	}
	internal enum ShadowEffectType
	{
		None,
		InnerShadow,
		OuterShadow,
		MsoPresetShadow
	}
	/// <summary>
	/// Holds a single member, Fill, with the value 0.
	/// </summary>
	internal enum ShapeFormatFlag
	{
		Fill
	}
	internal enum ShapePropertyParentFlag
	{
		Axis,
		AxisMajorGridLines,
		AxisMinorGridLines,
		ChartDataTable,
		Marker,
		ChartPoint,
		Trendline,
		ErrorBar,
		ASeries,
		DropBars,
		Floor,
		ChartFrame,
		ChartGroupSeriesLines,
		ChartGroupDropLines,
		ChartGroupHiLoLines,
		ChartGroupLeaderLines,
		SeriesLeaderLines,
		ChartArea,
		ChartElementStyle,
		ParetoLine
	}
	internal enum TextEffectAligment
	{
		Stretch,
		Center,
		Left,
		Right,
		LetterJust,
		WordJust,
		Invalid
	}
	#endregion

}
