/*
 * Converts between Aspose.Cells enumeration values and string keys, each fetched from
 * StringTable.xjd by a fixed integer key. The enums cover cell borders, alignment, validation
 * alerts, line-style codes, shape placement, line and dash styles, chart legends and axes, text
 * direction, line weight, underline and font alignment. Most enums have a Format method that maps
 * a member to its key string and a Parse method that compares input against the same keys, so a
 * formatted member reads back as itself unless two members share a key. On unmatched input, some
 * parsers throw CellsException with ExceptionType.InvalidData and others return a fixed default.
 * Every method is static and keeps no state, so the methods can be called in any order.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;

internal sealed partial class EnumStringConverter
{
	/// <summary>
	/// Switches first on the input's length and then, where several candidates share a length, on
	/// one character, so at most one key string is compared in full. There is no default border:
	/// null and every miss fall through to the exception at the end.
	/// </summary>
	internal static CellBorderType ParseBorderType(string value)
	{
		if (value != null)
		{
			int length = value.Length;
			switch (length)
			{
			case 6:
				// The six-character candidates are told apart by their third character. For
				// example, a six-character input whose value[2] is 't' is compared only with the
				// Dotted key, and if that comparison fails, the break leads to the throw.
				switch (value[2])
				{
				case 'd':
					if (value == StringTable.xjd(-301361020))
					{
						return CellBorderType.Medium;
					}
					break;
				case 's':
					if (value == StringTable.xjd(-301360926))
					{
						return CellBorderType.Dashed;
					}
					break;
				case 't':
					if (value == StringTable.xjd(-301360905))
					{
						return CellBorderType.Dotted;
					}
					break;
				case 'u':
					if (value == StringTable.xjd(-301365089))
					{
						return CellBorderType.Double;
					}
					break;
				}
				break;
			case 4:
				// The three four-character candidates are told apart by their first character.
				switch (value[0])
				{
				case 'h':
					if (value == StringTable.xjd(-301361006))
					{
						return CellBorderType.Hair;
					}
					break;
				case 'n':
					if (value == StringTable.xjd(-301365065))
					{
						return CellBorderType.None;
					}
					break;
				case 't':
					if (value == StringTable.xjd(-301361009))
					{
						return CellBorderType.Thin;
					}
					break;
				}
				break;
			case 7:
				if (value == StringTable.xjd(-301360951))
				{
					return CellBorderType.DashDot;
				}
				break;
			case 10:
				if (value == StringTable.xjd(-301361093))
				{
					return CellBorderType.DashDotDot;
				}
				break;
			case 12:
				// The two twelve-character candidates are told apart by their first character,
				// either 'm' or 's'.
				switch (value[0])
				{
				case 'm':
					if (value == StringTable.xjd(-301361110))
					{
						return CellBorderType.MediumDashed;
					}
					break;
				case 's':
					if (value == StringTable.xjd(-301361121))
					{
						return CellBorderType.SlantedDashDot;
					}
					break;
				}
				break;
			case 13:
				if (value == StringTable.xjd(-301361140))
				{
					return CellBorderType.MediumDashDot;
				}
				break;
			case 16:
				if (value == StringTable.xjd(-301361040))
				{
					return CellBorderType.MediumDashDotDot;
				}
				break;
			case 5:
				if (value == StringTable.xjd(-301360931))
				{
					return CellBorderType.Thick;
				}
				break;
			}
		}
		// Reached for null, for a length with no case, or when the length and character matched
		// but the full comparison did not.
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301193491));
	}

	/// <summary>
	/// Maps the nine listed horizontal alignment members to their keys. Any other TextAlignmentType
	/// value, such as Bottom, reaches the default branch and throws.
	/// </summary>
	internal static string FormatTextAlignment(TextAlignmentType value)
	{
		switch (value)
		{
		case TextAlignmentType.General:
			return StringTable.xjd(-301253118);
		case TextAlignmentType.Top:
			return StringTable.xjd(-301364578);
		case TextAlignmentType.Left:
			return StringTable.xjd(-301364575);
		case TextAlignmentType.Center:
			return StringTable.xjd(-301417452);
		case TextAlignmentType.Right:
			return StringTable.xjd(-301364588);
		case TextAlignmentType.Fill:
			return StringTable.xjd(-301252996);
		case TextAlignmentType.Justify:
			return StringTable.xjd(-301253104);
		case TextAlignmentType.CenterAcross:
			return StringTable.xjd(-301360358);
		case TextAlignmentType.Distributed:
			return StringTable.xjd(-301253086);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301193669));
		}
	}

	/// <summary>
	/// Uses the same length-then-first-character dispatch as ParseBorderType, but does not throw:
	/// null, any unlisted length and any failed comparison all end at the General return below.
	/// </summary>
	internal static TextAlignmentType ParseTextAlignment(string value)
	{
		if (value != null)
		{
			int length = value.Length;
			switch (length)
			{
			case 4:
				// Both four-character candidates are separated by their first character, 'f' or
				// 'l'.
				switch (value[0])
				{
				case 'f':
					if (value == StringTable.xjd(-301252996))
					{
						return TextAlignmentType.Fill;
					}
					break;
				case 'l':
					if (value == StringTable.xjd(-301364575))
					{
						return TextAlignmentType.Left;
					}
					break;
				}
				break;
			case 5:
				if (value == StringTable.xjd(-301364588))
				{
					return TextAlignmentType.Right;
				}
				break;
			case 6:
				if (value == StringTable.xjd(-301417452))
				{
					return TextAlignmentType.Center;
				}
				break;
			case 7:
				switch (value[0])
				{
				case 'g':
					if (value == StringTable.xjd(-301253118))
					{
						return TextAlignmentType.General;
					}
					break;
				case 'j':
					if (value == StringTable.xjd(-301253104))
					{
						return TextAlignmentType.Justify;
					}
					break;
				}
				break;
			case 11:
				if (value == StringTable.xjd(-301253086))
				{
					return TextAlignmentType.Distributed;
				}
				break;
			case 16:
				if (value == StringTable.xjd(-301360358))
				{
					return TextAlignmentType.CenterAcross;
				}
				break;
			}
		}
		// The fallback for null and for every unrecognised string.
		return TextAlignmentType.General;
	}

	/// <summary>
	/// Left, Top, Center, Justify and Distributed use the same key numbers here as in
	/// FormatTextAlignment, so these members produce the same strings in both methods. Bottom is
	/// the only key that appears just in this method, and any member not listed throws.
	/// </summary>
	internal static string FormatVerticalAlignment(TextAlignmentType value)
	{
		switch (value)
		{
		case TextAlignmentType.Left:
			return StringTable.xjd(-301364575);
		case TextAlignmentType.Top:
			return StringTable.xjd(-301364578);
		case TextAlignmentType.Center:
			return StringTable.xjd(-301417452);
		case TextAlignmentType.Bottom:
			return StringTable.xjd(-301364608);
		case TextAlignmentType.Justify:
			return StringTable.xjd(-301253104);
		case TextAlignmentType.Distributed:
			return StringTable.xjd(-301253086);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301193706));
		}
	}

	/// <summary>
	/// Writes the result into style.VerticalAlignment instead of returning it. The string ==
	/// operator treats null as unequal, so null or any unmatched value leaves the style's current
	/// vertical alignment as it was.
	/// </summary>
	internal static void ApplyVerticalAlignment(Style style, string value)
	{
		if (value == StringTable.xjd(-301364578))
		{
			style.VerticalAlignment = TextAlignmentType.Top;
		}
		else if (value == StringTable.xjd(-301417452))
		{
			style.VerticalAlignment = TextAlignmentType.Center;
		}
		else if (value == StringTable.xjd(-301364608))
		{
			style.VerticalAlignment = TextAlignmentType.Bottom;
		}
		else if (value == StringTable.xjd(-301253104))
		{
			style.VerticalAlignment = TextAlignmentType.Justify;
		}
		else if (value == StringTable.xjd(-301253086))
		{
			style.VerticalAlignment = TextAlignmentType.Distributed;
		}
	}

	/// <summary>
	/// Compares with string equality, so null fails each test. Null and unknown strings both come
	/// back as Information, the same result as the first key.
	/// </summary>
	internal static ValidationAlertType ParseValidationAlert(string value)
	{
		if (value == StringTable.xjd(-301363962))
		{
			return ValidationAlertType.Information;
		}
		if (value == StringTable.xjd(-301363948))
		{
			return ValidationAlertType.Warning;
		}
		if (value == StringTable.xjd(-301363937))
		{
			return ValidationAlertType.Stop;
		}
		return ValidationAlertType.Information;
	}

	/// <summary>
	/// Returns DataValidationFlag members using the length-then-character dispatch of
	/// ParseBorderType. Lengths 2 and 3 have a single candidate, while lengths 8, 9, 10 and 12
	/// branch on the first character. Unknown or null input throws rather than defaulting.
	/// </summary>
	internal static DataValidationFlag ParseLineStyleCode(string value)
	{
		if (value != null)
		{
			int length = value.Length;
			switch (length)
			{
			case 2:
				if (value == StringTable.xjd(-301417433))
				{
					return DataValidationFlag.davg;
				}
				break;
			case 3:
				if (value == StringTable.xjd(-301417442))
				{
					return DataValidationFlag.hist;
				}
				break;
			case 8:
				// For length 8, the first character 'd' selects the dean key and 'h' selects the
				// hlow key.
				switch (value[0])
				{
				case 'd':
					if (value == StringTable.xjd(-301193661))
					{
						return DataValidationFlag.dean;
					}
					break;
				case 'h':
					if (value == StringTable.xjd(-301193284))
					{
						return DataValidationFlag.hlow;
					}
					break;
				}
				break;
			case 9:
				// Three nine-character candidates are split by the first character: 'f', 'h' or
				// 'n'.
				switch (value[0])
				{
				case 'f':
					if (value == StringTable.xjd(-301193629))
					{
						return DataValidationFlag.fusx;
					}
					break;
				case 'h':
					if (value == StringTable.xjd(-301193645))
					{
						return DataValidationFlag.hxbn;
					}
					break;
				case 'n':
					if (value == StringTable.xjd(-301159416))
					{
						return DataValidationFlag.box;
					}
					break;
				}
				break;
			case 10:
				switch (value[0])
				{
				case 'f':
					if (value == StringTable.xjd(-301193226))
					{
						return DataValidationFlag.fusy;
					}
					break;
				case 'h':
					if (value == StringTable.xjd(-301193337))
					{
						return DataValidationFlag.hupa;
					}
					break;
				}
				break;
			case 12:
				switch (value[0])
				{
				case 'f':
					if (value == StringTable.xjd(-301193299))
					{
						return DataValidationFlag.frbn;
					}
					break;
				case 'h':
					if (value == StringTable.xjd(-301193326))
					{
						return DataValidationFlag.hfrn;
					}
					break;
				}
				break;
			}
		}
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301193243));
	}

	/// <summary>
	/// The inverse of ParseLineStyleCode: each of the eleven members maps to the same key number
	/// its parse branch compares against, so formatting and then parsing returns the original
	/// member.
	/// </summary>
	internal static string FormatLineStyleCode(DataValidationFlag value)
	{
		switch (value)
		{
		case DataValidationFlag.hist:
			return StringTable.xjd(-301417442);
		case DataValidationFlag.davg:
			return StringTable.xjd(-301417433);
		case DataValidationFlag.box:
			return StringTable.xjd(-301159416);
		case DataValidationFlag.dean:
			return StringTable.xjd(-301193661);
		case DataValidationFlag.hlow:
			return StringTable.xjd(-301193284);
		case DataValidationFlag.frbn:
			return StringTable.xjd(-301193299);
		case DataValidationFlag.hfrn:
			return StringTable.xjd(-301193326);
		case DataValidationFlag.fusx:
			return StringTable.xjd(-301193629);
		case DataValidationFlag.hxbn:
			return StringTable.xjd(-301193645);
		case DataValidationFlag.fusy:
			return StringTable.xjd(-301193226);
		case DataValidationFlag.hupa:
			return StringTable.xjd(-301193337);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301193416));
		}
	}

	/// <summary>
	/// Only the three listed placements have keys, and any other PlacementType value throws.
	/// </summary>
	internal static string FormatPlacement(PlacementType value)
	{
		switch (value)
		{
		case PlacementType.FreeFloating:
			return StringTable.xjd(-301266083);
		case PlacementType.Move:
			return StringTable.xjd(-301153338);
		case PlacementType.MoveAndSize:
			return StringTable.xjd(-301193434);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301193456));
		}
	}

	/// <summary>
	/// Null and unmatched strings return MoveAndSize, so parsing here never throws.
	/// </summary>
	internal static PlacementType ParsePlacement(string value)
	{
		if (value == StringTable.xjd(-301266083))
		{
			return PlacementType.FreeFloating;
		}
		if (value == StringTable.xjd(-301153338))
		{
			return PlacementType.Move;
		}
		if (value == StringTable.xjd(-301193434))
		{
			return PlacementType.MoveAndSize;
		}
		return PlacementType.MoveAndSize;
	}

	/// <summary>
	/// This strict formatter throws for members outside the five listed. Its ThickThin and
	/// ThinThick keys match those ParseMsoLineStyle tests, but its ThinThin, ThickBetweenThin and
	/// Single keys use other key numbers. The ThinThin and Single key numbers are the ones
	/// FormatUnderline uses for Double and Single.
	/// </summary>
	internal static string FormatMsoLineStyle(MsoLineStyle value)
	{
		switch (value)
		{
		case MsoLineStyle.ThinThin:
			return StringTable.xjd(-301191912);
		case MsoLineStyle.ThickThin:
			return StringTable.xjd(-301191924);
		case MsoLineStyle.ThinThick:
			return StringTable.xjd(-301191812);
		case MsoLineStyle.ThickBetweenThin:
			return StringTable.xjd(-301191828);
		case MsoLineStyle.Single:
			return StringTable.xjd(-301191914);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301193360));
		}
	}

	/// <summary>
	/// Uses exactly the five keys ParseMsoLineStyle tests, so its output parses back to the same
	/// member. Any unlisted member is written with Single's key instead of throwing.
	/// </summary>
	internal static string FormatMsoLineStyleLenient(MsoLineStyle value)
	{
		switch (value)
		{
		case MsoLineStyle.ThinThin:
			return StringTable.xjd(-301193391);
		case MsoLineStyle.ThickThin:
			return StringTable.xjd(-301191924);
		case MsoLineStyle.ThinThick:
			return StringTable.xjd(-301191812);
		case MsoLineStyle.ThickBetweenThin:
			return StringTable.xjd(-301193406);
		case MsoLineStyle.Single:
			return StringTable.xjd(-301365076);
		default:
			return StringTable.xjd(-301365076);
		}
	}

	/// <summary>
	/// Null and unmatched strings map to Single, the same result as an explicit match of the Single
	/// key.
	/// </summary>
	internal static MsoLineStyle ParseMsoLineStyle(string value)
	{
		if (value == StringTable.xjd(-301193391))
		{
			return MsoLineStyle.ThinThin;
		}
		if (value == StringTable.xjd(-301191924))
		{
			return MsoLineStyle.ThickThin;
		}
		if (value == StringTable.xjd(-301191812))
		{
			return MsoLineStyle.ThinThick;
		}
		if (value == StringTable.xjd(-301193406))
		{
			return MsoLineStyle.ThickBetweenThin;
		}
		if (value == StringTable.xjd(-301365076))
		{
			return MsoLineStyle.Single;
		}
		return MsoLineStyle.Single;
	}

	/// <summary>
	/// Formats the eight listed dash styles and throws for any other member.
	/// </summary>
	internal static string FormatLineDashStyle(MsoLineDashStyle value)
	{
		switch (value)
		{
		case MsoLineDashStyle.RoundDot:
			return StringTable.xjd(-301194508);
		case MsoLineDashStyle.SquareDot:
			return StringTable.xjd(-301194069);
		case MsoLineDashStyle.Dash:
			return StringTable.xjd(-301306572);
		case MsoLineDashStyle.DashDot:
			return StringTable.xjd(-301194085);
		case MsoLineDashStyle.DashLongDash:
			return StringTable.xjd(-301194091);
		case MsoLineDashStyle.DashLongDashDot:
			return StringTable.xjd(-301194106);
		case MsoLineDashStyle.DashDotDot:
			return StringTable.xjd(-301193996);
		case MsoLineDashStyle.Solid:
			return StringTable.xjd(-301364864);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301194601));
		}
	}

	/// <summary>
	/// Compares a copy of the input lowered with String.ToLower, which uses the current culture, so
	/// an input that differs from a lowercase key only in letter case still matches. Each length
	/// case has exactly one candidate, so no character test is needed after the length switch.
	/// </summary>
	internal static MsoLineDashStyle ParseLineDashStyle(string value)
	{
		if (value != null)
		{
			string text = value.ToLower();
			if (text != null)
			{
				switch (text.Length)
				{
				case 3:
					if (text == StringTable.xjd(-301194508))
					{
						return MsoLineDashStyle.RoundDot;
					}
					break;
				case 4:
					if (text == StringTable.xjd(-301306572))
					{
						return MsoLineDashStyle.Dash;
					}
					break;
				case 5:
					if (text == StringTable.xjd(-301364864))
					{
						return MsoLineDashStyle.Solid;
					}
					break;
				case 7:
					if (text == StringTable.xjd(-301194085))
					{
						return MsoLineDashStyle.DashDot;
					}
					break;
				case 8:
					if (text == StringTable.xjd(-301194091))
					{
						return MsoLineDashStyle.DashLongDash;
					}
					break;
				case 9:
					if (text == StringTable.xjd(-301194069))
					{
						return MsoLineDashStyle.SquareDot;
					}
					break;
				case 11:
					if (text == StringTable.xjd(-301194106))
					{
						return MsoLineDashStyle.DashLongDashDot;
					}
					break;
				case 14:
					if (text == StringTable.xjd(-301193996))
					{
						return MsoLineDashStyle.DashDotDot;
					}
					break;
				}
			}
		}
		// The fallback for null, unlisted lengths and failed comparisons.
		return MsoLineDashStyle.Solid;
	}

	/// <summary>
	/// NotDocked returns the same key number as Right, so ParseLegendPosition reads a formatted
	/// NotDocked back as Right. Any other unlisted member throws.
	/// </summary>
	internal static string FormatLegendPosition(LegendPositionType value)
	{
		switch (value)
		{
		case LegendPositionType.Right:
			return StringTable.xjd(-301432573);
		case LegendPositionType.Bottom:
			return StringTable.xjd(-301371544);
		case LegendPositionType.Left:
			return StringTable.xjd(-301432565);
		case LegendPositionType.Top:
			return StringTable.xjd(-301371552);
		case LegendPositionType.Corner:
			return StringTable.xjd(-301410845);
		case LegendPositionType.NotDocked:
			return StringTable.xjd(-301432573);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301194017));
		}
	}

	/// <summary>
	/// There is no default here: null and unmatched strings throw. Of the key numbers
	/// FormatLegendPosition emits, each one is tested.
	/// </summary>
	internal static LegendPositionType ParseLegendPosition(string value)
	{
		if (value == StringTable.xjd(-301432573))
		{
			return LegendPositionType.Right;
		}
		if (value == StringTable.xjd(-301371544))
		{
			return LegendPositionType.Bottom;
		}
		if (value == StringTable.xjd(-301432565))
		{
			return LegendPositionType.Left;
		}
		if (value == StringTable.xjd(-301371552))
		{
			return LegendPositionType.Top;
		}
		if (value == StringTable.xjd(-301410845))
		{
			return LegendPositionType.Corner;
		}
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301194190));
	}

	/// <summary>
	/// The None key number here is the same one ParseBorderType, FormatTickLabelPosition and
	/// FormatUnderline use for their None members.
	/// </summary>
	internal static string FormatTickMark(TickMarkType value)
	{
		switch (value)
		{
		case TickMarkType.Cross:
			return StringTable.xjd(-301309529);
		case TickMarkType.Inside:
			return StringTable.xjd(-301452304);
		case TickMarkType.None:
			return StringTable.xjd(-301365065);
		case TickMarkType.Outside:
			return StringTable.xjd(-301194226);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301194236));
		}
	}

	/// <summary>
	/// Tests the four keys FormatTickMark emits. Null and unknown strings throw.
	/// </summary>
	internal static TickMarkType ParseTickMark(string value)
	{
		if (value == StringTable.xjd(-301309529))
		{
			return TickMarkType.Cross;
		}
		if (value == StringTable.xjd(-301452304))
		{
			return TickMarkType.Inside;
		}
		if (value == StringTable.xjd(-301365065))
		{
			return TickMarkType.None;
		}
		if (value == StringTable.xjd(-301194226))
		{
			return TickMarkType.Outside;
		}
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301194139));
	}

	/// <summary>
	/// The four listed members have keys, and the None key is shared with the other None mappings
	/// in this class.
	/// </summary>
	internal static string FormatTickLabelPosition(TickLabelPositionType value)
	{
		switch (value)
		{
		case TickLabelPositionType.High:
			return StringTable.xjd(-301318036);
		case TickLabelPositionType.Low:
			return StringTable.xjd(-301317725);
		case TickLabelPositionType.NextToAxis:
			return StringTable.xjd(-301193793);
		case TickLabelPositionType.None:
			return StringTable.xjd(-301365065);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301193814));
		}
	}

	/// <summary>
	/// Tests the four keys FormatTickLabelPosition emits, in the same order. Null and unknown
	/// strings throw.
	/// </summary>
	internal static TickLabelPositionType ParseTickLabelPosition(string value)
	{
		if (value == StringTable.xjd(-301318036))
		{
			return TickLabelPositionType.High;
		}
		if (value == StringTable.xjd(-301317725))
		{
			return TickLabelPositionType.Low;
		}
		if (value == StringTable.xjd(-301193793))
		{
			return TickLabelPositionType.NextToAxis;
		}
		if (value == StringTable.xjd(-301365065))
		{
			return TickLabelPositionType.None;
		}
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301193854));
	}

	/// <summary>
	/// Only Automatic, Maximum and Minimum have keys, and any other CrossType value throws.
	/// </summary>
	internal static string FormatCrossType(CrossType value)
	{
		switch (value)
		{
		case CrossType.Automatic:
			return StringTable.xjd(-301193773);
		case CrossType.Maximum:
			return StringTable.xjd(-301377626);
		case CrossType.Minimum:
			return StringTable.xjd(-301377636);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301193780));
		}
	}

	/// <summary>
	/// Tests the three keys FormatCrossType emits. Null and unknown strings throw.
	/// </summary>
	internal static CrossType ParseCrossType(string value)
	{
		if (value == StringTable.xjd(-301193773))
		{
			return CrossType.Automatic;
		}
		if (value == StringTable.xjd(-301377626))
		{
			return CrossType.Maximum;
		}
		if (value == StringTable.xjd(-301377636))
		{
			return CrossType.Minimum;
		}
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301193944));
	}

	/// <summary>
	/// Reuses key numbers from elsewhere in this class: Context uses the key that the
	/// font-alignment methods use for Center, and LeftToRight and RightToLeft use the legend Left
	/// and Right keys. ParseTextDirection tests the keys of FormatTextDirectionLenient instead of
	/// these.
	/// </summary>
	internal static string FormatTextDirection(TextDirectionType value)
	{
		switch (value)
		{
		case TextDirectionType.Context:
			return StringTable.xjd(-301432547);
		case TextDirectionType.LeftToRight:
			return StringTable.xjd(-301432565);
		case TextDirectionType.RightToLeft:
			return StringTable.xjd(-301432573);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301193971));
		}
	}

	/// <summary>
	/// Uses the three keys ParseTextDirection tests, so its output parses back to the same member.
	/// An unlisted member is written as Context rather than throwing.
	/// </summary>
	internal static string FormatTextDirectionLenient(TextDirectionType value)
	{
		switch (value)
		{
		case TextDirectionType.Context:
			return StringTable.xjd(-301355666);
		case TextDirectionType.LeftToRight:
			return StringTable.xjd(-301362082);
		case TextDirectionType.RightToLeft:
			return StringTable.xjd(-301377800);
		default:
			return StringTable.xjd(-301355666);
		}
	}

	/// <summary>
	/// Null and unmatched strings return Context, matching the lenient formatter's default.
	/// </summary>
	internal static TextDirectionType ParseTextDirection(string value)
	{
		if (value == StringTable.xjd(-301355666))
		{
			return TextDirectionType.Context;
		}
		if (value == StringTable.xjd(-301362082))
		{
			return TextDirectionType.LeftToRight;
		}
		if (value == StringTable.xjd(-301377800))
		{
			return TextDirectionType.RightToLeft;
		}
		return TextDirectionType.Context;
	}

	/// <summary>
	/// Formats the four line weights and throws for any other member.
	/// </summary>
	internal static string FormatWeightType(WeightType value)
	{
		switch (value)
		{
		case WeightType.HairLine:
			return StringTable.xjd(-301193887);
		case WeightType.SingleLine:
			return StringTable.xjd(-301193890);
		case WeightType.MediumLine:
			return StringTable.xjd(-301193910);
		case WeightType.WideLine:
			return StringTable.xjd(-301193914);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301188430));
		}
	}

	/// <summary>
	/// Converts the string to an integer with adbk, then picks a weight from fixed ranges instead
	/// of matching keys. Below 3176 is HairLine, 3176 to 12700 is SingleLine, 12701 to 25400 is
	/// MediumLine, and 25401 and above is WideLine. For example, 12700 fails the first test and
	/// passes num &lt; 12701, giving SingleLine, while 12701 falls through to MediumLine.
	/// </summary>
	internal static WeightType ParseWeightType(string value)
	{
		int num = adbk(value);
		if (num < 3176)
		{
			return WeightType.HairLine;
		}
		if (num < 12701)
		{
			return WeightType.SingleLine;
		}
		if (num < 25401)
		{
			return WeightType.MediumLine;
		}
		return WeightType.WideLine;
	}

	/// <summary>
	/// Single and Accounting share one key, as do Double and DoubleAccounting, so the resulting
	/// string cannot tell these pairs apart. The Dotted and Dash keys are the same numbers used by
	/// ParseBorderType and FormatLineDashStyle.
	/// </summary>
	internal static string FormatUnderline(FontUnderlineType value)
	{
		switch (value)
		{
		case FontUnderlineType.None:
			return StringTable.xjd(-301365065);
		case FontUnderlineType.Single:
		case FontUnderlineType.Accounting:
			return StringTable.xjd(-301191914);
		case FontUnderlineType.Double:
		case FontUnderlineType.DoubleAccounting:
			return StringTable.xjd(-301191912);
		case FontUnderlineType.Heavy:
			return StringTable.xjd(-301188451);
		case FontUnderlineType.Dotted:
			return StringTable.xjd(-301360905);
		case FontUnderlineType.DottedHeavy:
			return StringTable.xjd(-301188471);
		case FontUnderlineType.Dash:
			return StringTable.xjd(-301306572);
		case FontUnderlineType.DashedHeavy:
			return StringTable.xjd(-301188353);
		case FontUnderlineType.DashLong:
			return StringTable.xjd(-301188369);
		case FontUnderlineType.DashLongHeavy:
			return StringTable.xjd(-301188392);
		case FontUnderlineType.DotDash:
			return StringTable.xjd(-301188404);
		case FontUnderlineType.DashDotHeavy:
			return StringTable.xjd(-301188546);
		case FontUnderlineType.DotDotDash:
			return StringTable.xjd(-301188573);
		case FontUnderlineType.DashDotDotHeavy:
			return StringTable.xjd(-301188590);
		case FontUnderlineType.Wave:
			return StringTable.xjd(-301188604);
		case FontUnderlineType.WavyHeavy:
			return StringTable.xjd(-301188495);
		case FontUnderlineType.WavyDouble:
			return StringTable.xjd(-301188511);
		case FontUnderlineType.Words:
			return StringTable.xjd(-301188525);
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301188529));
		}
	}

	/// <summary>
	/// Matches with a chain of string equalities. Null and unknown strings return Automatic, so
	/// this parser never throws. The Bottom and Top keys are the same numbers the legend methods
	/// use.
	/// </summary>
	internal static TextFontAlignType ParseTextFontAlign(string value)
	{
		if (value == StringTable.xjd(-301210936))
		{
			return TextFontAlignType.Automatic;
		}
		if (value == StringTable.xjd(-301371544))
		{
			return TextFontAlignType.Bottom;
		}
		if (value == StringTable.xjd(-301133938))
		{
			return TextFontAlignType.Baseline;
		}
		if (value == StringTable.xjd(-301432547))
		{
			return TextFontAlignType.Center;
		}
		if (value == StringTable.xjd(-301371552))
		{
			return TextFontAlignType.Top;
		}
		return TextFontAlignType.Automatic;
	}

	/// <summary>
	/// The inverse of ParseTextFontAlign over the same five keys. Any unlisted member is written as
	/// Automatic instead of throwing.
	/// </summary>
	internal static string FormatTextFontAlign(TextFontAlignType value)
	{
		switch (value)
		{
		case TextFontAlignType.Automatic:
			return StringTable.xjd(-301210936);
		case TextFontAlignType.Bottom:
			return StringTable.xjd(-301371544);
		case TextFontAlignType.Baseline:
			return StringTable.xjd(-301133938);
		case TextFontAlignType.Center:
			return StringTable.xjd(-301432547);
		case TextFontAlignType.Top:
			return StringTable.xjd(-301371552);
		default:
			return StringTable.xjd(-301210936);
		}
	}
}
