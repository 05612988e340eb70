/*
 * Translates small integer codes into font and horizontal alignment settings on an Aspose.Cells
 * Style. A code with no matching case leaves the style untouched.
 */
using System;
using Aspose.Cells;

internal sealed class StyleApplier3
{
	internal static string pendingText;

	public StyleApplier3()
	{
	}

	/// <summary>
	/// Code 1 sets superscript and code 2 sets subscript; neither clears the other flag.
	/// </summary>
	internal static void ApplyScriptPosition(Style style, int code)
	{
		switch (code)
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
	/// Codes 1 and 3 both give a single strike.
	/// </summary>
	internal static void ApplyStrikeType(Style style, int code)
	{
		switch (code)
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

	internal static void ApplyUnderlineType(Style style, int code)
	{
		switch (code)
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
	/// Unlike the font methods, code 0 here changes the style, setting left alignment.
	/// </summary>
	internal static void ApplyAlignment(Style style, int code)
	{
		switch (code)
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
