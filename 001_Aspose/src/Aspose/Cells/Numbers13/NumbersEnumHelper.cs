/*
 * Sets Numbers text attributes on a Style from integer codes; a code with no case leaves the style
 * unchanged, and nothing is ever cleared.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Saving;

namespace Aspose.Cells.Numbers13;

internal class NumbersEnumHelper
{
	internal static string OrdId;

	/// <summary>
	/// 1 sets superscript and 2 sets subscript.
	/// </summary>
	internal static void ToCellStyleSuperscriptType(Style style, int v)
	{
		switch (v)
		{
		case 1:
			style.Font.IsSuperscript = true;
			break;
		case 2:
			style.Font.IsSubscript = true;
			break;
		}
	}

	/// <summary>
	/// Codes 1 and 3 both give a single strike and 2 gives a double strike.
	/// </summary>
	internal static void ToCellStyleStrikethruType(Style style, int v)
	{
		switch (v)
		{
		case 1:
			style.Font.StrikeType = TextStrikeType.Single;
			break;
		case 2:
			style.Font.StrikeType = TextStrikeType.Double;
			break;
		case 3:
			style.Font.StrikeType = TextStrikeType.Single;
			break;
		}
	}

	/// <summary>
	/// 1 single, 2 double, 3 wave underline.
	/// </summary>
	internal static void ToCellStyleUnderlineType(Style style, int v)
	{
		switch (v)
		{
		case 1:
			style.Font.Underline = FontUnderlineType.Single;
			break;
		case 2:
			style.Font.Underline = FontUnderlineType.Double;
			break;
		case 3:
			style.Font.Underline = FontUnderlineType.Wave;
			break;
		}
	}

	/// <summary>
	/// 0 left, 1 right, 2 center, 3 justify.
	/// </summary>
	internal static void ToCellStyleTextAlignmentType(Style style, int v)
	{
		switch (v)
		{
		case 0:
			style.HorizontalAlignment = TextAlignmentType.Left;
			break;
		case 1:
			style.HorizontalAlignment = TextAlignmentType.Right;
			break;
		case 2:
			style.HorizontalAlignment = TextAlignmentType.Center;
			break;
		case 3:
			style.HorizontalAlignment = TextAlignmentType.Justify;
			break;
		}
	}
}
