/*
 * Converts Aspose.Cells enumerations for conditional formatting and pivot tables to and from text
 * keys or numeric ids. It also has two helpers that read a run of decimal digits out of a string.
 * Most enumerations have a pair of methods: a writer maps each member to a key from
 * StringTable.xjd, and a parser compares its input with the same keys to get the member back. The
 * methods are static and share no state, so they can be called in any order. A value survives a
 * write and a later read only when both methods of a pair use matching keys. Each method handles
 * unmatched input its own way: some throw CellsException with InvalidData, and others return null
 * or fall back to a default member.
 */
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed partial class EnumStringConverter
{
	/// <summary>
	/// Finds a FormatConditionValueType by comparing the input with each key in turn, using
	/// ordinal, case-sensitive string equality. The Max and Min keys are the same ones the pivot
	/// subtotal and consolidation converters use. The Percent key is the one ShowValuesAsToString
	/// writes for PercentageOf.
	/// </summary>
	internal static FormatConditionValueType ParseConditionValueType(string value)
	{
		if (value == StringTable.xjd(-301334521))
		{
			return FormatConditionValueType.Formula;
		}
		if (value == StringTable.xjd(-301377626))
		{
			return FormatConditionValueType.Max;
		}
		if (value == StringTable.xjd(-301377636))
		{
			return FormatConditionValueType.Min;
		}
		if (value == StringTable.xjd(-301416986))
		{
			return FormatConditionValueType.Number;
		}
		if (value == StringTable.xjd(-301252847))
		{
			return FormatConditionValueType.Percent;
		}
		if (value == StringTable.xjd(-301303484))
		{
			return FormatConditionValueType.Percentile;
		}
		if (value == StringTable.xjd(-301190818))
		{
			return FormatConditionValueType.AutomaticMax;
		}
		if (value == StringTable.xjd(-301190840))
		{
			return FormatConditionValueType.AutomaticMin;
		}
		// Text that matches none of the eight keys, null included, ends here as invalid data.
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301302131));
	}

	/// <summary>
	/// Writes each of the ten time periods as a key. ParseTimePeriodType checks the same ten keys,
	/// so every listed member reads back as itself.
	/// </summary>
	internal static string TimePeriodTypeToString(TimePeriodType value)
	{
		switch (value)
		{
		case TimePeriodType.Last7Days:
			return StringTable.xjd(-301189464);
		case TimePeriodType.LastMonth:
			return StringTable.xjd(-301301773);
		case TimePeriodType.LastWeek:
			return StringTable.xjd(-301301789);
		case TimePeriodType.NextMonth:
			return StringTable.xjd(-301301796);
		case TimePeriodType.NextWeek:
			return StringTable.xjd(-301301812);
		case TimePeriodType.ThisMonth:
			return StringTable.xjd(-301301955);
		case TimePeriodType.ThisWeek:
			return StringTable.xjd(-301301971);
		case TimePeriodType.Today:
			return StringTable.xjd(-301340454);
		case TimePeriodType.Tomorrow:
			return StringTable.xjd(-301340458);
		case TimePeriodType.Yesterday:
			return StringTable.xjd(-301340502);
		// Any member outside the ten yields null instead of a key.
		default:
			return null;
		}
	}

	internal static TimePeriodType ParseTimePeriodType(string value)
	{
		if (value == StringTable.xjd(-301189464))
		{
			return TimePeriodType.Last7Days;
		}
		if (value == StringTable.xjd(-301301773))
		{
			return TimePeriodType.LastMonth;
		}
		if (value == StringTable.xjd(-301301789))
		{
			return TimePeriodType.LastWeek;
		}
		if (value == StringTable.xjd(-301301796))
		{
			return TimePeriodType.NextMonth;
		}
		if (value == StringTable.xjd(-301301812))
		{
			return TimePeriodType.NextWeek;
		}
		if (value == StringTable.xjd(-301301955))
		{
			return TimePeriodType.ThisMonth;
		}
		if (value == StringTable.xjd(-301301971))
		{
			return TimePeriodType.ThisWeek;
		}
		if (value == StringTable.xjd(-301340454))
		{
			return TimePeriodType.Today;
		}
		if (value == StringTable.xjd(-301340458))
		{
			return TimePeriodType.Tomorrow;
		}
		if (value == StringTable.xjd(-301340502))
		{
			return TimePeriodType.Yesterday;
		}
		// The writer returns null for unknown members, but this reader rejects unknown text with
		// InvalidData.
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301301911));
	}

	/// <summary>
	/// Gets the icon count from the group the set type is listed in, for example Rating4 gives 4
	/// and Boxes5 gives 5.
	/// </summary>
	internal static int GetIconSetIconCount(IconSetType value)
	{
		int result = 0;
		switch (value)
		{
		case IconSetType.Arrows3:
		case IconSetType.ArrowsGray3:
		case IconSetType.Flags3:
		case IconSetType.Signs3:
		case IconSetType.Symbols3:
		case IconSetType.Symbols32:
		case IconSetType.TrafficLights31:
		case IconSetType.TrafficLights32:
		case IconSetType.Stars3:
		case IconSetType.Triangles3:
			result = 3;
			break;
		case IconSetType.Arrows4:
		case IconSetType.ArrowsGray4:
		case IconSetType.Rating4:
		case IconSetType.RedToBlack4:
		case IconSetType.TrafficLights4:
			result = 4;
			break;
		case IconSetType.Arrows5:
		case IconSetType.ArrowsGray5:
		case IconSetType.Quarters5:
		case IconSetType.Rating5:
		case IconSetType.Boxes5:
			result = 5;
			break;
		}
		// A type not listed in any group leaves result at its initial 0, so the caller gets 0
		// rather than an exception.
		return result;
	}

	/// <summary>
	/// Reads the digit run that ends just before the last dot. For "Series12.x" the last dot is at
	/// index 8, and the scan starts at index 7, reading '2' then '1' to give 12. Returns -1 when
	/// there is no dot, when the dot is the first character, or when the character before the dot
	/// is not a digit.
	/// </summary>
	internal static int ParseDottedIndex(string value)
	{
		int num = value.LastIndexOf('.');
		// The test num > 0 rules out a missing dot (-1) and a leading dot, which would leave no
		// character before it to scan.
		if (num > 0)
		{
			return EnumStringConverter.ParseTrailingDigits(value, num - 1);
		}
		return -1;
	}

	/// <summary>
	/// Reads the run of decimal digits that ends at endIndex, moving left until it meets a
	/// non-digit or the start of the string. An endIndex of -1 means the last character. Returns -1
	/// for null or empty input, or when the starting character is not a digit.
	/// </summary>
	internal static int ParseTrailingDigits(string value, int endIndex)
	{
		if (value == null || value.Length == 0)
		{
			return -1;
		}
		int num = 0;
		int num2 = 1;
		for (int i = ((endIndex == -1) ? (value.Length - 1) : endIndex); i >= 0; i--)
		{
			char c2 = value[i];
			// The first non-digit ends the run, and digits further left are ignored: "1a23"
			// scanned from the end yields 23.
			if (c2 < '0' || c2 > '9')
			{
				break;
			}
			// Digits arrive from least to most significant, so num2 holds the place value. For
			// "ab305", the digits 5, 0 and 3 add 5*1, 0*10 and 3*100, giving 305.
			num += (int)(c2 - '0') * num2;
			num2 *= 10;
		}
		// num2 is still 1 only when no digit was read. This keeps "no number" apart from a real
		// zero such as "x0", where num is 0 and num2 is 10.
		if (num2 <= 1)
		{
			return -1;
		}
		return num;
	}

	/// <summary>
	/// Writes the four named source types as keys. Unknown and any other member return null.
	/// </summary>
	internal static string PivotSourceTypeToString(PivotTableSourceType value)
	{
		switch (value)
		{
		case PivotTableSourceType.Sheet:
			return StringTable.xjd(-301263314);
		case PivotTableSourceType.Consolidation:
			return StringTable.xjd(-301119113);
		case PivotTableSourceType.External:
			return StringTable.xjd(-301119015);
		case PivotTableSourceType.Scenario:
			return StringTable.xjd(-301165443);
		default:
			return null;
		}
	}

	/// <summary>
	/// Text matching no key, including null, becomes Unknown rather than an exception. An
	/// unrecognized source type is therefore kept and does not stop the parse.
	/// </summary>
	internal static PivotTableSourceType ParsePivotSourceType(string value)
	{
		if (value == StringTable.xjd(-301263314))
		{
			return PivotTableSourceType.Sheet;
		}
		if (value == StringTable.xjd(-301119113))
		{
			return PivotTableSourceType.Consolidation;
		}
		if (value == StringTable.xjd(-301119015))
		{
			return PivotTableSourceType.External;
		}
		// The negated test sends everything except the Scenario key to Unknown, so only that key
		// reaches the final return.
		if (!(value == StringTable.xjd(-301165443)))
		{
			return PivotTableSourceType.Unknown;
		}
		return PivotTableSourceType.Scenario;
	}

	/// <summary>
	/// Maps auto-format types to numeric ids. Report1 to Report10 take 4096 to 4105 in order,
	/// Table1 to Table10 take 4106 to 4115, and None takes 4117. For example, Table3 gives 4108.
	/// </summary>
	internal static int PivotAutoFormatToId(PivotTableAutoFormatType value)
	{
		switch (value)
		{
		case PivotTableAutoFormatType.Report7:
			return 4102;
		case PivotTableAutoFormatType.Report8:
			return 4103;
		case PivotTableAutoFormatType.Report9:
			return 4104;
		case PivotTableAutoFormatType.Table1:
			return 4106;
		case PivotTableAutoFormatType.Table10:
			return 4115;
		case PivotTableAutoFormatType.Table2:
			return 4107;
		case PivotTableAutoFormatType.Table3:
			return 4108;
		case PivotTableAutoFormatType.Table4:
			return 4109;
		case PivotTableAutoFormatType.Table5:
			return 4110;
		case PivotTableAutoFormatType.Table6:
			return 4111;
		case PivotTableAutoFormatType.None:
			return 4117;
		case PivotTableAutoFormatType.Table7:
			return 4112;
		case PivotTableAutoFormatType.Table8:
			return 4113;
		case PivotTableAutoFormatType.Table9:
			return 4114;
		case PivotTableAutoFormatType.Report1:
			return 4096;
		case PivotTableAutoFormatType.Report10:
			return 4105;
		case PivotTableAutoFormatType.Report2:
			return 4097;
		case PivotTableAutoFormatType.Report3:
			return 4098;
		case PivotTableAutoFormatType.Report4:
			return 4099;
		case PivotTableAutoFormatType.Report5:
			return 4100;
		case PivotTableAutoFormatType.Report6:
			return 4101;
		}
		// Classic and any other member not listed fall through to 4117, the id of None.
		// PivotAutoFormatFromId therefore reads them back as None.
		return 4117;
	}

	/// <summary>
	/// Inverts PivotAutoFormatToId for ids 4096 to 4115 and 4117, and also accepts id 1 as Classic.
	/// Any other id, such as 4116 or 0, returns None rather than throwing.
	/// </summary>
	internal static PivotTableAutoFormatType PivotAutoFormatFromId(int value)
	{
		switch (value)
		{
		case 1:
			return PivotTableAutoFormatType.Classic;
		case 4096:
			return PivotTableAutoFormatType.Report1;
		case 4097:
			return PivotTableAutoFormatType.Report2;
		case 4098:
			return PivotTableAutoFormatType.Report3;
		case 4099:
			return PivotTableAutoFormatType.Report4;
		case 4100:
			return PivotTableAutoFormatType.Report5;
		case 4101:
			return PivotTableAutoFormatType.Report6;
		case 4102:
			return PivotTableAutoFormatType.Report7;
		case 4103:
			return PivotTableAutoFormatType.Report8;
		case 4104:
			return PivotTableAutoFormatType.Report9;
		case 4105:
			return PivotTableAutoFormatType.Report10;
		case 4106:
			return PivotTableAutoFormatType.Table1;
		case 4107:
			return PivotTableAutoFormatType.Table2;
		case 4108:
			return PivotTableAutoFormatType.Table3;
		case 4109:
			return PivotTableAutoFormatType.Table4;
		case 4110:
			return PivotTableAutoFormatType.Table5;
		case 4111:
			return PivotTableAutoFormatType.Table6;
		case 4112:
			return PivotTableAutoFormatType.Table7;
		case 4113:
			return PivotTableAutoFormatType.Table8;
		case 4114:
			return PivotTableAutoFormatType.Table9;
		case 4115:
			return PivotTableAutoFormatType.Table10;
		case 4117:
			return PivotTableAutoFormatType.None;
		default:
			return PivotTableAutoFormatType.None;
		}
	}

	/// <summary>
	/// Writes the Page, Row, Column and Data field types as keys. Other members return null.
	/// </summary>
	internal static string PivotFieldTypeToString(PivotFieldType value)
	{
		switch (value)
		{
		case PivotFieldType.Page:
			return StringTable.xjd(-301121109);
		case PivotFieldType.Row:
			return StringTable.xjd(-301121116);
		case PivotFieldType.Column:
			return StringTable.xjd(-301121095);
		case PivotFieldType.Data:
			return StringTable.xjd(-301121130);
		}
		return null;
	}

	internal static PivotFieldType ParsePivotFieldType(string value)
	{
		if (value == StringTable.xjd(-301121109))
		{
			return PivotFieldType.Page;
		}
		if (value == StringTable.xjd(-301121116))
		{
			return PivotFieldType.Row;
		}
		if (value == StringTable.xjd(-301121095))
		{
			return PivotFieldType.Column;
		}
		// Text other than the four keys is checked last against the Data key and raises
		// InvalidData.
		if (value != StringTable.xjd(-301121130))
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301189480));
		}
		return PivotFieldType.Data;
	}

	/// <summary>
	/// The Max and Min keys are shared with FormatConditionValueType and ConsolidationFunction. The
	/// CountNums key is the one ConsolidationFunctionToString writes for Count, so a stored key
	/// alone does not show which enumeration it came from.
	/// </summary>
	internal static string PivotSubtotalToString(PivotFieldSubtotalType value)
	{
		switch (value)
		{
		case PivotFieldSubtotalType.Average:
			return StringTable.xjd(-301189377);
		case PivotFieldSubtotalType.CountNums:
			return StringTable.xjd(-301096491);
		case PivotFieldSubtotalType.Count:
			return StringTable.xjd(-301189387);
		case PivotFieldSubtotalType.Max:
			return StringTable.xjd(-301377626);
		case PivotFieldSubtotalType.Min:
			return StringTable.xjd(-301377636);
		case PivotFieldSubtotalType.Product:
			return StringTable.xjd(-301096467);
		case PivotFieldSubtotalType.Stdev:
			return StringTable.xjd(-301144229);
		case PivotFieldSubtotalType.Stdevp:
			return StringTable.xjd(-301189408);
		case PivotFieldSubtotalType.Sum:
			return StringTable.xjd(-301096481);
		case PivotFieldSubtotalType.Var:
			return StringTable.xjd(-301351633);
		case PivotFieldSubtotalType.Varp:
			return StringTable.xjd(-301189422);
		case PivotFieldSubtotalType.Automatic:
			return StringTable.xjd(-301237466);
		}
		return null;
	}

	/// <summary>
	/// Eleven keys map one-to-one. Automatic accepts four keys, and only one of them is the key
	/// PivotSubtotalToString writes, so the other three are accepted on read but never written
	/// here.
	/// </summary>
	internal static PivotFieldSubtotalType ParsePivotSubtotal(string value)
	{
		if (value == StringTable.xjd(-301189377))
		{
			return PivotFieldSubtotalType.Average;
		}
		if (value == StringTable.xjd(-301096491))
		{
			return PivotFieldSubtotalType.CountNums;
		}
		if (value == StringTable.xjd(-301189387))
		{
			return PivotFieldSubtotalType.Count;
		}
		if (value == StringTable.xjd(-301377626))
		{
			return PivotFieldSubtotalType.Max;
		}
		if (value == StringTable.xjd(-301377636))
		{
			return PivotFieldSubtotalType.Min;
		}
		if (value == StringTable.xjd(-301096467))
		{
			return PivotFieldSubtotalType.Product;
		}
		if (value == StringTable.xjd(-301144229))
		{
			return PivotFieldSubtotalType.Stdev;
		}
		if (value == StringTable.xjd(-301189408))
		{
			return PivotFieldSubtotalType.Stdevp;
		}
		if (value == StringTable.xjd(-301096481))
		{
			return PivotFieldSubtotalType.Sum;
		}
		if (value == StringTable.xjd(-301351633))
		{
			return PivotFieldSubtotalType.Var;
		}
		if (value == StringTable.xjd(-301189422))
		{
			return PivotFieldSubtotalType.Varp;
		}
		if (value == StringTable.xjd(-301254961)
			|| value == StringTable.xjd(-301189425)
			|| value == StringTable.xjd(-301237466)
			|| value == StringTable.xjd(-301356396))
		{
			return PivotFieldSubtotalType.Automatic;
		}
		// Text that matches none of the fifteen accepted keys raises InvalidData.
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301189573));
	}

	/// <summary>
	/// Listed members write their own keys. Count and DistinctCount write the same key, and
	/// ParseConsolidationFunction maps that key to Count, so DistinctCount reads back as Count.
	/// </summary>
	internal static string ConsolidationFunctionToString(ConsolidationFunction value)
	{
		switch (value)
		{
		case ConsolidationFunction.Average:
			return StringTable.xjd(-301096461);
		case ConsolidationFunction.Count:
			return StringTable.xjd(-301096491);
		case ConsolidationFunction.CountNums:
			return StringTable.xjd(-301189614);
		case ConsolidationFunction.Max:
			return StringTable.xjd(-301377626);
		case ConsolidationFunction.Min:
			return StringTable.xjd(-301377636);
		case ConsolidationFunction.Product:
			return StringTable.xjd(-301096467);
		case ConsolidationFunction.StdDev:
			return StringTable.xjd(-301144229);
		case ConsolidationFunction.StdDevp:
			return StringTable.xjd(-301189630);
		case ConsolidationFunction.Sum:
			return StringTable.xjd(-301096481);
		case ConsolidationFunction.Var:
			return StringTable.xjd(-301351633);
		case ConsolidationFunction.Varp:
			return StringTable.xjd(-301096680);
		case ConsolidationFunction.DistinctCount:
			return StringTable.xjd(-301096491);
		}
		// Members not listed are written with Sum's key, so they read back as Sum.
		return StringTable.xjd(-301096481);
	}

	/// <summary>
	/// Reads the eleven distinct keys the writer produces. The keys for Average, CountNums, StdDevp
	/// and Varp differ from the pivot subtotal keys for the same functions, so this parser and
	/// ParsePivotSubtotal are not interchangeable.
	/// </summary>
	internal static ConsolidationFunction ParseConsolidationFunction(string value)
	{
		if (value == StringTable.xjd(-301096461))
		{
			return ConsolidationFunction.Average;
		}
		if (value == StringTable.xjd(-301096491))
		{
			return ConsolidationFunction.Count;
		}
		if (value == StringTable.xjd(-301189614))
		{
			return ConsolidationFunction.CountNums;
		}
		if (value == StringTable.xjd(-301377626))
		{
			return ConsolidationFunction.Max;
		}
		if (value == StringTable.xjd(-301377636))
		{
			return ConsolidationFunction.Min;
		}
		if (value == StringTable.xjd(-301096467))
		{
			return ConsolidationFunction.Product;
		}
		if (value == StringTable.xjd(-301144229))
		{
			return ConsolidationFunction.StdDev;
		}
		if (value == StringTable.xjd(-301189630))
		{
			return ConsolidationFunction.StdDevp;
		}
		if (value == StringTable.xjd(-301351633))
		{
			return ConsolidationFunction.Var;
		}
		if (value == StringTable.xjd(-301096680))
		{
			return ConsolidationFunction.Varp;
		}
		if (value == StringTable.xjd(-301096481))
		{
			return ConsolidationFunction.Sum;
		}
		// Text matching none of the eleven keys raises InvalidData, even though the writer never
		// fails.
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301189508));
	}

	/// <summary>
	/// Writes each display mode as a key. Any member not listed is written with Normal's key, so it
	/// reads back as Normal.
	/// </summary>
	internal static string ShowValuesAsToString(PivotShowValuesAsType value)
	{
		switch (value)
		{
		case PivotShowValuesAsType.DifferenceFrom:
			return StringTable.xjd(-301189548);
		case PivotShowValuesAsType.Index:
			return StringTable.xjd(-301273720);
		case PivotShowValuesAsType.Normal:
			return StringTable.xjd(-301354286);
		case PivotShowValuesAsType.PercentageDifferenceFrom:
			return StringTable.xjd(-301189189);
		case PivotShowValuesAsType.PercentageOf:
			return StringTable.xjd(-301252847);
		case PivotShowValuesAsType.PercentageOfColumn:
			return StringTable.xjd(-301189207);
		case PivotShowValuesAsType.PercentageOfRow:
			return StringTable.xjd(-301189218);
		case PivotShowValuesAsType.PercentageOfTotal:
			return StringTable.xjd(-301189245);
		case PivotShowValuesAsType.RunningTotalIn:
			return StringTable.xjd(-301189130);
		case PivotShowValuesAsType.PercentageOfParentRowTotal:
			return StringTable.xjd(-301189145);
		case PivotShowValuesAsType.PercentageOfParentColumnTotal:
			return StringTable.xjd(-301189170);
		case PivotShowValuesAsType.PercentageOfParentTotal:
			return StringTable.xjd(-301189323);
		case PivotShowValuesAsType.RankSmallestToLargest:
			return StringTable.xjd(-301189345);
		case PivotShowValuesAsType.RankLargestToSmallest:
			return StringTable.xjd(-301189373);
		case PivotShowValuesAsType.PercentageOfRunningTotalIn:
			return StringTable.xjd(-301189258);
		default:
			return StringTable.xjd(-301354286);
		}
	}

	/// <summary>
	/// Reads back the fifteen keys ShowValuesAsToString writes, so each listed member returns as
	/// itself. The PercentageOf key is the same one ParseConditionValueType reads as Percent.
	/// </summary>
	internal static PivotShowValuesAsType ParseShowValuesAs(string value)
	{
		if (value == StringTable.xjd(-301189548))
		{
			return PivotShowValuesAsType.DifferenceFrom;
		}
		if (value == StringTable.xjd(-301273720))
		{
			return PivotShowValuesAsType.Index;
		}
		if (value == StringTable.xjd(-301354286))
		{
			return PivotShowValuesAsType.Normal;
		}
		if (value == StringTable.xjd(-301189189))
		{
			return PivotShowValuesAsType.PercentageDifferenceFrom;
		}
		if (value == StringTable.xjd(-301252847))
		{
			return PivotShowValuesAsType.PercentageOf;
		}
		if (value == StringTable.xjd(-301189207))
		{
			return PivotShowValuesAsType.PercentageOfColumn;
		}
		if (value == StringTable.xjd(-301189218))
		{
			return PivotShowValuesAsType.PercentageOfRow;
		}
		if (value == StringTable.xjd(-301189245))
		{
			return PivotShowValuesAsType.PercentageOfTotal;
		}
		if (value == StringTable.xjd(-301189130))
		{
			return PivotShowValuesAsType.RunningTotalIn;
		}
		if (value == StringTable.xjd(-301189145))
		{
			return PivotShowValuesAsType.PercentageOfParentRowTotal;
		}
		if (value == StringTable.xjd(-301189170))
		{
			return PivotShowValuesAsType.PercentageOfParentColumnTotal;
		}
		if (value == StringTable.xjd(-301189323))
		{
			return PivotShowValuesAsType.PercentageOfParentTotal;
		}
		if (value == StringTable.xjd(-301189345))
		{
			return PivotShowValuesAsType.RankSmallestToLargest;
		}
		if (value == StringTable.xjd(-301189373))
		{
			return PivotShowValuesAsType.RankLargestToSmallest;
		}
		if (value == StringTable.xjd(-301189258))
		{
			return PivotShowValuesAsType.PercentageOfRunningTotalIn;
		}
		// The writer falls back to Normal, but this reader rejects unknown text with InvalidData.
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301189294));
	}
}
