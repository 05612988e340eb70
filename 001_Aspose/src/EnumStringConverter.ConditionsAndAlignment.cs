/*
 * Converts between Aspose.Cells enum values and the strings kept in StringTable, for
 * conditional-format types, vertical and horizontal text alignment, chart data-label positions,
 * time units, trendline types, error-bar display and error-bar types, and also classifies drawing
 * shapes as interactive controls. Each Name method turns an enum value into a string and throws
 * CellsException with InvalidData for values it does not handle. The matching Parse method reads a
 * string back with the same StringTable keys for most members, so writing a value and then reading
 * it returns the same value. Unknown input to a Parse method throws rather than returning a
 * default. None of the methods keep state between calls.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed partial class EnumStringConverter
{
	/// <summary>
	/// Returns true exactly when ParseFormatConditionType would return a value instead of throwing,
	/// because both methods branch on the same lengths and characters and compare against the same
	/// StringTable keys. Callers can use it to test a string before parsing it.
	/// </summary>
	internal static bool IsFormatConditionName(string value)
	{
		if (value != null)
		{
			int length = value.Length;
			// The length and one character only narrow the choice to a single candidate, and the
			// full string comparison decides the result. For example, a value of length 7 that
			// starts with 'i' is compared only with the IconSet key. This relies on each table
			// string having the length and character tested in its branch, otherwise it could
			// never match.
			switch (length)
			{
			case 10:
				switch (value[0])
				{
				case 'b':
					return value == StringTable.xjd(-301266953);
				case 'c':
					return value == StringTable.xjd(-301144631);
				case 'e':
					return value == StringTable.xjd(-301312242);
				case 't':
					return value == StringTable.xjd(-301144283);
				}
				break;
			case 7:
				switch (value[0])
				{
				case 'd':
					return value == StringTable.xjd(-301144880);
				case 'i':
					return value == StringTable.xjd(-301109079);
				}
				break;
			case 12:
				switch (value[0])
				{
				case 'a':
					return value == StringTable.xjd(-301144319);
				case 'c':
					return value == StringTable.xjd(-301267044);
				case 'u':
					return value == StringTable.xjd(-301187534);
				}
				break;
			case 14:
				// Strings of length 14 are told apart by their ninth character (index 8) rather
				// than the first, so 'B' leads to the ContainsBlanks key and 'E' leads to the
				// ContainsErrors key.
				switch (value[8])
				{
				case 'B':
					return value == StringTable.xjd(-301187545);
				case 'E':
					return value == StringTable.xjd(-301187574);
				}
				break;
			case 15:
				switch (value[0])
				{
				case 'd':
					return value == StringTable.xjd(-301187459);
				case 'n':
					return value == StringTable.xjd(-301187481);
				}
				break;
			case 17:
				// Strings of length 17 are told apart by index 11, which leads either to the
				// NotContainsBlanks key or to the NotContainsErrors key.
				switch (value[11])
				{
				case 'B':
					return value == StringTable.xjd(-301187511);
				case 'E':
					return value == StringTable.xjd(-301187151);
				}
				break;
			// Each of lengths 6, 8 and 5 has only one candidate, so no character test is needed
			// before the full comparison.
			case 6:
				return value == StringTable.xjd(-301192131);
			case 8:
				return value == StringTable.xjd(-301266970);
			case 5:
				return value == StringTable.xjd(-301142152);
			}
		}
		// Reached for null, for a length with no branch, or for a tested character with no case.
		// For example, a 10-character value starting with 'x' breaks out of the inner switch and
		// ends here.
		return false;
	}

	/// <summary>
	/// Uses the same length and character dispatch as IsFormatConditionName, but returns the
	/// matching FormatConditionType instead of a bool. When the full comparison fails inside a
	/// branch, control breaks out and falls through to the throw below.
	/// </summary>
	internal static Aspose.Cells.FormatConditionType ParseFormatConditionType(string value)
	{
		if (value != null)
		{
			int length = value.Length;
			switch (length)
			{
			case 10:
				switch (value[0])
				{
				case 'b':
					if (value == StringTable.xjd(-301266953))
					{
						return Aspose.Cells.FormatConditionType.BeginsWith;
					}
					break;
				case 'c':
					if (value == StringTable.xjd(-301144631))
					{
						return Aspose.Cells.FormatConditionType.ColorScale;
					}
					break;
				case 'e':
					if (value == StringTable.xjd(-301312242))
					{
						return Aspose.Cells.FormatConditionType.Expression;
					}
					break;
				case 't':
					if (value == StringTable.xjd(-301144283))
					{
						return Aspose.Cells.FormatConditionType.TimePeriod;
					}
					break;
				}
				break;
			case 7:
				switch (value[0])
				{
				case 'd':
					if (value == StringTable.xjd(-301144880))
					{
						return Aspose.Cells.FormatConditionType.DataBar;
					}
					break;
				case 'i':
					if (value == StringTable.xjd(-301109079))
					{
						return Aspose.Cells.FormatConditionType.IconSet;
					}
					break;
				}
				break;
			case 12:
				switch (value[0])
				{
				case 'a':
					if (value == StringTable.xjd(-301144319))
					{
						return Aspose.Cells.FormatConditionType.AboveAverage;
					}
					break;
				case 'c':
					if (value == StringTable.xjd(-301267044))
					{
						return Aspose.Cells.FormatConditionType.ContainsText;
					}
					break;
				case 'u':
					if (value == StringTable.xjd(-301187534))
					{
						return Aspose.Cells.FormatConditionType.UniqueValues;
					}
					break;
				}
				break;
			case 14:
				switch (value[8])
				{
				case 'B':
					if (value == StringTable.xjd(-301187545))
					{
						return Aspose.Cells.FormatConditionType.ContainsBlanks;
					}
					break;
				case 'E':
					if (value == StringTable.xjd(-301187574))
					{
						return Aspose.Cells.FormatConditionType.ContainsErrors;
					}
					break;
				}
				break;
			case 15:
				switch (value[0])
				{
				case 'd':
					if (value == StringTable.xjd(-301187459))
					{
						return Aspose.Cells.FormatConditionType.DuplicateValues;
					}
					break;
				case 'n':
					if (value == StringTable.xjd(-301187481))
					{
						return Aspose.Cells.FormatConditionType.NotContainsText;
					}
					break;
				}
				break;
			case 17:
				switch (value[11])
				{
				case 'B':
					if (value == StringTable.xjd(-301187511))
					{
						return Aspose.Cells.FormatConditionType.NotContainsBlanks;
					}
					break;
				case 'E':
					if (value == StringTable.xjd(-301187151))
					{
						return Aspose.Cells.FormatConditionType.NotContainsErrors;
					}
					break;
				}
				break;
			case 6:
				if (value == StringTable.xjd(-301192131))
				{
					return Aspose.Cells.FormatConditionType.CellValue;
				}
				break;
			case 8:
				if (value == StringTable.xjd(-301266970))
				{
					return Aspose.Cells.FormatConditionType.EndsWith;
				}
				break;
			case 5:
				if (value == StringTable.xjd(-301142152))
				{
					return Aspose.Cells.FormatConditionType.Top10;
				}
				break;
			}
		}
		// Null, empty or unrecognised strings all end here as a CellsException with InvalidData,
		// never as a default enum value.
		throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301088909));
	}

	/// <summary>
	/// Inverse of ParseFormatConditionType: every enum member handled here returns the same key
	/// that the parser compares against, so a returned name parses back to the same type.
	/// </summary>
	internal static string FormatConditionTypeName(Aspose.Cells.FormatConditionType type)
	{
		switch (type)
		{
		case Aspose.Cells.FormatConditionType.CellValue:
			return StringTable.xjd(-301192131);
		case Aspose.Cells.FormatConditionType.Expression:
			return StringTable.xjd(-301312242);
		case Aspose.Cells.FormatConditionType.ColorScale:
			return StringTable.xjd(-301144631);
		case Aspose.Cells.FormatConditionType.DataBar:
			return StringTable.xjd(-301144880);
		case Aspose.Cells.FormatConditionType.IconSet:
			return StringTable.xjd(-301109079);
		case Aspose.Cells.FormatConditionType.AboveAverage:
			return StringTable.xjd(-301144319);
		case Aspose.Cells.FormatConditionType.BeginsWith:
			return StringTable.xjd(-301266953);
		case Aspose.Cells.FormatConditionType.ContainsBlanks:
			return StringTable.xjd(-301187545);
		case Aspose.Cells.FormatConditionType.ContainsErrors:
			return StringTable.xjd(-301187574);
		case Aspose.Cells.FormatConditionType.ContainsText:
			return StringTable.xjd(-301267044);
		case Aspose.Cells.FormatConditionType.DuplicateValues:
			return StringTable.xjd(-301187459);
		case Aspose.Cells.FormatConditionType.EndsWith:
			return StringTable.xjd(-301266970);
		case Aspose.Cells.FormatConditionType.NotContainsBlanks:
			return StringTable.xjd(-301187511);
		case Aspose.Cells.FormatConditionType.NotContainsErrors:
			return StringTable.xjd(-301187151);
		case Aspose.Cells.FormatConditionType.NotContainsText:
			return StringTable.xjd(-301187481);
		case Aspose.Cells.FormatConditionType.TimePeriod:
			return StringTable.xjd(-301144283);
		case Aspose.Cells.FormatConditionType.Top10:
			return StringTable.xjd(-301142152);
		case Aspose.Cells.FormatConditionType.UniqueValues:
			return StringTable.xjd(-301187534);
		default:
			// Any FormatConditionType not listed above, including a value cast from an
			// out-of-range integer, throws instead of returning null.
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301088946));
		}
	}

	/// <summary>
	/// Accesses shape.MsoDrawingType directly, so a null shape raises NullReferenceException.
	/// Buttons, check boxes, radio buttons, labels, dialog boxes, spinners, scroll bars, list boxes
	/// and group boxes always count as controls, while every other drawing type except ComboBox
	/// does not.
	/// </summary>
	internal static bool IsInteractiveControl(Shape shape)
	{
		switch (shape.MsoDrawingType)
		{
		case Aspose.Cells.Drawing.MsoDrawingType.Button:
		case Aspose.Cells.Drawing.MsoDrawingType.CheckBox:
		case Aspose.Cells.Drawing.MsoDrawingType.RadioButton:
		case Aspose.Cells.Drawing.MsoDrawingType.Label:
		case Aspose.Cells.Drawing.MsoDrawingType.DialogBox:
		case Aspose.Cells.Drawing.MsoDrawingType.Spinner:
		case Aspose.Cells.Drawing.MsoDrawingType.ScrollBar:
		case Aspose.Cells.Drawing.MsoDrawingType.ListBox:
		case Aspose.Cells.Drawing.MsoDrawingType.GroupBox:
			return true;
		case Aspose.Cells.Drawing.MsoDrawingType.ComboBox:
			// A ComboBox counts as a control unless cejh() is true and cdjb() returns an
			// AutoFilter, a Validation or a PivotTable, in which case it does not count. The cast
			// to ComboBox is valid because this branch is reached only when MsoDrawingType is
			// ComboBox.
			if (shape.cejh())
			{
				Aspose.Cells.Drawing.ComboBox comboBox = (Aspose.Cells.Drawing.ComboBox)shape;
				if (comboBox.cdjb() is Aspose.Cells.AutoFilter || comboBox.cdjb() is Aspose.Cells.Validation || comboBox.cdjb() is Aspose.Cells.Pivot.PivotTable)
				{
					return false;
				}
			}
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Covers only Bottom, Center, Distributed, Justify and Top. Horizontal-only values such as
	/// Left or Right throw here. Center, Distributed and Justify use the same keys as
	/// HorizontalAlignmentName.
	/// </summary>
	internal static string VerticalAlignmentName(TextAlignmentType alignment)
	{
		switch (alignment)
		{
		case Aspose.Cells.TextAlignmentType.Bottom:
			return StringTable.xjd(-301371544);
		case Aspose.Cells.TextAlignmentType.Center:
			return StringTable.xjd(-301432547);
		case Aspose.Cells.TextAlignmentType.Distributed:
			return StringTable.xjd(-301432453);
		case Aspose.Cells.TextAlignmentType.Justify:
			return StringTable.xjd(-301432464);
		case Aspose.Cells.TextAlignmentType.Top:
			return StringTable.xjd(-301371552);
		default:
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301302439));
		}
	}

	internal static Aspose.Cells.TextAlignmentType ParseVerticalAlignment(string value)
	{
		// The Bottom key is tested first and returns at once. The remaining keys are tried in
		// order. A null value fails every string == test and reaches the throw.
		if (!(value == StringTable.xjd(-301371544)))
		{
			if (value == StringTable.xjd(-301432547))
			{
				return Aspose.Cells.TextAlignmentType.Center;
			}
			if (value == StringTable.xjd(-301432453))
			{
				return Aspose.Cells.TextAlignmentType.Distributed;
			}
			if (value == StringTable.xjd(-301432464))
			{
				return Aspose.Cells.TextAlignmentType.Justify;
			}
			if (value == StringTable.xjd(-301371552))
			{
				return Aspose.Cells.TextAlignmentType.Top;
			}
		}
		else
		{
			return Aspose.Cells.TextAlignmentType.Bottom;
		}
		throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301187175));
	}

	/// <summary>
	/// Covers Right, Center, Distributed, Justify, Left, ThaiDistributed and JustifiedLow. Top and
	/// Bottom are vertical-only and throw.
	/// </summary>
	internal static string HorizontalAlignmentName(TextAlignmentType alignment)
	{
		switch (alignment)
		{
		case Aspose.Cells.TextAlignmentType.Right:
			return StringTable.xjd(-301432573);
		case Aspose.Cells.TextAlignmentType.Center:
			return StringTable.xjd(-301432547);
		case Aspose.Cells.TextAlignmentType.Distributed:
			return StringTable.xjd(-301432453);
		case Aspose.Cells.TextAlignmentType.Justify:
			return StringTable.xjd(-301432464);
		case Aspose.Cells.TextAlignmentType.Left:
			return StringTable.xjd(-301432565);
		case Aspose.Cells.TextAlignmentType.ThaiDistributed:
			return StringTable.xjd(-301187088);
		case Aspose.Cells.TextAlignmentType.JustifiedLow:
			return StringTable.xjd(-301432467);
		default:
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301302439));
		}
	}

	internal static Aspose.Cells.TextAlignmentType ParseHorizontalAlignment(string value)
	{
		if (value != null)
		{
			int length = value.Length;
			switch (length)
			{
			// A one-character value is mapped from its character alone with no full comparison, so
			// "r" gives Right and "l" gives Left. Any other single character breaks out and
			// throws.
			case 1:
				switch (value[0])
				{
				case 'r':
					return Aspose.Cells.TextAlignmentType.Right;
				case 'l':
					return Aspose.Cells.TextAlignmentType.Left;
				}
				break;
			case 4:
				switch (value[0])
				{
				case 'd':
					if (value == StringTable.xjd(-301432453))
					{
						return Aspose.Cells.TextAlignmentType.Distributed;
					}
					break;
				case 'j':
					if (value == StringTable.xjd(-301432464))
					{
						return Aspose.Cells.TextAlignmentType.Justify;
					}
					break;
				}
				break;
			case 3:
				if (value == StringTable.xjd(-301432547))
				{
					return Aspose.Cells.TextAlignmentType.Center;
				}
				break;
			case 7:
				if (value == StringTable.xjd(-301432467))
				{
					return Aspose.Cells.TextAlignmentType.JustifiedLow;
				}
				break;
			case 8:
				if (value == StringTable.xjd(-301187088))
				{
					return Aspose.Cells.TextAlignmentType.ThaiDistributed;
				}
				break;
			}
		}
		// Reached for null, for unmatched lengths such as 2, 5 or 6, and for failed comparisons
		// inside a branch.
		throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301187103));
	}

	/// <summary>
	/// The returned name depends on the chart family as well as the position. The same position can
	/// be named in one family and return null in another, for example BestFit is named only for pie
	/// or sunburst charts.
	/// </summary>
	internal static string LabelPositionName(Aspose.Cells.Charts.LabelPositionType position, Aspose.Cells.Charts.ChartType chartType)
	{
		// The helper tests run in this order, so a chart type accepted by more than one helper
		// gets the names of the first matching family.
		if (ChartTypeHelper.IsPieOrSunburst(chartType))
		{
			switch (position)
			{
			case Aspose.Cells.Charts.LabelPositionType.InsideEnd:
				return StringTable.xjd(-301187267);
			case Aspose.Cells.Charts.LabelPositionType.OutsideEnd:
				return StringTable.xjd(-301187287);
			case Aspose.Cells.Charts.LabelPositionType.BestFit:
				return StringTable.xjd(-301144382);
			case Aspose.Cells.Charts.LabelPositionType.Center:
				return StringTable.xjd(-301432547);
			}
			// Positions that this family does not support return null rather than throwing, unlike
			// the other Name methods, so callers must check for null.
			return null;
		}
		if (ChartTypeHelper.IsBarOrColumn(chartType) || ChartTypeHelper.IsStock(chartType))
		{
			switch (position)
			{
			case Aspose.Cells.Charts.LabelPositionType.InsideBase:
				return StringTable.xjd(-301187292);
			case Aspose.Cells.Charts.LabelPositionType.InsideEnd:
				return StringTable.xjd(-301187267);
			case Aspose.Cells.Charts.LabelPositionType.OutsideEnd:
				return StringTable.xjd(-301187287);
			case Aspose.Cells.Charts.LabelPositionType.Center:
				return StringTable.xjd(-301432547);
			}
			return null;
		}
		// Line, scatter and bubble charts reuse the vertical-alignment keys: Above uses the Top
		// key and Below uses the Bottom key. Left and Right use the horizontal-alignment keys.
		if (ChartTypeHelper.IsLine(chartType) || ChartTypeHelper.IsScatter(chartType) || ChartTypeHelper.IsBubble(chartType))
		{
			switch (position)
			{
			case Aspose.Cells.Charts.LabelPositionType.Above:
				return StringTable.xjd(-301371552);
			case Aspose.Cells.Charts.LabelPositionType.Below:
				return StringTable.xjd(-301371544);
			case Aspose.Cells.Charts.LabelPositionType.Center:
				return StringTable.xjd(-301432547);
			case Aspose.Cells.Charts.LabelPositionType.Left:
				return StringTable.xjd(-301432565);
			case Aspose.Cells.Charts.LabelPositionType.Right:
				return StringTable.xjd(-301432573);
			}
			return null;
		}
		// Chart types outside the three families above have no named label positions.
		return null;
	}

	/// <summary>
	/// Reads the names written by LabelPositionName without needing the chart type.
	/// </summary>
	internal static LabelPositionType ParseLabelPosition(string value)
	{
		if (value != null)
		{
			int length = value.Length;
			switch (length)
			{
			case 6:
				switch (value[0])
				{
				case 'o':
					if (value == StringTable.xjd(-301187287))
					{
						return Aspose.Cells.Charts.LabelPositionType.OutsideEnd;
					}
					break;
				case 'i':
					if (value == StringTable.xjd(-301187292))
					{
						return Aspose.Cells.Charts.LabelPositionType.InsideBase;
					}
					break;
				}
				break;
			// A single character is mapped by itself with no full comparison: 't' gives Above, 'l'
			// gives Left, 'r' gives Right and 'b' gives Below.
			case 1:
				switch (value[0])
				{
				case 't':
					return Aspose.Cells.Charts.LabelPositionType.Above;
				case 'l':
					return Aspose.Cells.Charts.LabelPositionType.Left;
				case 'r':
					return Aspose.Cells.Charts.LabelPositionType.Right;
				case 'b':
					return Aspose.Cells.Charts.LabelPositionType.Below;
				}
				break;
			case 7:
				if (value == StringTable.xjd(-301144382))
				{
					return Aspose.Cells.Charts.LabelPositionType.BestFit;
				}
				break;
			case 3:
				if (value == StringTable.xjd(-301432547))
				{
					return Aspose.Cells.Charts.LabelPositionType.Center;
				}
				break;
			case 5:
				if (value == StringTable.xjd(-301187267))
				{
					return Aspose.Cells.Charts.LabelPositionType.InsideEnd;
				}
				break;
			}
		}
		// Null, unknown characters and failed comparisons all throw with InvalidData.
		throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301187305));
	}

	/// <summary>
	/// Handles only Months, Years and Days. Any other TimeUnit throws.
	/// </summary>
	internal static string TimeUnitName(Aspose.Cells.Charts.TimeUnit unit)
	{
		switch (unit)
		{
		case Aspose.Cells.Charts.TimeUnit.Months:
			return StringTable.xjd(-301163245);
		case Aspose.Cells.Charts.TimeUnit.Years:
			return StringTable.xjd(-301163072);
		case Aspose.Cells.Charts.TimeUnit.Days:
			return StringTable.xjd(-301163138);
		default:
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301187223));
		}
	}

	/// <summary>
	/// The Months key is tested first. Null or any unmatched string falls through to the throw.
	/// </summary>
	internal static Aspose.Cells.Charts.TimeUnit ParseTimeUnit(string value)
	{
		if (!(value == StringTable.xjd(-301163245)))
		{
			if (value == StringTable.xjd(-301163072))
			{
				return Aspose.Cells.Charts.TimeUnit.Years;
			}
			if (value == StringTable.xjd(-301163138))
			{
				return Aspose.Cells.Charts.TimeUnit.Days;
			}
		}
		else
		{
			return Aspose.Cells.Charts.TimeUnit.Months;
		}
		throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301187242));
	}

	/// <summary>
	/// Each of the six trendline types maps to its own key. Values outside these six throw.
	/// </summary>
	internal static string TrendlineTypeName(Aspose.Cells.Charts.TrendlineType type)
	{
		switch (type)
		{
		case Aspose.Cells.Charts.TrendlineType.Linear:
			return StringTable.xjd(-301237408);
		case Aspose.Cells.Charts.TrendlineType.Exponential:
			return StringTable.xjd(-301418291);
		case Aspose.Cells.Charts.TrendlineType.Logarithmic:
			return StringTable.xjd(-301418368);
		case Aspose.Cells.Charts.TrendlineType.MovingAverage:
			return StringTable.xjd(-301187916);
		case Aspose.Cells.Charts.TrendlineType.Polynomial:
			return StringTable.xjd(-301187932);
		case Aspose.Cells.Charts.TrendlineType.Power:
			return StringTable.xjd(-301187951);
		default:
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301187955));
		}
	}

	/// <summary>
	/// Tries the Linear key first and then the other five keys in order, so the first match wins.
	/// Anything else, including null, throws.
	/// </summary>
	internal static Aspose.Cells.Charts.TrendlineType ParseTrendlineType(string value)
	{
		if (!(value == StringTable.xjd(-301237408)))
		{
			if (value == StringTable.xjd(-301418291))
			{
				return Aspose.Cells.Charts.TrendlineType.Exponential;
			}
			if (value == StringTable.xjd(-301418368))
			{
				return Aspose.Cells.Charts.TrendlineType.Logarithmic;
			}
			if (value == StringTable.xjd(-301187916))
			{
				return Aspose.Cells.Charts.TrendlineType.MovingAverage;
			}
			if (value == StringTable.xjd(-301187932))
			{
				return Aspose.Cells.Charts.TrendlineType.Polynomial;
			}
			if (value == StringTable.xjd(-301187951))
			{
				return Aspose.Cells.Charts.TrendlineType.Power;
			}
		}
		else
		{
			return Aspose.Cells.Charts.TrendlineType.Linear;
		}
		throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301187859));
	}

	/// <summary>
	/// Only Both, Minus and Plus are named. Other display types throw.
	/// </summary>
	internal static string ErrorBarDisplayName(Aspose.Cells.Charts.ErrorBarDisplayType type)
	{
		switch (type)
		{
		case Aspose.Cells.Charts.ErrorBarDisplayType.Both:
			return StringTable.xjd(-301330729);
		case Aspose.Cells.Charts.ErrorBarDisplayType.Minus:
			return StringTable.xjd(-301141076);
		case Aspose.Cells.Charts.ErrorBarDisplayType.Plus:
			return StringTable.xjd(-301302263);
		default:
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301187898));
		}
	}

	/// <summary>
	/// Reverses ErrorBarDisplayName with the same three keys, starting with Both.
	/// </summary>
	internal static Aspose.Cells.Charts.ErrorBarDisplayType ParseErrorBarDisplay(string value)
	{
		if (!(value == StringTable.xjd(-301330729)))
		{
			if (value == StringTable.xjd(-301141076))
			{
				return Aspose.Cells.Charts.ErrorBarDisplayType.Minus;
			}
			if (value == StringTable.xjd(-301302263))
			{
				return Aspose.Cells.Charts.ErrorBarDisplayType.Plus;
			}
		}
		else
		{
			return Aspose.Cells.Charts.ErrorBarDisplayType.Both;
		}
		throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301188072));
	}

	/// <summary>
	/// Names the five error-bar types FixedValue, Percent, StDev, StError and Custom. Any other
	/// value throws.
	/// </summary>
	internal static string ErrorBarTypeName(Aspose.Cells.Charts.ErrorBarType type)
	{
		switch (type)
		{
		case Aspose.Cells.Charts.ErrorBarType.FixedValue:
			return StringTable.xjd(-301187989);
		case Aspose.Cells.Charts.ErrorBarType.Percent:
			return StringTable.xjd(-301334420);
		case Aspose.Cells.Charts.ErrorBarType.StDev:
			return StringTable.xjd(-301144229);
		case Aspose.Cells.Charts.ErrorBarType.StError:
			return StringTable.xjd(-301187996);
		case Aspose.Cells.Charts.ErrorBarType.Custom:
			return StringTable.xjd(-301188009);
		default:
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301188020));
		}
	}

	/// <summary>
	/// Reverses ErrorBarTypeName with the same keys, testing FixedValue first.
	/// </summary>
	internal static Aspose.Cells.Charts.ErrorBarType ParseErrorBarType(string value)
	{
		if (!(value == StringTable.xjd(-301187989)))
		{
			if (value == StringTable.xjd(-301334420))
			{
				return Aspose.Cells.Charts.ErrorBarType.Percent;
			}
			if (value == StringTable.xjd(-301144229))
			{
				return Aspose.Cells.Charts.ErrorBarType.StDev;
			}
			if (value == StringTable.xjd(-301187996))
			{
				return Aspose.Cells.Charts.ErrorBarType.StError;
			}
			if (value == StringTable.xjd(-301188009))
			{
				return Aspose.Cells.Charts.ErrorBarType.Custom;
			}
		}
		else
		{
			return Aspose.Cells.Charts.ErrorBarType.FixedValue;
		}
		throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301187667));
	}

	/// <summary>
	/// Both out parameters are assigned only on the non-throwing paths. Direction takes one of two
	/// keys, one shared by every column-like type and one by every bar-like type. Grouping takes
	/// one of four keys, chosen by whether the type is plain, 3D, stacked or 100% stacked.
	/// </summary>
	internal static void GetChartTypeNames(Aspose.Cells.Charts.ChartType chartType, out string direction, out string grouping)
	{
		// Worked case: ConicalBarStacked gets the bar direction key and the same grouping key as
		// ColumnStacked. Column3D gets the column direction key and a grouping key used by no
		// other group.
		switch (chartType)
		{
		case Aspose.Cells.Charts.ChartType.Column3D:
		case Aspose.Cells.Charts.ChartType.ConicalColumn3D:
		case Aspose.Cells.Charts.ChartType.CylindricalColumn3D:
		case Aspose.Cells.Charts.ChartType.PyramidColumn3D:
			direction = StringTable.xjd(-301207895);
			grouping = StringTable.xjd(-301253402);
			break;
		case Aspose.Cells.Charts.ChartType.Column:
		case Aspose.Cells.Charts.ChartType.Column3DClustered:
		case Aspose.Cells.Charts.ChartType.Cone:
		case Aspose.Cells.Charts.ChartType.Cylinder:
		case Aspose.Cells.Charts.ChartType.Pyramid:
			direction = StringTable.xjd(-301207895);
			grouping = StringTable.xjd(-301141367);
			break;
		case Aspose.Cells.Charts.ChartType.Column100PercentStacked:
		case Aspose.Cells.Charts.ChartType.Column3D100PercentStacked:
		case Aspose.Cells.Charts.ChartType.Cone100PercentStacked:
		case Aspose.Cells.Charts.ChartType.Cylinder100PercentStacked:
		case Aspose.Cells.Charts.ChartType.Pyramid100PercentStacked:
			direction = StringTable.xjd(-301207895);
			grouping = StringTable.xjd(-301103164);
			break;
		case Aspose.Cells.Charts.ChartType.Bar:
		case Aspose.Cells.Charts.ChartType.Bar3DClustered:
		case Aspose.Cells.Charts.ChartType.ConicalBar:
		case Aspose.Cells.Charts.ChartType.CylindricalBar:
		case Aspose.Cells.Charts.ChartType.PyramidBar:
			direction = StringTable.xjd(-301417154);
			grouping = StringTable.xjd(-301141367);
			break;
		case Aspose.Cells.Charts.ChartType.Bar100PercentStacked:
		case Aspose.Cells.Charts.ChartType.Bar3D100PercentStacked:
		case Aspose.Cells.Charts.ChartType.ConicalBar100PercentStacked:
		case Aspose.Cells.Charts.ChartType.CylindricalBar100PercentStacked:
		case Aspose.Cells.Charts.ChartType.PyramidBar100PercentStacked:
			direction = StringTable.xjd(-301417154);
			grouping = StringTable.xjd(-301103164);
			break;
		case Aspose.Cells.Charts.ChartType.ColumnStacked:
		case Aspose.Cells.Charts.ChartType.Column3DStacked:
		case Aspose.Cells.Charts.ChartType.ConeStacked:
		case Aspose.Cells.Charts.ChartType.CylinderStacked:
		case Aspose.Cells.Charts.ChartType.PyramidStacked:
			direction = StringTable.xjd(-301207895);
			grouping = StringTable.xjd(-301328096);
			break;
		case Aspose.Cells.Charts.ChartType.BarStacked:
		case Aspose.Cells.Charts.ChartType.Bar3DStacked:
		case Aspose.Cells.Charts.ChartType.ConicalBarStacked:
		case Aspose.Cells.Charts.ChartType.CylindricalBarStacked:
		case Aspose.Cells.Charts.ChartType.PyramidBarStacked:
			direction = StringTable.xjd(-301417154);
			grouping = StringTable.xjd(-301328096);
			break;
		// Any chart type outside these bar and column groups, such as a pie or line type, throws,
		// so the out values are never read in that case.
		default:
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301187705));
		}
	}
}
