/*
 * Converts between the text forms used when reading and writing spreadsheet documents and
 * in-memory enums, colors, lengths, dates, durations, matrices and formula ranges, taking the
 * keyword strings from StringTable lookups. Several parsers are paired with a formatter that uses
 * the same table entries, so a formatted value parses back to the value that produced it. Length
 * helpers go through ParseLengthToPoints, which turns a number with a unit suffix into points
 * before other methods rescale it to pixels, inches or centimetres. Reference helpers write
 * sheet-qualified "sheet.cell" text, and ParseRanges and ResolveRanges turn such text back into
 * Range objects by quoting sheet names and encoding it with a parser cached on the
 * WorkbookContext2. SaveWorkbookState gathers the save context, the style table and a sorted list
 * of custom number formats for a save.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Ods;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Has no fields; the only state its methods share lives outside it, in the WorkbookContext2 that
/// EncodeFormula fills with parsers on first use and then reuses.
/// </summary>
internal sealed class ConversionHelper
{
	/// <summary>
	/// Returns the keyword for each of the eight listed value types and null for anything else. The
	/// strings are the same table entries ParseFormatConditionValueType compares against, so
	/// parsing a returned keyword gives back the value that produced it.
	/// </summary>
	internal static string FormatConditionTypeName(FormatConditionValueType type)
	{
		switch (type)
		{
		case FormatConditionValueType.Formula:
			return StringTable.GetString(-301334521);
		case FormatConditionValueType.Max:
			return StringTable.GetString(-301327626);
		case FormatConditionValueType.Min:
			return StringTable.GetString(-301327740);
		case FormatConditionValueType.Number:
			return StringTable.GetString(-301353526);
		case FormatConditionValueType.Percent:
			return StringTable.GetString(-301252847);
		case FormatConditionValueType.Percentile:
			return StringTable.GetString(-301303484);
		case FormatConditionValueType.AutomaticMax:
			return StringTable.GetString(-301302101);
		case FormatConditionValueType.AutomaticMin:
			return StringTable.GetString(-301302120);
		default:
			return null;
		}
	}

	/// <summary>
	/// The switch on length, and then on one character, only narrows which keyword to compare; each
	/// branch still compares the whole string, so a table keyword whose length or tested character
	/// disagreed with its case would never be reached. Null or any unmatched text throws a
	/// CellsException with ExceptionType.InvalidData instead of returning a default.
	/// </summary>
	internal static FormatConditionValueType ParseFormatConditionValueType(string value)
	{
		if (value != null)
		{
			int length = value.Length;
			switch (length)
			{
			case 6:
				if (value == StringTable.GetString(-301353526))
				{
					return FormatConditionValueType.Number;
				}
				break;
			// The four seven-character cases are separated by the character at index 1, leaving
			// one full comparison per input.
			case 7:
				switch (value[1])
				{
				case 'a':
					if (value == StringTable.GetString(-301327626))
					{
						return FormatConditionValueType.Max;
					}
					break;
				case 'e':
					if (value == StringTable.GetString(-301252847))
					{
						return FormatConditionValueType.Percent;
					}
					break;
				case 'i':
					if (value == StringTable.GetString(-301327740))
					{
						return FormatConditionValueType.Min;
					}
					break;
				case 'o':
					if (value == StringTable.GetString(-301334521))
					{
						return FormatConditionValueType.Formula;
					}
					break;
				}
				break;
			case 10:
				if (value == StringTable.GetString(-301303484))
				{
					return FormatConditionValueType.Percentile;
				}
				break;
			case 12:
				if (value[6] == 'a')
				{
					if (value == StringTable.GetString(-301302101))
					{
						return FormatConditionValueType.AutomaticMax;
					}
				}
				else if (value[6] == 'i')
				{
					if (value == StringTable.GetString(-301302120))
					{
						return FormatConditionValueType.AutomaticMin;
					}
				}
				break;
			}
		}
		throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301302131));
	}

	/// <summary>
	/// Uses the same length-then-character dispatch as the other parsers here, but never throws:
	/// null, an unknown keyword, or a known length with the wrong tested character all fall through
	/// to ChartMarkerType.Automatic.
	/// </summary>
	internal static ChartMarkerType ParseChartMarkerType(string value)
	{
		if (value != null)
		{
			int length = value.Length;
			switch (length)
			{
			case 4:
				if (value[0] != 'p')
				{
					if (value[0] == 's')
					{
						if (value == StringTable.GetString(-301302266))
						{
							return ChartMarkerType.SquareStar;
						}
					}
				}
				else if (value == StringTable.GetString(-301302263))
				{
					return ChartMarkerType.SquarePlus;
				}
				break;
			case 6:
				if (value[0] != 'c')
				{
					if (value[0] == 's')
					{
						if (value == StringTable.GetString(-301354261))
						{
							return ChartMarkerType.Square;
						}
					}
				}
				else if (value == StringTable.GetString(-301354248))
				{
					return ChartMarkerType.Circle;
				}
				break;
			case 7:
				if (value[0] != 'b')
				{
					if (value[0] == 'd')
					{
						if (value == StringTable.GetString(-301309340))
						{
							return ChartMarkerType.Diamond;
						}
					}
				}
				else if (value == StringTable.GetString(-301302054))
				{
					return ChartMarkerType.SquareX;
				}
				break;
			case 8:
				if (value == StringTable.GetString(-301302060))
				{
					return ChartMarkerType.Triangle;
				}
				break;
			case 9:
				if (value == StringTable.GetString(-301302157))
				{
					return ChartMarkerType.SquareX;
				}
				break;
			case 10:
				if (value[6] != 'd')
				{
					if (value[6] == 'l')
					{
						if (value == StringTable.GetString(-301302220))
						{
							return ChartMarkerType.SquarePlus;
						}
					}
				}
				else if (value == StringTable.GetString(-301302075))
				{
					return ChartMarkerType.Dot;
				}
				break;
			case 11:
				if (value == StringTable.GetString(-301302245))
				{
					return ChartMarkerType.Dash;
				}
				break;
			}
		}
		return ChartMarkerType.Automatic;
	}

	/// <summary>
	/// Keywords are compared in order and the first match wins. Null and any unmatched text give
	/// LegendPositionType.Right, the same result as the explicit right keyword.
	/// </summary>
	internal static LegendPositionType ParseLegendPosition(string value)
	{
		if (!(value == StringTable.GetString(-301364578)))
		{
			if (value == StringTable.GetString(-301364608))
			{
				return LegendPositionType.Bottom;
			}
			if (value == StringTable.GetString(-301266941))
			{
				return LegendPositionType.Left;
			}
			if (value == StringTable.GetString(-301292287))
			{
				return LegendPositionType.Right;
			}
			if (value == StringTable.GetString(-301306591))
			{
				return LegendPositionType.Corner;
			}
			return LegendPositionType.Right;
		}
		return LegendPositionType.Top;
	}

	/// <summary>
	/// Each keyword maps to a base chart type only, never to a stacked or 3D variant. Null and
	/// unknown text default to ChartType.Column, the same result as the length-9 keyword, so an
	/// unrecognised value cannot be told apart from a column chart afterwards.
	/// </summary>
	internal static ChartType ParseChartType(string value)
	{
		if (value != null)
		{
			int length = value.Length;
			switch (length)
			{
			case 9:
				if (value == StringTable.GetString(-301326372))
				{
					return ChartType.Column;
				}
				break;
			case 10:
				switch (value[6])
				{
				case 'a':
					if (value == StringTable.GetString(-301326449))
					{
						return ChartType.Area;
					}
					break;
				case 'l':
					if (value == StringTable.GetString(-301326338))
					{
						return ChartType.Line;
					}
					break;
				case 'r':
					if (value == StringTable.GetString(-301326355))
					{
						return ChartType.Doughnut;
					}
					break;
				}
				break;
			case 11:
				switch (value[6])
				{
				case 'r':
					if (value == StringTable.GetString(-301326554))
					{
						return ChartType.Radar;
					}
					break;
				case 's':
					if (value == StringTable.GetString(-301326572))
					{
						return ChartType.StockHighLowClose;
					}
					break;
				}
				break;
			case 12:
				switch (value[6])
				{
				case 'c':
					if (value == StringTable.GetString(-301326388))
					{
						return ChartType.Pie;
					}
					break;
				case 'b':
					if (value == StringTable.GetString(-301326543))
					{
						return ChartType.Bubble;
					}
					break;
				case '-':
					if (value == StringTable.GetString(-301302173))
					{
						return ChartType.RadarFilled;
					}
					break;
				}
				break;
			case 13:
				if (value == StringTable.GetString(-301327528))
				{
					return ChartType.Scatter;
				}
				break;
			}
		}
		return ChartType.Column;
	}

	/// <summary>
	/// Null or unmatched text gives Bar3DShapeType.Box.
	/// </summary>
	internal static Bar3DShapeType ParseBar3DShape(string value)
	{
		if (!(value == StringTable.GetString(-301329000)))
		{
			if (value == StringTable.GetString(-301329015))
			{
				return Bar3DShapeType.PyramidToPoint;
			}
			if (value == StringTable.GetString(-301328989))
			{
				return Bar3DShapeType.ConeToPoint;
			}
			return Bar3DShapeType.Box;
		}
		return Bar3DShapeType.Cylinder;
	}

	/// <summary>
	/// Converts a length string to whole pixels by way of points: points × dpi / 72, and adding 0.5
	/// before the int cast rounds non-negative values to nearest. Example: a length worth 10 points
	/// at 96 dpi gives 13.33 + 0.5 = 13.83, cast to 13. A negative value truncates toward zero
	/// after the shift, so -10 points gives -12.83, cast to -12.
	/// </summary>
	internal static int ConvertToPixels(double dpi, string text)
	{
		return (int)(ParseLengthToPoints(dpi, text) * dpi / 72.0 + 0.5);
	}

	/// <summary>
	/// Both this and ToInches divide the point value by 72 points per inch; this one then
	/// multiplies by 2.54, so 72 points gives 2.54 here and 1 from ToInches.
	/// </summary>
	internal static double ToCentimeters(double dpi, string text)
	{
		return ParseLengthToPoints(dpi, text) / 72.0 * 2.54;
	}

	internal static double ToInches(double dpi, string text)
	{
		return ParseLengthToPoints(dpi, text) / 72.0;
	}

	/// <summary>
	/// Returns a length in points from text made of a number followed by an optional unit. Null or
	/// empty text yields 0. Text with no digit and no '.' is either one table keyword, which yields
	/// -1.0, or is handed whole to ParseDoubleInvariant, which throws FormatException for
	/// non-numeric text. The dpi argument only matters for the unit that scales by 72/dpi.
	/// </summary>
	internal static double ParseLengthToPoints(double dpi, string text)
	{
		if (text == null || text == string.Empty)
		{
			return 0.0;
		}
		int unitStart = -1;
		char[] chars = text.ToCharArray();
		// Scans backwards for the last digit or '.', so everything after it is the unit and
		// everything up to it is the number; for 2.5 followed by a two-letter unit, the scan stops
		// at the '5'.
		for (int index = chars.Length - 1; index >= 0; index--)
		{
			char ch = chars[index];
			if ((ch >= '0' && ch <= '9') || ch == '.')
			{
				unitStart = index;
				break;
			}
		}
		if (unitStart == -1)
		{
			if (text == StringTable.GetString(-301210936))
			{
				return -1.0;
			}
			return ParseDoubleInvariant(text);
		}
		else
		{
			// Moving one past the last numeric character makes the two Substring calls split
			// exactly between number and unit.
			unitStart++;
			string unit = text.Substring(unitStart);
			text = text.Substring(0, unitStart);
			double points = ParseDoubleInvariant(text);
			// Invariant parsing treats ',' as a thousands separator, so 12,50 first parses as
			// 1250. When a comma sits third from the end of a number longer than four characters
			// it is read as a decimal comma instead, and 1250 / 100 gives 12.5. A four-character
			// 1,50 is left as 150.
			if (text.Length > 4 && text[text.Length - 3] == ',')
			{
				points /= 100.0;
			}
			// Two table units multiply by 72 points per inch; the others scale by 72/dpi, 72/2.54
			// and 72/25.4 points per unit. A unit matching none of them leaves the number
			// unchanged, so it is taken as points. Example: 96 in the dpi-scaled unit at 96 dpi
			// gives 72 points, and 2.54 in the 72/2.54 unit gives 72.
			if (!(unit == StringTable.GetString(-301452304)) && !(unit == StringTable.GetString(-301238171)))
			{
				if (unit == StringTable.GetString(-301252980))
				{
					points = points * 72.0 / dpi;
				}
				else if (unit == StringTable.GetString(-301265325))
				{
					points = points * 72.0 / 2.54;
				}
				else if (unit == StringTable.GetString(-301416426))
				{
					points = points * 72.0 / 25.4;
				}
			}
			else
			{
				points *= 72.0;
			}
			return points;
		}
	}

	/// <summary>
	/// Accepts an area written as sheet.cell:sheet.cell and adds the single quotes that the formula
	/// parser expects around sheet names before resolving it. Example: Sheet1.A1:Sheet1.B2 becomes
	/// 'Sheet1'.A1:'Sheet1'.B2. Text that is null, shorter than two characters or lacks a ':'
	/// returns null without parsing, so a lone cell reference gives no ranges.
	/// </summary>
	internal static Range[] ParseRanges(string text, WorkbookContext2 context, Worksheet sheet)
	{
		if (string.IsNullOrEmpty(text) || text.Length < 2 || text.IndexOf(':') == -1)
		{
			return null;
		}
		char[] chars = text.ToCharArray();
		StringBuilder stringBuilder = new StringBuilder();
		// A quote is added at the start, before each '.', and after each ':' only where the text
		// does not already have one there, so names that are already quoted are not quoted twice.
		if (chars[0] != '\'')
		{
			stringBuilder.Append('\'');
		}
		for (int index = 0; index < chars.Length; index++)
		{
			char ch = chars[index];
			if (ch != '.')
			{
				if (ch != ':')
				{
					stringBuilder.Append(chars[index]);
				}
				else
				{
					stringBuilder.Append(':');
					if (index + 1 < chars.Length && chars[index + 1] != '\'')
					{
						stringBuilder.Append('\'');
					}
				}
			}
			else
			{
				if (index > 0 && chars[index - 1] != '\'')
				{
					stringBuilder.Append('\'');
				}
				stringBuilder.Append('.');
			}
		}
		return ResolveRanges(
			stringBuilder.ToString(), context, sheet, null
		);
	}

	/// <summary>
	/// Encodes the text into parsed formula data, attaches it to a new Name built on the workbook's
	/// worksheets, and lets that Name compute the ranges. Null or empty text returns null before
	/// the context or its parsers are touched.
	/// </summary>
	internal static Range[] ResolveRanges(string text, WorkbookContext2 context, Worksheet sheet, object state)
	{
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		Aspose.Cells.Name name = new Aspose.Cells.Name(context.Workbook.Worksheets);
		byte[] data = EncodeFormula(text, context, sheet, null);
		name.SetParsedData(data);
		return name.GetRanges();
	}

	/// <summary>
	/// A prefix selects the OOXML parser and is stripped by six characters. Otherwise the ODS
	/// parser is used, and one of two prefixes is stripped by five or three characters. Parsers are
	/// created once per context and reused, which is why sheet, offsets and state are reset on every call.
	/// </summary>
	internal static byte[] EncodeFormula(string formula, WorkbookContext2 context, Worksheet sheet, object state)
	{
		byte[] data = null;
		FormulaParser3 parser;
		if (formula.StartsWith(StringTable.GetString(-301334415)))
		{
			if (context.OoxmlParser == null)
			{
				context.CreateParser(false);
				context.OoxmlParser.SetWorksheet(sheet);
				// Data-parse mode is set only when the parser is first created; because the parser
				// is cached on the context, that mode carries over to every later call sharing the
				// context.
				context.OoxmlParser.SetDataParseMode();
			}
			parser = context.OoxmlParser;
			parser.SetWorksheet(sheet);
			formula = formula.Substring(6);
		}
		else
		{
			if (context.OdsParser == null)
			{
				context.CreateParser(true);
				context.OdsParser.SetWorksheet(sheet);
				context.OdsParser.SetDataParseMode();
			}
			parser = context.OdsParser;
			parser.SetWorksheet(sheet);
			if (formula.StartsWith(StringTable.GetString(-301320557)))
			{
				formula = formula.Substring(5);
			}
			else if (formula.StartsWith(StringTable.GetString(-301320571)))
			{
				formula = formula.Substring(3);
			}
		}
		parser.ColumnOffset = 0;
		parser.RowOffset = 0;
		parser.Context = state;
		data = parser.ParseFormulaStringToBytes(formula, false);
		if (data == null)
		{
			return null;
		}
		return data;
	}

	/// <summary>
	/// Intersects [start, end] with [minStart, maxEnd] and returns the two bounds, or null when
	/// nothing remains. Example: 2..10 clamped to 5..8 gives {5, 8}; 9..12 clamped to 0..8 leaves
	/// start 9 above end 8, so null.
	/// </summary>
	internal static int[] ClampRange(int start, int end, int minStart, int maxEnd)
	{
		int clampedStart = (start >= minStart) ? start : minStart;
		int clampedEnd = (end <= maxEnd) ? end : maxEnd;
		if (clampedStart <= clampedEnd)
		{
			return new int[]
			{
				clampedStart,
				clampedEnd
			};
		}
		return null;
	}

	/// <summary>
	/// Returns {firstRow, lastRow, firstColumn, lastColumn} for the print titles, with -1 for any
	/// part that is absent. The first range supplies rows and the second columns; Min and Max keep
	/// each pair in order even when an area's start lies after its end. Callers must check for -1
	/// before using a bound.
	/// </summary>
	internal static int[] GetPrintTitleBounds(Worksheet sheet)
	{
		Range[] ranges = sheet.GetPageSetupHelper().GetPrintTitleRanges(true);
		int[] bounds = new int[]
		{
			-1,
			-1,
			-1,
			-1
		};
		if (ranges == null)
		{
			return bounds;
		}
		if (ranges[0] != null)
		{
			bounds[0] = Math.Min(ranges[0].GetCellArea().StartRow, ranges[0].GetCellArea().EndRow);
			bounds[1] = Math.Max(ranges[0].GetCellArea().StartRow, ranges[0].GetCellArea().EndRow);
		}
		if (ranges[1] != null)
		{
			bounds[2] = Math.Min(ranges[1].GetCellArea().StartColumn, ranges[1].GetCellArea().EndColumn);
			bounds[3] = Math.Max(ranges[1].GetCellArea().StartColumn, ranges[1].GetCellArea().EndColumn);
		}
		return bounds;
	}

	/// <summary>
	/// Writes each area as a sheet-qualified reference and joins them with single spaces, for
	/// example S.A1:S.B2 S.C3 for two areas on sheet S. Single-cell areas are written as one cell
	/// unless alwaysRange is set.
	/// </summary>
	internal static string FormatCellAreas(CellAreaList areas, string sheetName, bool alwaysRange)
	{
		if (SheetHelpers.LooksLikeReference(sheetName, true))
		{
			// When the name could be read as a reference, it is wrapped in a table delimiter
			// string, and any copy of that delimiter already inside the name is first replaced by
			// a second table string.
			sheetName = StringTable.GetString(-301356183) + sheetName.Replace(StringTable.GetString(-301356183), StringTable.GetString(-301360243)) + StringTable.GetString(-301356183);
		}
		StringBuilder stringBuilder = new StringBuilder();
		int index = 0;
		int count = areas.GetCount();
		while (index < count)
		{
			CellArea cellArea = areas[index];
			// quoteName is false because the name was already quoted once above; passing true
			// could wrap it a second time.
			AppendAreaReference(stringBuilder, cellArea, sheetName, false, alwaysRange);
			if (index != count - 1)
			{
				stringBuilder.Append(' ');
			}
			index++;
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Returns the sheet name, '.', and the cell name from CellsHelper.CellIndexToName. The name is
	/// quoted only when quoteName is true and it looks like a reference.
	/// </summary>
	internal static string FormatCellReference(int row, int column, string sheetName, bool quoteName)
	{
		StringBuilder stringBuilder = new StringBuilder();
		if (quoteName && SheetHelpers.LooksLikeReference(sheetName, true))
		{
			sheetName = StringTable.GetString(-301356183) + sheetName.Replace(StringTable.GetString(-301356183), StringTable.GetString(-301360243)) + StringTable.GetString(-301356183);
		}
		stringBuilder.Append(sheetName);
		stringBuilder.Append('.');
		stringBuilder.Append(CellsHelper.CellIndexToName(row, column));
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Appends the start cell, and for a multi-cell area or when alwaysRange is set, ':' followed
	/// by the sheet name again and the end cell, so both ends carry their own sheet qualifier.
	/// </summary>
	internal static void AppendAreaReference(StringBuilder builder, CellArea area, string sheetName, bool quoteName, bool alwaysRange)
	{
		if (quoteName && SheetHelpers.LooksLikeReference(sheetName, true))
		{
			sheetName = StringTable.GetString(-301356183) + sheetName.Replace(StringTable.GetString(-301356183), StringTable.GetString(-301360243)) + StringTable.GetString(-301356183);
		}
		builder.Append(sheetName);
		builder.Append('.');
		builder.Append(CellsHelper.CellIndexToName(area.StartRow, area.StartColumn));
		// An area whose start and end are the same cell stops after the start cell unless
		// alwaysRange asks for the full start:end form.
		if (!alwaysRange && area.StartRow == area.EndRow && area.StartColumn == area.EndColumn)
		{
			return;
		}
		builder.Append(':');
		builder.Append(sheetName);
		builder.Append('.');
		builder.Append(CellsHelper.CellIndexToName(area.EndRow, area.EndColumn));
	}

	internal static string FormatAreaReference(CellArea area, string sheetName, bool quoteName, bool alwaysRange)
	{
		StringBuilder stringBuilder = new StringBuilder();
		AppendAreaReference(stringBuilder, area, sheetName, quoteName, alwaysRange);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Turns a comma-separated reference list into the space-separated, '.'-qualified form.
	/// Example: =(A1:B2,Sheet2!C3) with sheet S gives S.A1:S.B2 Sheet2.C3. Null or empty input is
	/// returned as it is.
	/// </summary>
	internal static string FormatFormulaReferences(string formula, string sheetName)
	{
		if (formula == null || formula == string.Empty)
		{
			return formula;
		}
		if (formula[0] == '=')
		{
			formula = formula.Substring(1);
		}
		// A leading '(' is removed together with the final character, which is taken to be the
		// matching ')'.
		if (formula[0] == '(')
		{
			formula = formula.Substring(1, formula.Length - 2);
		}
		string[] parts = formula.Split(new char[]
		{
			','
		});
		StringBuilder stringBuilder = new StringBuilder();
		if (SheetHelpers.LooksLikeReference(sheetName, true))
		{
			sheetName = StringTable.GetString(-301356183) + sheetName.Replace(StringTable.GetString(-301356183), StringTable.GetString(-301360243)) + StringTable.GetString(-301356183);
		}
		for (int index = 0; index != parts.Length; index++)
		{
			AppendReference(stringBuilder, parts[index], sheetName);
			if (index != parts.Length - 1)
			{
				stringBuilder.Append(' ');
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Writes one reference, splitting on ':' into start and end. Each end is handled on its own: a
	/// part that already names its sheet with '!' has that '!' turned into '.', and a part without
	/// one gets sheetName and '.' in front. Null or empty input writes nothing.
	/// </summary>
	internal static void AppendReference(StringBuilder builder, string reference, string sheetName)
	{
		if (reference == null || reference == string.Empty)
		{
			return;
		}
		if (reference[0] == '=')
		{
			reference = reference.Substring(1);
		}
		string[] parts = reference.Split(new char[]
		{
			':'
		});
		// Example: A1:Sheet2!B2 with sheet S gives S.A1:Sheet2.B2, keeping the explicit sheet only
		// on the end that names it.
		if (parts[0].IndexOf('!') != -1)
		{
			builder.Append(parts[0].Replace('!', '.'));
		}
		else
		{
			builder.Append(sheetName);
			builder.Append('.');
			builder.Append(parts[0]);
		}
		if (parts.Length > 1)
		{
			builder.Append(':');
			if (parts[1].IndexOf('!') != -1)
			{
				builder.Append(parts[1].Replace('!', '.'));
				return;
			}
			builder.Append(sheetName);
			builder.Append('.');
			builder.Append(parts[1]);
		}
	}

	/// <summary>
	/// Writes a table prefix followed by the red, green and blue bytes as hex through
	/// NumberFormatter.ToHexByte; the alpha channel is not written.
	/// </summary>
	internal static string ColorToRgbString(Color color)
	{
		return StringTable.GetString(-301453131) + NumberFormatter.ToHexByte((int)color.R) + NumberFormatter.ToHexByte((int)color.G) + NumberFormatter.ToHexByte((int)color.B);
	}

	internal static string ColorToRgbaString(Color color)
	{
		return StringTable.GetString(-301351107) + NumberFormatter.ToHexByte((int)color.R) + NumberFormatter.ToHexByte((int)color.G) + NumberFormatter.ToHexByte((int)color.B);
	}

	/// <summary>
	/// Lower-cases the input first, so matching ignores case; three keywords map to three output
	/// strings and anything else returns null.
	/// </summary>
	internal static string MapTrendlineType(string value)
	{
		string text = value.ToLower();
		if (!(text == StringTable.GetString(-301302192)))
		{
			if (text == StringTable.GetString(-301302206))
			{
				return StringTable.GetString(-301301852);
			}
			if (text == StringTable.GetString(-301301828))
			{
				return StringTable.GetString(-301301872);
			}
			return null;
		}
		else
		{
			return StringTable.GetString(-301301842);
		}
	}

	/// <summary>
	/// Each period maps to one table string; ParseTimePeriod compares against the same entries, so
	/// each returned string parses back to the same period. Unlisted values return null.
	/// </summary>
	internal static string TimePeriodToString(TimePeriodType period)
	{
		switch (period)
		{
		case TimePeriodType.Last7Days:
			return StringTable.GetString(-301301875);
		case TimePeriodType.LastMonth:
			return StringTable.GetString(-301301773);
		case TimePeriodType.LastWeek:
			return StringTable.GetString(-301301789);
		case TimePeriodType.NextMonth:
			return StringTable.GetString(-301301796);
		case TimePeriodType.NextWeek:
			return StringTable.GetString(-301301812);
		case TimePeriodType.ThisMonth:
			return StringTable.GetString(-301301955);
		case TimePeriodType.ThisWeek:
			return StringTable.GetString(-301301971);
		case TimePeriodType.Today:
			return StringTable.GetString(-301340454);
		case TimePeriodType.Tomorrow:
			return StringTable.GetString(-301340458);
		case TimePeriodType.Yesterday:
			return StringTable.GetString(-301340502);
		case TimePeriodType.LastYear:
			return StringTable.GetString(-301301986);
		case TimePeriodType.ThisYear:
			return StringTable.GetString(-301302001);
		case TimePeriodType.NextYear:
			return StringTable.GetString(-301301896);
		default:
			return null;
		}
	}

	/// <summary>
	/// As with the other parsers here, length and one character only choose which keywords to
	/// compare. Null or unmatched text throws a CellsException with ExceptionType.InvalidData.
	/// </summary>
	internal static TimePeriodType ParseTimePeriod(string value)
	{
		if (value != null)
		{
			int length = value.Length;
			switch (length)
			{
			case 5:
				if (value == StringTable.GetString(-301340454))
				{
					return TimePeriodType.Today;
				}
				break;
			case 8:
				// Among the eight-character keywords one tested character can leave two
				// candidates, so those branches try both in turn.
				switch (value[1])
				{
				case 'a':
					if (value == StringTable.GetString(-301301789))
					{
						return TimePeriodType.LastWeek;
					}
					if (value == StringTable.GetString(-301301986))
					{
						return TimePeriodType.LastYear;
					}
					break;
				case 'e':
					if (value == StringTable.GetString(-301301812))
					{
						return TimePeriodType.NextWeek;
					}
					if (value == StringTable.GetString(-301301896))
					{
						return TimePeriodType.NextYear;
					}
					break;
				case 'h':
					if (value == StringTable.GetString(-301301971))
					{
						return TimePeriodType.ThisWeek;
					}
					if (value == StringTable.GetString(-301302001))
					{
						return TimePeriodType.ThisYear;
					}
					break;
				case 'o':
					if (value == StringTable.GetString(-301340458))
					{
						return TimePeriodType.Tomorrow;
					}
					break;
				}
				break;
			case 9:
				switch (value[0])
				{
				case 'l':
					if (value == StringTable.GetString(-301301773))
					{
						return TimePeriodType.LastMonth;
					}
					break;
				case 'n':
					if (value == StringTable.GetString(-301301796))
					{
						return TimePeriodType.NextMonth;
					}
					break;
				case 't':
					if (value == StringTable.GetString(-301301955))
					{
						return TimePeriodType.ThisMonth;
					}
					break;
				case 'y':
					if (value == StringTable.GetString(-301340502))
					{
						return TimePeriodType.Yesterday;
					}
					break;
				}
				break;
			case 11:
				if (value == StringTable.GetString(-301301875))
				{
					return TimePeriodType.Last7Days;
				}
				break;
			}
		}
		throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301301911));
	}

	/// <summary>
	/// Tries three forms in order: text with one table prefix goes to ColorHelper.FromHexString;
	/// text with a second prefix is read as three comma-separated decimal channels; anything else
	/// is read as bare hex digits, or as a color name once a non-hex character appears. Null gives
	/// Color.Empty.
	/// </summary>
	internal static Color ParseColor(string value)
	{
		if (value == null)
		{
			return Color.Empty;
		}
		if (value.StartsWith(StringTable.GetString(-301351107)))
		{
			return Aspose.Cells.Drawing.ColorHelper.FromHexString(value);
		}
		// The first four characters and the final character are dropped, leaving the channel list
		// between them; the three parts become red, green and blue with full alpha through
		// Color.FromArgb(int, int, int), which throws ArgumentException for a channel outside
		// 0..255.
		if (value.StartsWith(StringTable.GetString(-301254818)))
		{
			string text = value.Substring(4);
			string[] parts = text.Substring(0, text.Length - 1).Trim().Split(new char[]
			{
				','
			});
			int red = EnumStringConverter.ParseInt(parts[0].Trim());
			int green = EnumStringConverter.ParseInt(parts[1].Trim());
			int blue = EnumStringConverter.ParseInt(parts[2].Trim());
			return Color.FromArgb(red, green, blue);
		}
		// Each hex digit shifts the value left by four bits. Six digits such as FF8000 give
		// 0x00FF8000, whose top byte, the alpha, is 0; eight digits supply their own alpha. Digits
		// beyond eight shift the earliest ones out of the int.
		int argb = 0;
		char[] chars = value.ToCharArray();
		bool isHex = true;
		for (int index = 0; index < chars.Length; index++)
		{
			int digit;
			switch (chars[index])
			{
			case '0':
			case '1':
			case '2':
			case '3':
			case '4':
			case '5':
			case '6':
			case '7':
			case '8':
			case '9':
				digit = (int)(chars[index] - '0');
				break;
			case 'A':
			case 'B':
			case 'C':
			case 'D':
			case 'E':
			case 'F':
			case 'a':
			case 'b':
			case 'c':
			case 'd':
			case 'e':
			case 'f':
				digit = (char.ToLower(chars[index]) - 'a' + 10);
				break;
			default:
				digit = -1;
				break;
			}
			if (digit == -1)
			{
				isHex = false;
				break;
			}
			argb = (argb << 4 | digit);
		}
		if (isHex)
		{
			return Color.FromArgb(argb);
		}
		// A non-hex character stops the scan and the whole original string goes to Color.FromName.
		return Color.FromName(value);
	}

	/// <summary>
	/// Maps an angle into the range -90..90. Example: 120 gives 60, 200 gives -20, 300 gives -60.
	/// Angles between 90 and 270 are reflected about 90 degrees, and angles from 270 upward are
	/// measured as the angle minus 360.
	/// </summary>
	internal static int NormalizeRotation(string value)
	{
		// Inputs below 0 are returned unchanged, so -120 stays -120; the result stays within
		// -90..90 for inputs from 0 to 450.
		int angle = NumberFormatter.ParseInt(value);
		if (angle > 90 && angle < 270)
		{
			return 180 - angle;
		}
		if (angle >= 270)
		{
			return angle - 360;
		}
		return angle;
	}

	/// <summary>
	/// Null and unmatched text give MsoLineDashStyle.Solid; the first keyword tested gives DashDot.
	/// </summary>
	internal static MsoLineDashStyle ParseDashStyle(string value)
	{
		if (!(value == StringTable.GetString(-301301932)))
		{
			if (value == StringTable.GetString(-301302593))
			{
				return MsoLineDashStyle.Dash;
			}
			if (value == StringTable.GetString(-301302619))
			{
				return MsoLineDashStyle.DashLongDash;
			}
			if (value == StringTable.GetString(-301302543))
			{
				return MsoLineDashStyle.DashDotDot;
			}
			if (value == StringTable.GetString(-301302575))
			{
				return MsoLineDashStyle.DashLongDashDot;
			}
			return MsoLineDashStyle.Solid;
		}
		return MsoLineDashStyle.DashDot;
	}

	/// <summary>
	/// This and the following formatters delegate to NumberFormatter; the short and byte forms
	/// widen to int first.
	/// </summary>
	internal static string FormatDouble(double value)
	{
		return NumberFormatter.FormatDouble(value);
	}

	internal static string FormatInt(int value)
	{
		return NumberFormatter.FormatInt(value);
	}

	internal static string FormatShort(short value)
	{
		return NumberFormatter.FormatInt((int)value);
	}

	internal static string FormatByte(byte value)
	{
		return NumberFormatter.FormatInt((int)value);
	}

	internal static string FormatDoubleInvariant(double value)
	{
		return NumberFormatter.FormatDouble(value);
	}

	/// <summary>
	/// Invariant culture makes '.' the decimal point whatever the thread culture is; double.Parse
	/// throws FormatException for non-numeric text and ArgumentNullException for null. ParseDouble
	/// and ParseInt below parse the same way.
	/// </summary>
	internal static double ParseDoubleInvariant(string value)
	{
		return double.Parse(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Null, empty and unmatched text all give the same generator type as the first prefix; only
	/// text starting with the second prefix selects the other type.
	/// </summary>
	internal static OdsGeneratorType ParseOdsGenerator(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return OdsGeneratorType.OpenOffice;
		}
		if (value.StartsWith(StringTable.GetString(-301302752)))
		{
			return OdsGeneratorType.OpenOffice;
		}
		if (value.StartsWith(StringTable.GetString(-301302761)))
		{
			return OdsGeneratorType.LibreOffice;
		}
		return OdsGeneratorType.OpenOffice;
	}

	/// <summary>
	/// Returns the border style string for a cell border, or null for CellBorderType.None so no
	/// border is written. Medium, thick and double borders depend on the generator; the remaining
	/// types map to fixed strings, and unlisted types use the same string as Thin.
	/// </summary>
	internal static string GetOdsBorderStyle(CellBorderType borderType, OdsGeneratorType generator)
	{
		switch (borderType)
		{
		case CellBorderType.None:
			return null;
		case CellBorderType.Thin:
			return StringTable.GetString(-301302392);
		case CellBorderType.Medium:
		case CellBorderType.MediumDashed:
		case CellBorderType.MediumDashDot:
		case CellBorderType.MediumDashDotDot:
		case CellBorderType.SlantedDashDot:
			// The five medium-weight types share one string per generator. The string they get for
			// the non-default generator is the one Thick gets for the default type, the type
			// ParseOdsGenerator falls back to.
			if (generator != OdsGeneratorType.OpenOffice)
			{
				return StringTable.GetString(-301302328);
			}
			return StringTable.GetString(-301302467);
		case CellBorderType.Thick:
			if (generator == OdsGeneratorType.OpenOffice)
			{
				return StringTable.GetString(-301302328);
			}
			return StringTable.GetString(-301302495);
		case CellBorderType.Double:
			if (generator != OdsGeneratorType.OpenOffice)
			{
				return StringTable.GetString(-301302275);
			}
			return StringTable.GetString(-301302303);
		case CellBorderType.Hair:
			return StringTable.GetString(-301302779);
		case CellBorderType.Dotted:
			return StringTable.GetString(-301302679);
		case CellBorderType.Dashed:
			return StringTable.GetString(-301302366);
		case CellBorderType.DashDot:
			return StringTable.GetString(-301302692);
		case CellBorderType.DashDotDot:
			return StringTable.GetString(-301302715);
		default:
			return StringTable.GetString(-301302392);
		}
	}

	/// <summary>
	/// IsTrueString compares against the same table entry as the true result here, so the two
	/// round-trip; that comparison is exact and case-sensitive.
	/// </summary>
	internal static string FormatBool(bool value)
	{
		if (!value)
		{
			return StringTable.GetString(-301353503);
		}
		return StringTable.GetString(-301353507);
	}

	/// <summary>
	/// Splits on ';' while treating text inside "..." and [...] as opaque, so a semicolon inside
	/// quotes or brackets does not split. An empty segment is stored as empty. A
	/// trailing ';' adds no final empty part.
	/// </summary>
	internal static string[] SplitOnSemicolonsQuoted(string text)
	{
		ArrayList parts = new ArrayList();
		int index = 0;
		int partStart = 0;
		while (index < text.Length)
		{
			char ch = text[index];
			if (ch == ';')
			{
				// index - partStart > 0 means any non-empty segment between semicolons is kept.
				if (index - partStart > 0)
				{
					parts.Add(text.Substring(partStart, index - partStart));
				}
				else
				{
					parts.Add(string.Empty);
				}
				partStart = index + 1;
			}
			else if (ch != '"')
			{
				if (ch == '[')
				{
					// A '[' or '"' in the last position opens nothing and is simply stepped over.
					if (index != text.Length - 1)
					{
						index++;
						// Without a closing ']' (or '"' in the branch below) the scan runs to the
						// end, so everything after an unmatched opener stays in the final part.
						while (index < text.Length && text[index] != ']')
						{
							index++;
						}
					}
				}
			}
			else if (index != text.Length - 1)
			{
				index++;
				while (index < text.Length && text[index] != '"')
				{
					index++;
				}
			}
			// This shared increment moves past the closing ']' or '"', or past the current
			// character when it opened nothing.
			index++;
		}
		// Example: a;"x;y";[b;c]; yields a, "x;y" and [b;c]; the final ';' leaves partStart equal
		// to the length, so nothing more is added.
		if (partStart < text.Length)
		{
			parts.Add(text.Substring(partStart));
		}
		string[] result = new string[parts.Count];
		for (int partIndex = 0; partIndex < parts.Count; partIndex++)
		{
			result[partIndex] = (string)parts[partIndex];
		}
		return result;
	}

	/// <summary>
	/// Returns the regex matches themselves, not the text between them, so unmatched characters are
	/// dropped. With zero or one match the original text is returned whole, even if that one match
	/// covers only part of it.
	/// </summary>
	internal static string[] SplitByRegex(string text, Regex regex)
	{
		ArrayList parts = new ArrayList();
		for (var match = regex.Match(text); match.Success; match = match.NextMatch())
		{
			parts.Add(match.Value);
		}
		if (parts.Count <= 1)
		{
			return new string[]
			{
				text
			};
		}
		string[] result = new string[parts.Count];
		for (int index = 0; index < parts.Count; index++)
		{
			result[index] = (string)parts[index];
			// Each match loses one leading ';', so a pattern that takes in the separator before a
			// segment yields the bare segment.
			if (!string.IsNullOrEmpty(result[index]) && result[index][0] == ';')
			{
				result[index] = result[index].Substring(1);
			}
		}
		return result;
	}

	internal static bool IsTrueString(string value)
	{
		return value == StringTable.GetString(-301353507);
	}

	internal static double ParseDouble(string value)
	{
		return double.Parse(value, CultureInfo.InvariantCulture);
	}

	internal static int ParseInt(string value)
	{
		return int.Parse(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Reads up to seven runs of digits, in order year, month, day, hour, minute, second and
	/// fraction, treating any non-digit as a separator. The seventh run is used as milliseconds
	/// unless it exceeds 1000, so a fraction written as .5 becomes 5 ms and .123456 becomes 0.
	/// Missing runs stay 0; fewer than three leaves month or day 0, which DateTime's constructor
	/// rejects with ArgumentOutOfRangeException.
	/// </summary>
	internal static DateTime ParseDateTime(string text)
	{
		int[] fields = new int[7];
		for (int i = 0, field = 0; i < text.Length; i++)
		{
			if (!char.IsDigit(text[i]))
			{
				continue;
			}
			while (i < text.Length)
			{
				if (char.IsDigit(text[i]))
				{
					fields[field] = fields[field] * 10 + (int)(text[i] - '0');
				}
				else
				{
					// Reaching the seventh separator ends parsing at once, so any digits after the
					// fraction are ignored.
					if (++field >= 7)
					{
						i = text.Length;
						break;
					}
					// Stepping back one place lets the outer loop's increment land on this same
					// non-digit, which the outer loop then skips.
					i--;
					break;
				}
				i++;
			}
		}
		return new DateTime(fields[0], fields[1], fields[2], fields[3], fields[4], fields[5], (fields[6] > 1000) ? 0 : fields[6]);
	}

	/// <summary>
	/// Sums a duration in days from digit groups each closed by H, M or S, ignoring every other
	/// letter. Example: PT1H30M15.5S gives 1/24 + 30/1440 + 15.5/86400, about 0.062679 days. A '.'
	/// sends later digits to the fraction, which is divided by 10 per fraction digit, so .5 adds
	/// 0.5 and .25 adds 0.25 seconds.
	/// </summary>
	internal static double ParseElapsedTime(string text)
	{
		double days = 0.0;
		int whole = 0;
		int fraction = -1;
		double fractionScale = 1.0;
		for (int index = 0; index < text.Length; index++)
		{
			switch (text[index])
			{
			case '.':
				fraction = 0;
				break;
			case 'H':
				days += (double)whole / 24.0;
				whole = 0;
				break;
			case 'M':
				days += (double)whole / 1440.0;
				whole = 0;
				break;
			case 'S':
				// The fractional digits are scaled by their own count to give part of a second.
				days += ((double)whole + ((fraction > 0) ? ((double)fraction / fractionScale) : 0.0)) / 86400.0;
				whole = 0;
				break;
			case '0':
			case '1':
			case '2':
			case '3':
			case '4':
			case '5':
			case '6':
			case '7':
			case '8':
			case '9':
				if (fraction == -1)
				{
					whole = whole * 10 + (int)(text[index] - '0');
				}
				else
				{
					fraction = fraction * 10 + (int)(text[index] - '0');
					fractionScale *= 10.0;
				}
				break;
			}
		}
		return days;
	}

	/// <summary>
	/// Formats a day count as a duration: a sign-dependent table prefix, hours padded to two
	/// digits, then minutes and seconds, with zero giving a fixed table string. Example: 0.0625
	/// days is 5400 s, written as 01, 'H', 30 and the closing table suffix, with no seconds part.
	/// Hours are not wrapped at 24, so two days give 48.
	/// </summary>
	internal static string FormatTimeSpan(double days)
	{
		if (DoubleFormatter.IsZero(days))
		{
			return StringTable.GetString(-301302506);
		}
		StringBuilder stringBuilder = new StringBuilder();
		if (days > 0.0)
		{
			stringBuilder.Append(StringTable.GetString(-301456789));
		}
		else
		{
			stringBuilder.Append(StringTable.GetString(-301302524));
			days = -days;
		}
		// Rounding to whole seconds before splitting means a product such as 5399.9999 still
		// counts as 5400, and any fraction of a second is dropped.
		long seconds = (long)Math.Round(days * 86400.0);
		long part = seconds / 3600L;
		if (part < 10L)
		{
			stringBuilder.Append('0');
		}
		stringBuilder.Append(part);
		seconds -= part * 3600L;
		// When no minutes or seconds remain after the hours, the closing suffix follows the hour
		// digits directly, so whole hours carry neither 'H' nor a minute part.
		if (seconds == 0L)
		{
			stringBuilder.Append(StringTable.GetString(-301302414));
			return stringBuilder.ToString();
		}
		stringBuilder.Append('H');
		part = seconds / 60L;
		if (part < 10L)
		{
			stringBuilder.Append('0');
		}
		stringBuilder.Append(part);
		part = seconds - part * 60L;
		if (part == 0L)
		{
			stringBuilder.Append(StringTable.GetString(-301302420));
			return stringBuilder.ToString();
		}
		stringBuilder.Append('M');
		if (part < 10L)
		{
			stringBuilder.Append('0');
		}
		stringBuilder.Append(part);
		stringBuilder.Append('S');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Handles the four vertical alignments; ParseTextAlignment accepts the same table strings, so
	/// each result parses back to its input. Any other alignment throws a CellsException.
	/// </summary>
	internal static string TextAlignmentToString(TextAlignmentType alignment)
	{
		switch (alignment)
		{
		case TextAlignmentType.Bottom:
			return StringTable.GetString(-301364608);
		case TextAlignmentType.Center:
			return StringTable.GetString(-301253055);
		case TextAlignmentType.Justify:
			return StringTable.GetString(-301253104);
		case TextAlignmentType.Top:
			return StringTable.GetString(-301364578);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301302439));
		}
	}

	internal static TextAlignmentType ParseTextAlignment(string value)
	{
		if (!(value == StringTable.GetString(-301364608)))
		{
			if (value == StringTable.GetString(-301253055))
			{
				return TextAlignmentType.Center;
			}
			if (value == StringTable.GetString(-301253104))
			{
				return TextAlignmentType.Justify;
			}
			if (value == StringTable.GetString(-301364578))
			{
				return TextAlignmentType.Top;
			}
			throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301305155));
		}
		return TextAlignmentType.Bottom;
	}

	/// <summary>
	/// Same round-trip arrangement as the vertical pair, for left, center, justify and right; the
	/// center string here is a different table entry from the vertical one, while justify uses the
	/// same entry.
	/// </summary>
	internal static string HorizontalAlignmentToString(TextAlignmentType alignment)
	{
		switch (alignment)
		{
		case TextAlignmentType.Left:
			return StringTable.GetString(-301364575);
		case TextAlignmentType.Center:
			return StringTable.GetString(-301417452);
		case TextAlignmentType.Justify:
			return StringTable.GetString(-301253104);
		case TextAlignmentType.Right:
			return StringTable.GetString(-301364588);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301302439));
		}
	}

	internal static TextAlignmentType ParseHorizontalAlignment(string value)
	{
		if (!(value == StringTable.GetString(-301364588)))
		{
			if (value == StringTable.GetString(-301417452))
			{
				return TextAlignmentType.Center;
			}
			if (value == StringTable.GetString(-301253104))
			{
				return TextAlignmentType.Justify;
			}
			if (value == StringTable.GetString(-301364575))
			{
				return TextAlignmentType.Left;
			}
			throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301305196));
		}
		return TextAlignmentType.Right;
	}

	/// <summary>
	/// Drops the last character, whatever it is, and divides the rest by 100, so 12.5 followed by
	/// one suffix character gives 0.125. An empty string makes Substring throw
	/// ArgumentOutOfRangeException. ParsePercentage below computes the same way.
	/// </summary>
	internal static double ParsePercent(string value)
	{
		return NumberFormatter.ParseDouble(value.Substring(0, value.Length - 1)) / 100.0;
	}

	internal static double ParsePercentage(string value)
	{
		return NumberFormatter.ParseDouble(value.Substring(0, value.Length - 1)) / 100.0;
	}

	/// <summary>
	/// Multiplies by 100, formats with the invariant culture and appends a table suffix, so 0.125
	/// becomes 12.5 followed by that suffix.
	/// </summary>
	internal static string FormatPercent(double value)
	{
		return (value * 100.0).ToString(CultureInfo.InvariantCulture) + StringTable.GetString(-301423968);
	}

	/// <summary>
	/// Returns true for every value except the one table string FormatFlag writes for false, null
	/// included.
	/// </summary>
	internal static bool IsNonZeroFlag(string value)
	{
		return !(value == StringTable.GetString(-301305120));
	}

	internal static string FormatFlag(bool value)
	{
		if (value)
		{
			return StringTable.GetString(-301305134);
		}
		return StringTable.GetString(-301305120);
	}

	/// <summary>
	/// Removes the first two characters only when the value begins with the table prefix; any other
	/// value is returned as it is.
	/// </summary>
	internal static string StripLeadingPrefix(string value)
	{
		if (value.IndexOf(StringTable.GetString(-301358065)) == 0)
		{
			return value.Substring(2);
		}
		return value;
	}

	/// <summary>
	/// Calls PrepareSave before reading anything, then returns three items by position: [0] the
	/// save context, [1] the style table, and [2] an ArrayList of EntryTag custom formats drawn
	/// first from each style in the table and then from the Dxfs collection. Callers must read the
	/// array by these indexes.
	/// </summary>
	public static object[] SaveWorkbookState(Workbook workbook, SaveOptions options)
	{
		workbook.Worksheets.PrepareSave(options);
		object[] state = new object[3];
		state[0] = workbook.Worksheets.GetSaveContext();
		StyleTable styles = workbook.Worksheets.GetStyleTable();
		state[1] = styles;
		ArrayList formats = new ArrayList();
		state[2] = formats;
		int count = styles.GetCount();
		for (int i = 0; i < count; i++)
		{
			AddCustomFormat(styles.GetStyle(i), formats);
		}
		foreach (Style style in workbook.Worksheets.Dxfs)
		{
			AddCustomFormat(style, formats);
		}
		return state;
	}

	/// <summary>
	/// Keeps the list sorted by ascending format index with one entry per index. Example: with
	/// indexes 5 and 9 stored, adding 7 stops at position 1, where 9 &gt; 7, and inserts there;
	/// adding 5 again finds the match and is ignored even if its format text differs, so the first
	/// style seen wins.
	/// </summary>
	private static void AddCustomFormat(Style style, ArrayList entries)
	{
		int index;
		string format;
		style.GetCustomFormat(out index, out format);
		// An index of 0 or below is not stored.
		if (index <= 0)
		{
			return;
		}
		bool found = false;
		int position;
		// The scan may stop at the first larger index because the list is always kept in order.
		for (position = 0; position < entries.Count; position++)
		{
			EntryTag entry = (EntryTag)entries[position];
			if (entry.Index == index)
			{
				found = true;
				break;
			}
			if (entry.Index > index)
			{
				break;
			}
		}
		if (found)
		{
			return;
		}
		EntryTag newEntry = default(EntryTag);
		newEntry.Index = index;
		newEntry.Format = format;
		if (position >= entries.Count)
		{
			entries.Add(newEntry);
			return;
		}
		entries.Insert(position, newEntry);
	}

	/// <summary>
	/// Collapses each chart type into a family name; for most families the name is a keyword
	/// ParseChartType maps back to the family's base type, for example any stacked area type back
	/// to Area. Surface types and any unlisted type share the column family name.
	/// </summary>
	public static string GetChartTypeCategory(ChartType type)
	{
		switch (type)
		{
		case ChartType.Area:
		case ChartType.AreaStacked:
		case ChartType.Area100PercentStacked:
		case ChartType.Area3D:
		case ChartType.Area3DStacked:
		case ChartType.Area3D100PercentStacked:
			return StringTable.GetString(-301326449);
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
			return StringTable.GetString(-301326372);
		case ChartType.Line:
		case ChartType.LineStacked:
		case ChartType.Line100PercentStacked:
		case ChartType.LineWithDataMarkers:
		case ChartType.LineStackedWithDataMarkers:
		case ChartType.Line100PercentStackedWithDataMarkers:
		case ChartType.Line3D:
			return StringTable.GetString(-301326338);
		case ChartType.Pie:
		case ChartType.Pie3D:
		case ChartType.PiePie:
		case ChartType.PieExploded:
		case ChartType.Pie3DExploded:
		case ChartType.PieBar:
			return StringTable.GetString(-301326388);
		case ChartType.Doughnut:
		case ChartType.DoughnutExploded:
			return StringTable.GetString(-301326355);
		case ChartType.Scatter:
		case ChartType.ScatterConnectedByCurvesWithDataMarker:
		case ChartType.ScatterConnectedByCurvesWithoutDataMarker:
		case ChartType.ScatterConnectedByLinesWithDataMarker:
		case ChartType.ScatterConnectedByLinesWithoutDataMarker:
			return StringTable.GetString(-301327528);
		case ChartType.Radar:
		case ChartType.RadarWithDataMarkers:
			return StringTable.GetString(-301326554);
		case ChartType.RadarFilled:
			return StringTable.GetString(-301326470);
		case ChartType.Surface3D:
		case ChartType.SurfaceWireframe3D:
		case ChartType.SurfaceContour:
		case ChartType.SurfaceContourWireframe:
			return StringTable.GetString(-301326372);
		case ChartType.Bubble:
		case ChartType.Bubble3D:
			return StringTable.GetString(-301326543);
		case ChartType.StockHighLowClose:
		case ChartType.StockOpenHighLowClose:
		case ChartType.StockVolumeHighLowClose:
		case ChartType.StockVolumeOpenHighLowClose:
			return StringTable.GetString(-301326572);
		default:
			return StringTable.GetString(-301326372);
		}
	}

	/// <summary>
	/// True for a fixed list of stacked and 100%-stacked types from the area, bar, column, cone,
	/// cylinder, line and pyramid families; other types, plain clustered ones included, return
	/// false.
	/// </summary>
	public static bool IsSpecialAxisChart(ChartType type)
	{
		switch (type)
		{
		case ChartType.AreaStacked:
		case ChartType.Area100PercentStacked:
		case ChartType.Area3DStacked:
		case ChartType.Area3D100PercentStacked:
		case ChartType.BarStacked:
		case ChartType.Bar100PercentStacked:
		case ChartType.Bar3DStacked:
		case ChartType.Bar3D100PercentStacked:
		case ChartType.ColumnStacked:
		case ChartType.Column100PercentStacked:
		case ChartType.Column3DStacked:
		case ChartType.Cone100PercentStacked:
		case ChartType.ConicalBarStacked:
		case ChartType.ConicalBar100PercentStacked:
		case ChartType.CylinderStacked:
		case ChartType.Cylinder100PercentStacked:
		case ChartType.CylindricalBarStacked:
		case ChartType.CylindricalBar100PercentStacked:
		case ChartType.LineStacked:
		case ChartType.Line100PercentStacked:
		case ChartType.LineStackedWithDataMarkers:
		case ChartType.Line100PercentStackedWithDataMarkers:
		case ChartType.PyramidStacked:
		case ChartType.Pyramid100PercentStacked:
		case ChartType.PyramidBarStacked:
		case ChartType.PyramidBar100PercentStacked:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// True only for the horizontal-bar families (plain, 3D, conical, cylindrical and pyramid bar);
	/// column and 3D column types return false.
	/// </summary>
	public static bool IsBarChart(ChartType type)
	{
		switch (type)
		{
		case ChartType.Bar:
		case ChartType.BarStacked:
		case ChartType.Bar100PercentStacked:
		case ChartType.Bar3DClustered:
		case ChartType.Bar3DStacked:
		case ChartType.Bar3D100PercentStacked:
		case ChartType.ConicalBar:
		case ChartType.ConicalBarStacked:
		case ChartType.ConicalBar100PercentStacked:
		case ChartType.CylindricalBar:
		case ChartType.CylindricalBarStacked:
		case ChartType.CylindricalBar100PercentStacked:
		case ChartType.PyramidBar:
		case ChartType.PyramidBarStacked:
		case ChartType.PyramidBar100PercentStacked:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// True only for 100%-stacked types; ordinary stacked types return false, which sets them apart
	/// from the broader stacked list above.
	/// </summary>
	public static bool IsPercentStacked(ChartType type)
	{
		switch (type)
		{
		case ChartType.Area100PercentStacked:
		case ChartType.Area3D100PercentStacked:
		case ChartType.Bar100PercentStacked:
		case ChartType.Bar3D100PercentStacked:
		case ChartType.Column100PercentStacked:
		case ChartType.Column3D100PercentStacked:
		case ChartType.Cone100PercentStacked:
		case ChartType.ConicalBar100PercentStacked:
		case ChartType.Cylinder100PercentStacked:
		case ChartType.CylindricalBar100PercentStacked:
		case ChartType.Line100PercentStacked:
		case ChartType.Line100PercentStackedWithDataMarkers:
		case ChartType.Pyramid100PercentStacked:
		case ChartType.PyramidBar100PercentStacked:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// True for the pie and doughnut families only.
	/// </summary>
	public static bool IsGroupedChartType(ChartType type)
	{
		switch (type)
		{
		case ChartType.Doughnut:
		case ChartType.DoughnutExploded:
		case ChartType.Pie:
		case ChartType.Pie3D:
		case ChartType.PiePie:
		case ChartType.PieExploded:
		case ChartType.Pie3DExploded:
		case ChartType.PieBar:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// True for cylinder and cylindrical-bar types only.
	/// </summary>
	public static bool IsSeriesChart(ChartType type)
	{
		switch (type)
		{
		case ChartType.Cylinder:
		case ChartType.CylinderStacked:
		case ChartType.Cylinder100PercentStacked:
		case ChartType.CylindricalBar:
		case ChartType.CylindricalBarStacked:
		case ChartType.CylindricalBar100PercentStacked:
		case ChartType.CylindricalColumn3D:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// True only for the two scatter types whose points are joined by curves.
	/// </summary>
	public static bool IsPairedChartType(ChartType type)
	{
		return type == ChartType.ScatterConnectedByCurvesWithDataMarker || type == ChartType.ScatterConnectedByCurvesWithoutDataMarker;
	}

	/// <summary>
	/// Writes the table keyword for each listed marker; any unlisted value, such as Automatic, gets
	/// one fallback keyword.
	/// </summary>
	public static string MarkerTypeToString(ChartMarkerType markerType, int size)
	{
		switch (markerType)
		{
		case ChartMarkerType.None:
			return StringTable.GetString(-301365065);
		case ChartMarkerType.Square:
			return StringTable.GetString(-301354261);
		case ChartMarkerType.Circle:
			return StringTable.GetString(-301354248);
		case ChartMarkerType.Dot:
			return StringTable.GetString(-301302075);
		case ChartMarkerType.Diamond:
			return StringTable.GetString(-301309340);
		case ChartMarkerType.Triangle:
			return StringTable.GetString(-301302060);
		case ChartMarkerType.Dash:
			return StringTable.GetString(-301302245);
		case ChartMarkerType.SquarePlus:
			return StringTable.GetString(-301302220);
		case ChartMarkerType.SquareStar:
			return StringTable.GetString(-301302157);
		case ChartMarkerType.SquareX:
			return StringTable.GetString(-301302054);
		default:
			return StringTable.GetString(-301326784);
		}
	}

	/// <summary>
	/// Divides pixels by dpi, rounds to four decimals and appends the unit ParseLengthToPoints
	/// multiplies by 72, so reading the result back gives about pixels × 72 / dpi points. Example:
	/// 100 pixels at 96 dpi gives 1.0417 followed by that unit.
	/// </summary>
	internal static string FormatScaledLength(double dpi, int pixels)
	{
		return FormatDouble(Math.Round((double)pixels / dpi, 4)) + StringTable.GetString(-301452304);
	}

	/// <summary>
	/// Uses the same unit as above: 144 points becomes 2 followed by it.
	/// </summary>
	internal static string FormatPointsAsInches(double points)
	{
		return FormatDouble(Math.Round(points / 72.0, 4)) + StringTable.GetString(-301452304);
	}

	/// <summary>
	/// This and the conversions below read the resolution from UnitConverter3.GetDpi(). Adding 0.5
	/// before the int cast rounds non-negative results to nearest: 1.5 inches at 96 dpi gives 144 +
	/// 0.5, cast to 144.
	/// </summary>
	public static int InchesToPixels(WorksheetCollection worksheets, double inches)
	{
		return (int)(UnitConverter3.GetDpi() * inches + 0.5);
	}

	/// <summary>
	/// Computed in float, so the result carries float precision: 96 pixels at 96 dpi gives 72.
	/// </summary>
	public static double PixelsToPoints(WorksheetCollection worksheets, int pixels)
	{
		return (double)((float)pixels * 72f / UnitConverter3.GetDpi());
	}

	/// <summary>
	/// Rounds to nearest for non-negative input: 10 points at 96 dpi gives 13.33 + 0.5, cast to 13.
	/// </summary>
	public static int PointsToPixels(WorksheetCollection worksheets, double points)
	{
		return (int)((double)UnitConverter3.GetDpi() * points / 72.0 + 0.5);
	}

	/// <summary>
	/// Appends the unit that ParseLengthToPoints scales by 72/2.54, so the text reads back to the
	/// same point value; 72 points gives 2.54.
	/// </summary>
	public static string FormatPointsAsCentimeters(WorksheetCollection worksheets, double points)
	{
		return FormatDouble(points / 72.0 * 2.54) + StringTable.GetString(-301265325);
	}

	public static double CentimetersToPoints(WorksheetCollection worksheets, double centimeters)
	{
		return centimeters / 2.54 * 72.0;
	}

	/// <summary>
	/// The int cast truncates before the value is returned as a double: 1 unit at 96 dpi is 37.795,
	/// returned as 37.
	/// </summary>
	public static double CentimetersToPixels(WorksheetCollection worksheets, double centimeters)
	{
		return (int)((double)UnitConverter3.GetDpi() * centimeters / 2.54);
	}

	public static double CentimetersToInches(double centimeters)
	{
		return centimeters / 2.54;
	}

	public static double InchesToCentimeters(double inches)
	{
		return inches * 2.54;
	}

	public static string FormatRoundedNumber(double value)
	{
		return FormatDouble(Math.Round(value, 2));
	}

	/// <summary>
	/// Builds the key from the owning sheet's index, a table separator and the shape's index in the
	/// sheet; sheet 2 and shape 5 give 2, the separator, then 5.
	/// </summary>
	public static string GetChartShapeKey(ChartShape chartShape)
	{
		return NumberFormatter.FormatInt(chartShape.Worksheet.Index) + StringTable.GetString(-301353922) + NumberFormatter.FormatInt(chartShape.GetShapeIndex());
	}

	/// <summary>
	/// Maps each listed display format to a table keyword; any other value gets the fallback
	/// keyword that GetCellDataTypeName also uses.
	/// </summary>
	public static string FormatValueKindName(CellDisplayFormat format)
	{
		switch (format)
		{
		case CellDisplayFormat.Number:
			return StringTable.GetString(-301353526);
		case CellDisplayFormat.Currency:
			return StringTable.GetString(-301253504);
		case CellDisplayFormat.Time:
			return StringTable.GetString(-301406203);
		case CellDisplayFormat.Date:
			return StringTable.GetString(-301425420);
		case CellDisplayFormat.Percentage:
			return StringTable.GetString(-301334420);
		case CellDisplayFormat.Bool:
			return StringTable.GetString(-301284133);
		case CellDisplayFormat.Text:
			return StringTable.GetString(-301361690);
		default:
			return StringTable.GetString(-301244120);
		}
	}

	/// <summary>
	/// Each of the sixteen enum values 0 to 15 maps to one table keyword; any other value shares
	/// the fallback keyword above.
	/// </summary>
	public static string GetCellDataTypeName(CellDataType dataType)
	{
		switch (dataType)
		{
		case (CellDataType)0:
			return StringTable.GetString(-301361690);
		case (CellDataType)1:
			return StringTable.GetString(-301305274);
		case (CellDataType)2:
			return StringTable.GetString(-301304908);
		case (CellDataType)3:
			return StringTable.GetString(-301305148);
		case (CellDataType)4:
			return StringTable.GetString(-301353526);
		case (CellDataType)5:
			return StringTable.GetString(-301242048);
		case (CellDataType)6:
			return StringTable.GetString(-301304929);
		case (CellDataType)7:
			return StringTable.GetString(-301305225);
		case (CellDataType)8:
			return StringTable.GetString(-301452498);
		case (CellDataType)9:
			return StringTable.GetString(-301305335);
		case (CellDataType)10:
			return StringTable.GetString(-301305339);
		case (CellDataType)11:
			return StringTable.GetString(-301305260);
		case (CellDataType)12:
			return StringTable.GetString(-301305137);
		case (CellDataType)13:
			return StringTable.GetString(-301305320);
		case (CellDataType)14:
			return StringTable.GetString(-301305245);
		case (CellDataType)15:
			return StringTable.GetString(-301305304);
		default:
			return StringTable.GetString(-301244120);
		}
	}

	/// <summary>
	/// Only three keywords are recognised; null and anything else give OutsideEnd, the same result
	/// as the second keyword.
	/// </summary>
	public static LabelPositionType ParseLabelPosition(string value)
	{
		if (value == StringTable.GetString(-301417452))
		{
			return LabelPositionType.Center;
		}
		if (value == StringTable.GetString(-301304953))
		{
			return LabelPositionType.OutsideEnd;
		}
		if (value == StringTable.GetString(-301304940))
		{
			return LabelPositionType.InsideEnd;
		}
		return LabelPositionType.OutsideEnd;
	}

	/// <summary>
	/// Three different keywords all give NextToAxis and one gives Low; null and anything else give
	/// None.
	/// </summary>
	internal static TickLabelPositionType ParseTickLabelPosition(string value)
	{
		if (value == StringTable.GetString(-301304866) || value == StringTable.GetString(-301304847) || value == StringTable.GetString(-301307193))
		{
			return TickLabelPositionType.NextToAxis;
		}
		if (value == StringTable.GetString(-301307349))
		{
			return TickLabelPositionType.Low;
		}
		return TickLabelPositionType.None;
	}

	/// <summary>
	/// Builds a System.Drawing.Drawing2D Matrix from a list of functions written as
	/// name(arguments), applying them in the order listed. Matrix methods prepend by default, so
	/// the first function in the text is the outermost and the last acts on points first. Lengths
	/// used for translation and for the rotation centre go through ConvertToPixels and are rounded
	/// to whole pixels. Null or empty text returns null, not an identity matrix.
	/// </summary>
	public static Matrix ParseTransformMatrix(ShapeGeometry5 geometry, string transform, float dpi)
	{
		if (string.IsNullOrEmpty(transform))
		{
			return null;
		}
		Matrix matrix = new Matrix();
		// Splitting on ')' leaves one name(args piece per function; empty pieces are skipped after
		// trimming.
		string[] operations = transform.Split(new char[]
		{
			')'
		});
		foreach (string operation in operations)
		{
			string trimmed = operation.Trim();
			if (trimmed.Length != 0)
			{
				string[] nameAndArgs = trimmed.Split(new char[]
				{
					'('
				});
				// A piece that does not split into exactly two parts on '(' is ignored.
				if (nameAndArgs.Length == 2)
				{
					// Arguments are split on single spaces, and the name is trimmed and
					// lower-cased, so name matching ignores case.
					string[] args = nameAndArgs[1].Split(new char[]
					{
						' '
					});
					string name = nameAndArgs[0].Trim().ToLower();
					if (!(name == StringTable.GetString(-301304882)))
					{
						if (name == StringTable.GetString(-301305026))
						{
							float angle = -(float)AngleConverter.ToDegrees((float)NumberFormatter.ParseDouble(args[0]));
							if (geometry != null)
							{
								geometry.LineWidth = angle;
							}
							// Only the three-argument form changes the matrix: it moves the given
							// centre to the origin, rotates by the negated angle from
							// AngleConverter.ToDegrees, and moves back. Example: a centre of (10,
							// 20) pixels gives Translate(10, 20), Rotate, Translate(-10, -20).
							if (args.Length == 3)
							{
								float centerX = ConvertToPixels((double)dpi, args[1]);
								float centerY = ConvertToPixels((double)dpi, args[2]);
								matrix.Translate(centerX, centerY);
								matrix.Rotate(angle);
								matrix.Translate(-centerX, -centerY);
							}
						}
						else if (name == StringTable.GetString(-301305047))
						{
							if (args.Length == 2)
							{
								// Scale factors are plain numbers and are used as they stand.
								float scaleX = (float)NumberFormatter.ParseDouble(args[0]);
								float scaleY = (float)NumberFormatter.ParseDouble(args[1]);
								matrix.Scale(scaleX, scaleY);
							}
							else
							{
								float scale = (float)NumberFormatter.ParseDouble(args[0]);
								matrix.Scale(scale, scale);
							}
						}
						else if (name == StringTable.GetString(-301305051))
						{
							// The shear factor is the negated tangent of the argument read in
							// degrees; 45 gives -tan(45°) = -1 along x. The next branch does the
							// same along y.
							matrix.Shear(-(float)Math.Tan((double)NumberFormatter.ParseDouble(args[0]) * Math.PI / 180.0), 0f);
						}
						else if (name == StringTable.GetString(-301305071))
						{
							matrix.Shear(0f, -(float)Math.Tan((double)NumberFormatter.ParseDouble(args[0]) * Math.PI / 180.0));
						}
						else if (name == StringTable.GetString(-301305075) && args.Length >= 6)
						{
							// Six values become a Matrix whose first four form the linear part and
							// last two the offset; with fewer than six arguments the function is
							// skipped.
							matrix.Multiply(new Matrix((float)NumberFormatter.ParseDouble(args[0]), (float)NumberFormatter.ParseDouble(args[1]), (float)NumberFormatter.ParseDouble(args[2]), (float)NumberFormatter.ParseDouble(args[3]), (float)NumberFormatter.ParseDouble(args[4]), (float)NumberFormatter.ParseDouble(args[5])));
						}
					}
					else if (args.Length == 2)
					{
						// Both offsets are converted from length text to rounded pixels; with one
						// argument only x moves and y stays 0.
						float offsetX = ConvertToPixels((double)dpi, args[0]);
						float offsetY = ConvertToPixels((double)dpi, args[1]);
						matrix.Translate(offsetX, offsetY);
					}
					else
					{
						matrix.Translate((float)ConvertToPixels((double)dpi, args[0]), 0f);
					}
				}
			}
		}
		return matrix;
	}

	/// <summary>
	/// Standard 3×3 product, result[i, j] = Σ left[i, k] × right[k, j]; order matters, since left ×
	/// right generally differs from right × left. Both inputs must be at least 3×3 or indexing
	/// throws IndexOutOfRangeException.
	/// </summary>
	internal static double[,] MultiplyMatrix3x3(double[,] left, double[,] right)
	{
		const int rows = 3;
		var columns = 3;
		const int inner = 3;
		var result = new double[rows, columns];
		for (int i = 0; i < rows; i++)
		{
			for (int j = 0; j < columns; j++)
			{
				double sum = 0.0;
				for (int k = 0; k < inner; k++)
				{
					sum += left[i, k] * right[k, j];
				}
				result[i, j] = sum;
			}
		}
		return result;
	}

	/// <summary>
	/// Applies the affine part of transform, its first two rows, to the point in point[0, 0] and
	/// point[0, 1]; the third row is not read. The result repeats the new x, y in both rows, the
	/// layout FillRowPair writes. Example: an identity with offsets 5 and 7 in column 2 moves (1,
	/// 2) to (6, 9).
	/// </summary>
	internal static double[,] TransformPoint(double[,] point, double[,] transform)
	{
		double x = transform[0, 0] * point[0, 0] + transform[0, 1] * point[0, 1] + transform[0, 2];
		double y = transform[1, 0] * point[0, 0] + transform[1, 1] * point[0, 1] + transform[1, 2];
		return new double[,]
		{
			{
				x,
				y
			},
			{
				x,
				y
			}
		};
	}

	/// <summary>
	/// Writes x, y into both rows so the pair matches what TransformPoint returns; the array is
	/// filled in place and must already be at least 2×2.
	/// </summary>
	internal static void FillRowPair(ref double[,] pair, double x, double y)
	{
		pair[0, 0] = x;
		pair[0, 1] = y;
		pair[1, 0] = x;
		pair[1, 1] = y;
	}

	internal static double Hypotenuse(double x, double y)
	{
		return Math.Sqrt(x * x + y * y);
	}

	/// <summary>
	/// Computes value × multiplier / divisor rounded half away from zero for a positive divisor, by
	/// adding or subtracting half the divisor before C#'s truncating division. Example: 10 × 1 / 4
	/// gives (10 + 2) / 4 = 3 for 2.5, and -10 gives (-10 - 2) / 4 = -3. A zero divisor throws
	/// CellsException; in a default unchecked context a product beyond the long range wraps instead
	/// of failing.
	/// </summary>
	internal static long MultiplyDivideRounded(long value, long multiplier, long divisor)
	{
		if (divisor == 0.0)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301304968));
		}
		long result;
		if (value >= 0L)
		{
			result = (value * multiplier + divisor / 2L) / divisor;
		}
		else
		{
			result = (value * multiplier - divisor / 2L) / divisor;
		}
		return result;
	}

	/// <summary>
	/// Only single-character inputs can match; the seven operator and punctuation characters each
	/// map to a fixed FormulaToken value, and any other input, longer text included, gives value 0.
	/// </summary>
	internal static FormulaToken ParseFormulaToken(string token)
	{
		if (token.Length != 1)
		{
			return (FormulaToken)0;
		}
		switch (token[0])
		{
		case '(':
			return (FormulaToken)5;
		case ')':
			return (FormulaToken)6;
		case '*':
			return (FormulaToken)3;
		case '+':
			return (FormulaToken)1;
		case ',':
			return (FormulaToken)7;
		case '-':
			return (FormulaToken)2;
		case '/':
			return (FormulaToken)4;
		}
		return (FormulaToken)0;
	}

	/// <summary>
	/// Uses an absolute tolerance of 0.001 that is not scaled by magnitude, so 1.0005 and 1.0
	/// compare equal but 1000.002 and 1000.0 do not.
	/// </summary>
	internal static bool AlmostEqual(float first, float second)
	{
		return Math.Abs(first - second) < 0.001;
	}
}
