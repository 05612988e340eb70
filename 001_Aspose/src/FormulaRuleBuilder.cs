/*
 * Converts the tokens of a parsed formula into trees of ChildRecordSet records, each carrying a
 * type code in slot 1 and optional value slots. The FormatOptions base parser calls the On...
 * overrides one token at a time, and each override hands the token's data to an Add... method that
 * builds and appends a record. The constructor used picks the destination. In cell mode the
 * records go to a nested target under chartBook.aice[1], selected by the 1-based ruleIndex;
 * AppendRuleToTarget then resizes the target's parents. In condition mode the records go to
 * conditionNode, steered by formatCondition, isExpressionRule and isValueRule. In chart mode
 * series, column and row records go straight into chartBook.aich. Each record's bcoc is computed
 * only after its children are in place, children before parents.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Aspose.Cells;
using Aspose.Cells.Charts;

/// <summary>
/// Every On... override here returns false. Members such as pev, pfn, pfb, pfm, pfl, pfk, adrq,
/// adrr, byeh and byef are used unqualified and are not declared in this class, so they come from
/// the FormatOptions base chain. The cell-mode Add... methods all reach the same target through
/// chartBook.aice[1] and finish by calling AppendRuleToTarget.
/// </summary>
internal sealed class FormulaRuleBuilder : FormatOptions
{
	/// <summary>
	/// Owner of the output. Cell mode writes below chartBook.aice[1].aich.avvy[ruleIndex - 1], and
	/// chart mode appends whole conditions to chartBook.aich.avvy. The condition-mode constructor
	/// does not assign it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ChartBook chartBook;

	/// <summary>
	/// Origin for offsets. Its Column or Row is subtracted from a range end when that end is
	/// written relative to the cell, e.g. end column 5 with anchor column 2 stores 3. Only the
	/// first constructor assigns it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Cell anchorCell;

	/// <summary>
	/// Reassigned at the start of every cell-mode Add... method to avvy[0].avvy[0] of the ruleIndex
	/// entry. New records are appended here, target is resized, and AppendRuleToTarget then resizes
	/// the two enclosing levels.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ChildRecordSet target;

	/// <summary>
	/// Counted from 1: ruleIndex 1 selects element 0 of chartBook.aice[1].aich.avvy. Only the first
	/// constructor sets it; the other two leave it at 0.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int ruleIndex;

	/// <summary>
	/// True only from the second constructor. AddUintRule, AddNumericRule, AddStringRule,
	/// AddOperatorToken and AddComparisonToken test it to send output to conditionNode, or to drop
	/// it, instead of writing to target.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool buildsCondition;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Chart chart;

	/// <summary>
	/// Set only by the third constructor. In that mode AddChartRules and AddCellRangeRules append
	/// to chartBook.aich.avvy instead of target, and OnRangeToken stops asking for a fill.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isChartMode;

	/// <summary>
	/// Decides which range axis each AddChartRules loop walks and which family of second-pass
	/// records is always emitted.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool seriesInRows;

	/// <summary>
	/// In condition mode, makes AddUintRule, AddNumericRule and AddStringRule emit one condition of
	/// Kind 1. Without it they emit the Kind 5, Kind 6, Kind 7 triple.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool isExpressionRule;

	/// <summary>
	/// Receives every condition-mode record, in the order the handlers run. Only the second
	/// constructor assigns it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ChildRecordSet conditionNode;

	/// <summary>
	/// Its Index selects the SheetLayoutBuilder.SheetNames entry that the condition builders pass
	/// to ChartFactory.mwt to make their background record.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Worksheet worksheet;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Stack operandStack = new Stack();

	/// <summary>
	/// When true, AddNumericRule and AddStringRule produce nothing in condition mode. AddUintRule
	/// does not read it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool isValueRule;

	/// <summary>
	/// Not assigned in this class. The condition-mode paths read its Type and Operator, so a caller
	/// must set it before any token reaches them.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal FormatCondition formatCondition;

	/// <summary>
	/// Turns on the optional second-pass family in AddChartRules: row rules when seriesInRows is
	/// true, column rules when it is false.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool includeCategories;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Stack pendingStack = new Stack();

	/// <summary>
	/// Cell mode: records go to the nested target picked by index, and cell is the origin for every
	/// offset written by AddCellRule, AddChartRules and AddCellRangeRules.
	/// </summary>
	internal FormulaRuleBuilder(ChartBook parent, Workbook book, Worksheet sheet, Cell cell, CellFlags2 flags, bool firstOption, FileFormatType format, bool secondOption, int index)
		: base(book, flags, firstOption, format, secondOption)
	{
		chartBook = parent;
		anchorCell = cell;
		ruleIndex = index;
		worksheet = sheet;
		buildsCondition = false;
		isExpressionRule = false;
	}

	/// <summary>
	/// Condition mode: all output goes into xmlelement. chartBook, anchorCell and ruleIndex keep
	/// their defaults, and formatCondition must be assigned before tokens arrive.
	/// </summary>
	internal FormulaRuleBuilder(ChildRecordSet xmlelement, Workbook book, Worksheet sheet, CellFlags2 flags, bool firstOption, FileFormatType format, bool secondOption)
		: base(book, flags, firstOption, format, secondOption)
	{
		buildsCondition = true;
		conditionNode = xmlelement;
		worksheet = sheet;
	}

	/// <summary>
	/// Chart mode: range references expand into series, column and row records for chart, appended
	/// to parent.aich.avvy. anchorCell and ruleIndex are not set, so only the chart branches can
	/// use this instance.
	/// </summary>
	internal FormulaRuleBuilder(ChartBook parent, Workbook book, Worksheet sheet, CellFlags2 flags, bool firstOption, FileFormatType format, bool secondOption, Chart chart, bool inRows, bool withCategories)
		: base(book, flags, firstOption, format, secondOption)
	{
		chartBook = parent;
		buildsCondition = false;
		worksheet = sheet;
		isChartMode = true;
		seriesInRows = inRows;
		this.chart = chart;
		includeCategories = withCategories;
	}

	/// <summary>
	/// Returns the second-to-last piece of c after splitting on double quotes, which for text
	/// ending in a quoted literal is that literal. For example, A1&amp;"abc" splits into A1&amp;,
	/// abc and an empty piece, giving abc. Text with no quote splits into a single piece and
	/// returns string.Empty, and text ending in two adjacent quotes returns an empty piece as well.
	/// </summary>
	private static string ExtractQuotedText(string c)
	{
		string[] array = c.Split('"');
		string result;
		if (array.Length > 1)
		{
			result = array[array.Length - 2];
		}
		else
		{
			result = string.Empty;
		}
		return result;
	}

	/// <summary>
	/// Reads the byte just after the current token position in pev.ukq(). When that byte is 16, a
	/// type 16 record is added before the base handler runs, with the function id parsed from a
	/// fixed name in slot 2 and 1 in slot 3.
	/// </summary>
	public override bool OnBeginFunction()
	{
		if (pev.ukq()[pev.uki() + 1] == 16)
		{
			uint functionId = FormulaCellResolver.ParseFunctionId(StringTable.xjd(-301464414));
			AddUintRule(1, functionId);
		}
		base.OnBeginFunction();
		return false;
	}

	/// <summary>
	/// The position and the byte after it are read before the base handler runs, so both refer to
	/// this token whatever the base call does. The next two bytes are read as a UInt16 in machine
	/// byte order (bytes 0x2A 0x00 give 42 on little-endian hosts) and resolved by
	/// FormulaValue.uvv. A null result or a name that IsSkippedFunction accepts adds nothing;
	/// otherwise AddUintRule puts the parsed id in slot 2 and the byte in slot 3.
	/// </summary>
	public override bool OnFunctionOperand()
	{
		int position = pev.uki();
		int num = pev.ukq()[position + 1];
		base.OnFunctionOperand();
		FormulaValue formulaValue = FormulaValue.uvv(BitConverter.ToUInt16(pev.ukq(), position + 2));
		if (formulaValue != null && !IsSkippedFunction(formulaValue.uvq()))
		{
			uint functionId = FormulaCellResolver.ParseFunctionId(formulaValue.uvq());
			AddUintRule(num, functionId);
		}
		return false;
	}

	/// <summary>
	/// Adds no record; the end of a function leaves only what the base handler does.
	/// </summary>
	public override bool OnEndFunction()
	{
		base.OnEndFunction();
		return false;
	}

	/// <summary>
	/// Single-cell reference: pfn gets the range first, then AddCellRule appends a type 36
	/// selection with two coordinate parts and no fill.
	/// </summary>
	public override bool OnCellReference()
	{
		CellRange range = pev.ujp();
		pfn(range);
		AddCellRule(range);
		return false;
	}

	/// <summary>
	/// Same as OnCellReference, but the range is built from the inherited adrq and adrr values.
	/// </summary>
	public override bool OnCellRangeReference()
	{
		CellRange range = pev.uiz(adrq, (int)adrr);
		pfn(range);
		AddCellRule(range);
		return false;
	}

	/// <summary>
	/// When pev.uja() is true only the base handler runs and no record is added. Otherwise the
	/// range goes to AddChartRules. In cell mode that method attaches a fill chosen from the
	/// range's sheet; in chart mode it expands the range into series records.
	/// </summary>
	public override bool OnAreaReference()
	{
		if (pev.uja())
		{
			base.OnAreaReference();
			return false;
		}
		CellRange range = pev.uiz((EvalContext2)this);
		pfn(range);
		AddChartRules(range);
		return false;
	}

	/// <summary>
	/// Builds a Kind 28 record with one Kind 1 child. CellRef.awwp splits
	/// SheetLayoutBuilder.SheetNames[backGroundColor] into four unsigned components, stored in
	/// slots 2 to 5 in the order they are returned. backGroundColor must be a valid SheetNames
	/// index; every caller gets it from ResolveSheetIndex. The child is sized before it is added
	/// and the parent after, the order used by every builder here.
	/// </summary>
	internal ChildRecordSet BuildIndexFormula(int backGroundColor)
	{
		ChildRecordSet fill = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280739)]);
		ChildRecordSet color = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279037)]);
		uint fgColorAlpha;
		uint fgColorRed;
		uint fgColorGreen;
		uint fgColorBlue;
		CellRef.awwp(SheetLayoutBuilder.SheetNames[backGroundColor], out fgColorAlpha, out fgColorRed, out fgColorGreen, out fgColorBlue);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)color.avvv.biby[2], new ParseToken(2, FormatCode.Plain), fgColorAlpha);
		color.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)color.avvv.biby[3], new ParseToken(3, FormatCode.Plain), fgColorRed);
		color.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)color.avvv.biby[4], new ParseToken(4, FormatCode.Plain), fgColorGreen);
		color.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)color.avvv.biby[5], new ParseToken(5, FormatCode.Plain), fgColorBlue);
		color.avvx.Add(value);
		color.avvw.Kind = 1;
		color.bcoc = color.ComputeSize();
		fill.avvy.Add(color);
		fill.avvw.Kind = 28;
		fill.bcoc = fill.ComputeSize();
		return fill;
	}

	/// <summary>
	/// Builds one Kind 1 selection of type 36 whose children are, in order, a Kind 26 part holding
	/// first, a Kind 27 part holding second, and the fill from BuildIndexFormula. Each part stores
	/// in slot 2 the opposite of its flag. Callers pass !range.wtm() and !range.wtl(), so a range
	/// whose wtm() is true ends up storing true. In every caller, first comes from the wtc..wth
	/// span and second from the wtb..wtg span.
	/// </summary>
	internal ChildRecordSet BuildRangeCriteria(int first, int second, bool firstFlag, bool secondFlag, int backGroundColor)
	{
		ChildRecordSet criteria = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)criteria.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 36);
		criteria.avvx.Add(value);
		ChildRecordSet firstPart = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301323899)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)firstPart.avvv.biby[1], new ParseToken(1, FormatCode.Plain), first);
		firstPart.avvx.Add(value);
		if (firstFlag)
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)firstPart.avvv.biby[2], new ParseToken(2, FormatCode.Plain), false);
		}
		else
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)firstPart.avvv.biby[2], new ParseToken(2, FormatCode.Plain), true);
		}
		firstPart.avvx.Add(value);
		firstPart.avvw.Kind = 26;
		firstPart.bcoc = firstPart.ComputeSize();
		ChildRecordSet secondPart = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301323838)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)secondPart.avvv.biby[1], new ParseToken(1, FormatCode.Plain), second);
		secondPart.avvx.Add(value);
		if (secondFlag)
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)secondPart.avvv.biby[2], new ParseToken(2, FormatCode.Plain), false);
		}
		else
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)secondPart.avvv.biby[2], new ParseToken(2, FormatCode.Plain), true);
		}
		secondPart.avvx.Add(value);
		secondPart.avvw.Kind = 27;
		secondPart.bcoc = secondPart.ComputeSize();
		// The fill is built here but attached last, so the children stay in the order first part,
		// second part, fill.
		ChildRecordSet fill = BuildIndexFormula(backGroundColor);
		criteria.avvy.Add(firstPart);
		criteria.avvy.Add(secondPart);
		criteria.avvy.Add(fill);
		criteria.avvw.Kind = 1;
		criteria.bcoc = criteria.ComputeSize();
		criteria.avvw.Payload = FormatCode.Tagged;
		return criteria;
	}

	/// <summary>
	/// Appends one Kind 1 condition to chartBook.aich.avvy. It wraps a group of two records: range
	/// criteria for a single cell, then a type 16 record with 175 in slot 2 and 1 in slot 3.
	/// Passing row as -1 selects the cell (range.wtc(), column); any other row selects (row,
	/// range.wtb()). For example, row -1, wtc 1 and column 3 give criteria (1, 3).
	/// </summary>
	internal void AddSeriesRules(CellRange range, int row, int column)
	{
		ChildRecordSet rule;
		ChildRecordSet condition = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280633)]);
		ChildRecordSet group = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280532)]);
		// byeh decides whether the sheet is resolved through its name or taken from the range as
		// is; see ResolveSheetIndex.
		int backGroundColor = ResolveSheetIndex(range, byeh);
		rule = null;
		if (row == -1)
		{
			rule = BuildRangeCriteria(range.wtc(), column, !range.wtm(), !range.wtl(), backGroundColor);
			group.avvy.Add(rule);
		}
		else
		{
			rule = BuildRangeCriteria(row, range.wtb(), !range.wtm(), !range.wtl(), backGroundColor);
			group.avvy.Add(rule);
		}
		// This trailing type 16 record is the same one AddMultiSeriesRules, BuildColumnRule and
		// BuildRowRule append after their criteria.
		rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 16);
		rule.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[2], new ParseToken(2, FormatCode.Plain), 175u);
		rule.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[3], new ParseToken(3, FormatCode.Plain), 1u);
		rule.avvx.Add(value);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		rule.avvw.Payload = FormatCode.Tagged;
		group.avvy.Add(rule);
		group.avvw.Kind = 1;
		group.bcoc = group.ComputeSize();
		group.avvw.Payload = FormatCode.Tagged;
		condition.avvy.Add(group);
		condition.avvw.Kind = 1;
		condition.bcoc = condition.ComputeSize();
		condition.avvw.Payload = FormatCode.Tagged;
		chartBook.aich.avvy.Add(condition);
	}

	/// <summary>
	/// Like AddSeriesRules, but it covers a whole line of cells by adding criteria for both ends.
	/// The group then holds both criteria, a type 29 record, and the type 16 record with 175 and 1.
	/// With row -1 the ends are (wtc, column) and (wth, column), e.g. wtc 1, wth 4 and column 2
	/// give (1, 2) and (4, 2). Otherwise the ends are (row, wtb) and (row, wtg).
	/// </summary>
	internal void AddMultiSeriesRules(CellRange range, int row, int column)
	{
		ChildRecordSet rule;
		CellValueNode value;
		ChildRecordSet condition = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280633)]);
		ChildRecordSet group = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280532)]);
		int backGroundColor = ResolveSheetIndex(range, byeh);
		rule = null;
		if (row == -1)
		{
			rule = BuildRangeCriteria(range.wtc(), column, !range.wtm(), !range.wtl(), backGroundColor);
			group.avvy.Add(rule);
			rule = BuildRangeCriteria(range.wth(), column, !range.wtm(), !range.wtl(), backGroundColor);
			group.avvy.Add(rule);
		}
		else
		{
			rule = BuildRangeCriteria(row, range.wtb(), !range.wtm(), !range.wtl(), backGroundColor);
			group.avvy.Add(rule);
			rule = BuildRangeCriteria(row, range.wtg(), !range.wtm(), !range.wtl(), backGroundColor);
			group.avvy.Add(rule);
		}
		// The type 29 record carries only its type code. It sits between the two criteria and the
		// type 16 record, and the group keeps that order.
		rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 29);
		rule.avvx.Add(value);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		rule.avvw.Payload = FormatCode.Tagged;
		group.avvy.Add(rule);
		rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 16);
		rule.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[2], new ParseToken(2, FormatCode.Plain), 175u);
		rule.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[3], new ParseToken(3, FormatCode.Plain), 1u);
		rule.avvx.Add(value);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		rule.avvw.Payload = FormatCode.Tagged;
		group.avvy.Add(rule);
		group.avvw.Kind = 1;
		group.bcoc = group.ComputeSize();
		group.avvw.Payload = FormatCode.Tagged;
		condition.avvy.Add(group);
		condition.avvw.Kind = 1;
		condition.bcoc = condition.ComputeSize();
		condition.avvw.Payload = FormatCode.Tagged;
		chartBook.aich.avvy.Add(condition);
	}

	/// <summary>
	/// Returns a Kind 3 condition without appending it; the caller adds it to chartBook.aich.avvy.
	/// Its criteria cell is one step before the range on the wtc axis, at the given column: wtc 1
	/// and column 4 give (0, 4).
	/// </summary>
	private ChildRecordSet BuildColumnRule(CellRange range, int column)
	{
		ChildRecordSet condition = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280633)]);
		ChildRecordSet group = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280532)]);
		int backGroundColor = ResolveSheetIndex(range, byeh);
		ChildRecordSet rule = BuildRangeCriteria(range.wtc() - 1, column, !range.wtm(), !range.wtl(), backGroundColor);
		group.avvy.Add(rule);
		rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 16);
		rule.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[2], new ParseToken(2, FormatCode.Plain), 175u);
		rule.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[3], new ParseToken(3, FormatCode.Plain), 1u);
		rule.avvx.Add(value);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		rule.avvw.Payload = FormatCode.Tagged;
		group.avvy.Add(rule);
		group.avvw.Kind = 1;
		group.bcoc = group.ComputeSize();
		group.avvw.Payload = FormatCode.Tagged;
		condition.avvy.Add(group);
		condition.avvw.Kind = 3;
		condition.bcoc = condition.ComputeSize();
		condition.avvw.Payload = FormatCode.Tagged;
		return condition;
	}

	/// <summary>
	/// Counterpart of BuildColumnRule with Kind 4. The criteria cell is (row, wtb - 1), so wtb 2
	/// and row 5 give (5, 1).
	/// </summary>
	private ChildRecordSet BuildRowRule(CellRange range, int row)
	{
		ChildRecordSet condition = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280633)]);
		ChildRecordSet group = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280532)]);
		int backGroundColor = ResolveSheetIndex(range, byeh);
		ChildRecordSet rule = BuildRangeCriteria(row, range.wtb() - 1, !range.wtm(), !range.wtl(), backGroundColor);
		group.avvy.Add(rule);
		rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 16);
		rule.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[2], new ParseToken(2, FormatCode.Plain), 175u);
		rule.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[3], new ParseToken(3, FormatCode.Plain), 1u);
		rule.avvx.Add(value);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		rule.avvw.Payload = FormatCode.Tagged;
		group.avvy.Add(rule);
		group.avvw.Kind = 1;
		group.bcoc = group.ComputeSize();
		group.avvw.Payload = FormatCode.Tagged;
		condition.avvy.Add(group);
		condition.avvw.Kind = 4;
		condition.bcoc = condition.ComputeSize();
		condition.avvw.Payload = FormatCode.Tagged;
		return condition;
	}

	/// <summary>
	/// Called after a record is added to target and target is resized. It resizes avvy[0] of the
	/// ruleIndex entry, then the entry itself, inner level first, and finally calls ChartBook.aicp
	/// on chartBook. Every cell-mode Add... method calls it last; skipping it leaves both outer
	/// bcoc values as they were before the addition.
	/// </summary>
	internal void AppendRuleToTarget()
	{
		ChildRecordSet inner = (ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0];
		inner.bcoc = inner.ComputeSize();
		ChildRecordSet outer = (ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1];
		outer.bcoc = outer.ComputeSize();
		ChartBook.aicp(chartBook);
	}

	/// <summary>
	/// Null or empty input is returned unchanged. Otherwise three steps run in order. If the text
	/// ends with the first marker, its last character is removed. If it then both starts and ends
	/// with the second marker, its first and last characters are removed. Finally every occurrence
	/// of the third string becomes the second marker. The trailing character must go first so that
	/// the enclosing markers can be found at both ends.
	/// </summary>
	internal static string NormalizeSheetName(string sheetName)
	{
		if (string.IsNullOrEmpty(sheetName))
		{
			return sheetName;
		}
		string text = sheetName;
		if (text.EndsWith(StringTable.xjd(-301352893)))
		{
			text = text.Substring(0, text.Length - 1);
		}
		if (text.StartsWith(StringTable.xjd(-301356183)) && text.EndsWith(StringTable.xjd(-301356183)))
		{
			text = text.Substring(1, text.Length - 2);
		}
		text = text.Replace(StringTable.xjd(-301360243), StringTable.xjd(-301356183));
		return text;
	}

	/// <summary>
	/// When byName and areaRef.wsx() are both true, pfs turns the wta() value into a name, which is
	/// normalized and looked up in byef.Worksheets; the index of that sheet is returned. In every
	/// other case wta() itself is returned. The name path needs a sheet with the normalized name to
	/// exist in byef.
	/// </summary>
	internal int ResolveSheetIndex(CellRange areaRef, bool byName)
	{
		int result = 0;
		if (byName && areaRef.wsx())
		{
			string text = pfs(areaRef.wta());
			text = NormalizeSheetName(text);
			result = byef.Worksheets[text].Index;
		}
		else
		{
			result = areaRef.wta();
		}
		return result;
	}

	/// <summary>
	/// In chart mode it emits two families of records straight into chartBook.aich.avvy and does
	/// not call AppendRuleToTarget. Outside chart mode it adds one type 36 selection with a fill to
	/// the cell-mode target. Loop bounds are inclusive, so a span whose start is above its end adds
	/// nothing.
	/// </summary>
	internal void AddChartRules(CellRange area)
	{
		if (isChartMode)
		{
			int num;
			int num2;
			int num3;
			int num4;
			// First family. Pie and Doughnut charts get one AddSeriesRules per single index; any
			// other chart type gets one AddMultiSeriesRules per line. With seriesInRows the pie
			// loop walks wtc..wth and the other loop walks wtb..wtg; without it the two spans
			// swap.
			if (seriesInRows)
			{
				if (chart.Type == ChartType.Pie || chart.Type == ChartType.Doughnut)
				{
					for (num = area.wtc(); num <= area.wth(); num++)
					{
						AddSeriesRules(area, num, -1);
					}
				}
				else
				{
					for (num2 = area.wtb(); num2 <= area.wtg(); num2++)
					{
						AddMultiSeriesRules(area, -1, num2);
					}
				}
			}
			else if (chart.Type == ChartType.Pie || chart.Type == ChartType.Doughnut)
			{
				for (num3 = area.wtb(); num3 <= area.wtg(); num3++)
				{
					AddSeriesRules(area, -1, num3);
				}
			}
			else
			{
				for (num4 = area.wtc(); num4 <= area.wth(); num4++)
				{
					AddMultiSeriesRules(area, num4, -1);
				}
			}
			// Second family. With seriesInRows a BuildColumnRule is always added for each wtb..wtg
			// index, and a BuildRowRule for each wtc..wth index only when includeCategories is
			// set. Without seriesInRows those roles swap. Example: wtc 1..3, wtb 0..1,
			// seriesInRows false, a non-pie chart and includeCategories true give three
			// multi-series conditions, two column rules and three row rules, eight records in all.
			int num5;
			int num6;
			int num7;
			int num8;
			if (seriesInRows)
			{
				for (num5 = area.wtb(); num5 <= area.wtg(); num5++)
				{
					ChildRecordSet value = BuildColumnRule(area, num5);
					chartBook.aich.avvy.Add(value);
				}
				// Returning here skips only the row rules; the first family and the column rules
				// are already appended.
				if (!includeCategories)
				{
					return;
				}
				for (num6 = area.wtc(); num6 <= area.wth(); num6++)
				{
					ChildRecordSet value2 = BuildRowRule(area, num6);
					chartBook.aich.avvy.Add(value2);
				}
			}
			else
			{
				if (includeCategories)
				{
					for (num7 = area.wtb(); num7 <= area.wtg(); num7++)
					{
						ChildRecordSet value3 = BuildColumnRule(area, num7);
						chartBook.aich.avvy.Add(value3);
					}
				}
				for (num8 = area.wtc(); num8 <= area.wth(); num8++)
				{
					ChildRecordSet value4 = BuildRowRule(area, num8);
					chartBook.aich.avvy.Add(value4);
				}
			}
			return;
		}
		// Cell-mode path. It builds the same selection as AddCellRule and adds a fill whose index
		// comes from ResolveSheetIndex.
		target = (ChildRecordSet)((ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0]).avvy[0];
		int num9 = ResolveSheetIndex(area, byeh);
		ChildRecordSet selection = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value5 = FormulaRecordReader2.NewRecord((FileTarget)selection.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 36);
		selection.avvx.Add(value5);
		ChildRecordSet firstPart = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301323899)]);
		// When wtm() is true the wth end is stored relative to anchorCell with flag false, e.g.
		// wth 5 and anchor column 2 store 3. Otherwise wth itself is stored with flag true.
		if (area.wtm())
		{
			value5 = FormulaRecordReader2.NewRecord((FileTarget)firstPart.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wth() - anchorCell.Column);
			firstPart.avvx.Add(value5);
			value5 = FormulaRecordReader2.NewRecord((FileTarget)firstPart.avvv.biby[2], new ParseToken(2, FormatCode.Plain), false);
		}
		else
		{
			value5 = FormulaRecordReader2.NewRecord((FileTarget)firstPart.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wth());
			firstPart.avvx.Add(value5);
			value5 = FormulaRecordReader2.NewRecord((FileTarget)firstPart.avvv.biby[2], new ParseToken(2, FormatCode.Plain), true);
		}
		firstPart.avvx.Add(value5);
		firstPart.avvw.Kind = 26;
		firstPart.bcoc = firstPart.ComputeSize();
		ChildRecordSet secondPart = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301323838)]);
		// Same rule for wtg against anchorCell.Row, decided by wtl(): wtg 10 with anchor row 4
		// stores 6 and false.
		if (area.wtl())
		{
			value5 = FormulaRecordReader2.NewRecord((FileTarget)secondPart.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wtg() - anchorCell.Row);
			secondPart.avvx.Add(value5);
			value5 = FormulaRecordReader2.NewRecord((FileTarget)secondPart.avvv.biby[2], new ParseToken(2, FormatCode.Plain), false);
		}
		else
		{
			value5 = FormulaRecordReader2.NewRecord((FileTarget)secondPart.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wtg());
			secondPart.avvx.Add(value5);
			value5 = FormulaRecordReader2.NewRecord((FileTarget)secondPart.avvv.biby[2], new ParseToken(2, FormatCode.Plain), true);
		}
		secondPart.avvx.Add(value5);
		secondPart.avvw.Kind = 27;
		secondPart.bcoc = secondPart.ComputeSize();
		// The fill is the selection's last child, after both coordinate parts.
		ChildRecordSet fill = BuildIndexFormula(num9);
		selection.avvy.Add(firstPart);
		selection.avvy.Add(secondPart);
		selection.avvy.Add(fill);
		selection.avvw.Kind = 1;
		selection.bcoc = selection.ComputeSize();
		target.avvy.Add(selection);
		target.bcoc = target.ComputeSize();
		AppendRuleToTarget();
	}

	public void ReadCellIndex(CellRange area)
	{
		area.wta();
	}

	/// <summary>
	/// Appends a Kind 1 selection of type 36 with a Kind 26 part for wth and a Kind 27 part for
	/// wtg. Each part is stored relative to anchorCell with flag false when wtm() or wtl() is true,
	/// and absolute with flag true otherwise. No fill is added. It does not check isChartMode, so
	/// anchorCell and ruleIndex must already be set.
	/// </summary>
	public void AddCellRule(CellRange area)
	{
		target = (ChildRecordSet)((ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0]).avvy[0];
		ChildRecordSet selection = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)selection.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 36);
		selection.avvx.Add(value);
		ChildRecordSet firstPart = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301323899)]);
		if (area.wtm())
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)firstPart.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wth() - anchorCell.Column);
			firstPart.avvx.Add(value);
			value = FormulaRecordReader2.NewRecord((FileTarget)firstPart.avvv.biby[2], new ParseToken(2, FormatCode.Plain), false);
		}
		else
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)firstPart.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wth());
			firstPart.avvx.Add(value);
			value = FormulaRecordReader2.NewRecord((FileTarget)firstPart.avvv.biby[2], new ParseToken(2, FormatCode.Plain), true);
		}
		firstPart.avvx.Add(value);
		firstPart.avvw.Kind = 26;
		firstPart.bcoc = firstPart.ComputeSize();
		ChildRecordSet secondPart = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301323838)]);
		if (area.wtl())
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)secondPart.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wtg() - anchorCell.Row);
			secondPart.avvx.Add(value);
			value = FormulaRecordReader2.NewRecord((FileTarget)secondPart.avvv.biby[2], new ParseToken(2, FormatCode.Plain), false);
		}
		else
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)secondPart.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wtg());
			secondPart.avvx.Add(value);
			value = FormulaRecordReader2.NewRecord((FileTarget)secondPart.avvv.biby[2], new ParseToken(2, FormatCode.Plain), true);
		}
		secondPart.avvx.Add(value);
		secondPart.avvw.Kind = 27;
		secondPart.bcoc = secondPart.ComputeSize();
		selection.avvy.Add(firstPart);
		selection.avvy.Add(secondPart);
		selection.avvw.Kind = 1;
		selection.bcoc = selection.ComputeSize();
		target.avvy.Add(selection);
		target.bcoc = target.ComputeSize();
		AppendRuleToTarget();
	}

	/// <summary>
	/// The range from pev.ujq() goes to AddCellRangeRules without a fill; in chart mode that method
	/// forwards it to AddChartRules.
	/// </summary>
	public override bool OnRangeCellToken()
	{
		CellRange range = pev.ujq();
		pfn(range);
		AddCellRangeRules(range, false);
		return false;
	}

	/// <summary>
	/// After the base handler, adds a type 15 record with 1 in slot 13.
	/// </summary>
	public override bool OnReadyFunction()
	{
		base.OnReadyFunction();
		AddFlaggedIntRule(15, 1, true);
		return false;
	}

	public override bool OnStartArgs()
	{
		base.OnStartArgs();
		return false;
	}

	public override bool OnEndArgs()
	{
		base.OnEndArgs();
		return false;
	}

	/// <summary>
	/// After the base handler, adds a type 14 record through AddNotBlankRule.
	/// </summary>
	public override bool OnNotBlankToken()
	{
		base.OnNotBlankToken();
		AddNotBlankRule();
		return false;
	}

	/// <summary>
	/// After the base handler, adds a type 13 record through AddBlankRule.
	/// </summary>
	public override bool OnBlankToken()
	{
		base.OnBlankToken();
		AddBlankRule();
		return false;
	}

	/// <summary>
	/// After the base handler, adds a type 25 record with 1 in slot 13.
	/// </summary>
	public override bool OnLiteralToken()
	{
		base.OnLiteralToken();
		AddFlaggedIntRule(25, 1, true);
		return false;
	}

	/// <summary>
	/// The operator handlers do not call their base method. Each passes its symbol to pfn and then
	/// to AddOperatorToken, which writes nothing in condition mode.
	/// </summary>
	public override bool OnPlusToken()
	{
		pfn('+');
		AddOperatorToken('+');
		return false;
	}

	public override bool OnMinusToken()
	{
		pfn('-');
		AddOperatorToken('-');
		return false;
	}

	public override bool OnMultiplyToken()
	{
		pfn('*');
		AddOperatorToken('*');
		return false;
	}

	public override bool OnDivideToken()
	{
		pfn('/');
		AddOperatorToken('/');
		return false;
	}

	public override bool OnPowerToken()
	{
		pfn('^');
		AddOperatorToken('^');
		return false;
	}

	public override bool OnConcatToken()
	{
		pfn('&');
		AddOperatorToken('&');
		return false;
	}

	public override bool OnLessToken()
	{
		pfn('<');
		AddOperatorToken('<');
		return false;
	}

	/// <summary>
	/// Two-character operators go to AddComparisonToken, which maps &lt;= to 10.
	/// </summary>
	public override bool OnLessEqualToken()
	{
		pfn('<', '=');
		AddComparisonToken('<', '=');
		return false;
	}

	public override bool OnEqualToken()
	{
		pfn('=');
		AddOperatorToken('=');
		return false;
	}

	/// <summary>
	/// &gt;= is passed to AddComparisonToken, which maps it to 8.
	/// </summary>
	public override bool OnGreaterEqualToken()
	{
		pfn('>', '=');
		AddComparisonToken('>', '=');
		return false;
	}

	public override bool OnGreaterToken()
	{
		pfn('>');
		AddOperatorToken('>');
		return false;
	}

	/// <summary>
	/// &lt;&gt; is passed to AddComparisonToken, which maps it to 12, the same code MapOperator
	/// gives NotEqual.
	/// </summary>
	public override bool OnNotEqualToken()
	{
		pfn('<', '>');
		AddComparisonToken('<', '>');
		return false;
	}

	/// <summary>
	/// A space reaches pfn but creates no record.
	/// </summary>
	public override bool OnSpaceToken()
	{
		pfn(' ');
		return false;
	}

	/// <summary>
	/// The literal is read from pfb after the base handler runs and cut down by ExtractQuotedText,
	/// so if pfb holds A1&amp;"abc" the rule gets abc. In cell mode AddStringRule stores it in slot
	/// 6 of a type 19 record.
	/// </summary>
	public override bool OnStringToken()
	{
		base.OnStringToken();
		string text = ExtractQuotedText(pfb.ToString());
		AddStringRule(19, text);
		return false;
	}

	/// <summary>
	/// The byte after the token is read before the base handler runs: exactly 1 gives true, and any
	/// other value gives false.
	/// </summary>
	public override bool OnBoolToken()
	{
		bool value = pev.ukq()[pev.uki() + 1] == 1;
		base.OnBoolToken();
		AddBooleanRule(value);
		return false;
	}

	/// <summary>
	/// The two bytes after the token are read as an unsigned 16-bit value before the base handler,
	/// so the value lies in 0..65535. AddNumericRule therefore never adds its trailing type 13
	/// record for an integer token.
	/// </summary>
	public override bool OnIntToken()
	{
		int value = BitConverter.ToUInt16(pev.ukq(), pev.uki() + 1);
		base.OnIntToken();
		AddNumericRule(value);
		return false;
	}

	/// <summary>
	/// The eight bytes after the token are read as a double before the base handler. In cell mode a
	/// negative value makes AddNumericRule store its magnitude and follow it with a type 13 record:
	/// -2.5 becomes 2.5, then type 13.
	/// </summary>
	public override bool OnDoubleToken()
	{
		double value = BitConverter.ToDouble(pev.ukq(), pev.uki() + 1);
		base.OnDoubleToken();
		AddNumericRule(value);
		return false;
	}

	/// <summary>
	/// Walks pfm after the base handler. Strings become type 19 records and doubles become numeric
	/// records; booleans and any other items add nothing. One type 24 record carrying pfl and pfk
	/// is added afterwards. Example: {1, "a", TRUE} yields a numeric 1, a string a, then the type
	/// 24 record.
	/// </summary>
	public override bool OnArrayToken()
	{
		base.OnArrayToken();
		foreach (object item in pfm)
		{
			if (item is string)
			{
				AddStringRule(19, (string)item);
				continue;
			}
			if (item is bool)
			{
				continue;
			}
			if (item is double)
			{
				AddNumericRule((double)item);
			}
		}
		AddIntPairRule(pfl, pfk);
		return false;
	}

	/// <summary>
	/// When pev.uja() is true only the base handler runs. Otherwise the fill flag is passed only
	/// outside chart mode; in chart mode AddCellRangeRules ignores the flag and goes to
	/// AddChartRules.
	/// </summary>
	public override bool OnRangeToken()
	{
		if (pev.uja())
		{
			base.OnRangeToken();
			return false;
		}
		CellRange range = pev.ujk((EvalContext2)this);
		pfn(range);
		if (isChartMode)
		{
			AddCellRangeRules(range, false);
		}
		else
		{
			AddCellRangeRules(range, true);
		}
		return false;
	}

	/// <summary>
	/// Compares against two fixed names; for either one, OnFunctionOperand and OnNameToken add no
	/// record.
	/// </summary>
	private static bool IsSkippedFunction(string text)
	{
		return text == StringTable.xjd(-301464144) || text == StringTable.xjd(-301458176);
	}

	/// <summary>
	/// The name id is read as a UInt16 after the token, before the base handler runs. Unless the
	/// name is skipped, its parsed function id goes into slot 2 and formulaValue.uvs().qqj() into
	/// slot 3 of a type 16 record.
	/// </summary>
	public override bool OnNameToken()
	{
		FormulaValue formulaValue = FormulaValue.uvv(BitConverter.ToUInt16(pev.ukq(), pev.uki() + 1));
		base.OnNameToken();
		if (IsSkippedFunction(formulaValue.uvq()))
		{
			return false;
		}
		uint functionId = FormulaCellResolver.ParseFunctionId(formulaValue.uvq());
		AddUintRule(formulaValue.uvs().qqj(), functionId);
		return false;
	}

	/// <summary>
	/// Appends one Kind 1 selection to target, holding a type code, an optional fill, then either a
	/// single column part or a Kind 33 flags record followed by a Kind 40 bounds record. Each range
	/// end is written as an absolute index when its flag is set and as an offset from anchorCell
	/// otherwise. The pairings are wtf with wtc, wtk with wth, wte with wtb, and wtj with wtg. In
	/// chart mode the range goes to AddChartRules and withColor has no effect.
	/// </summary>
	public void AddCellRangeRules(CellRange area, bool withColor)
	{
		if (isChartMode)
		{
			area.wta();
			AddChartRules(area);
			return;
		}
		target = (ChildRecordSet)((ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0]).avvy[0];
		ChildRecordSet selection = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = null;
		// Type 36 only when wtg equals 1048575 and wtc equals wth. Every other range gets type 67.
		if (area.wtg() == 1048575 && area.wtc() == area.wth())
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)selection.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 36);
		}
		else
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)selection.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 67);
		}
		selection.avvx.Add(value);
		// This fill is built inline with the same layout as BuildIndexFormula. It is added before
		// the coordinate records, so it becomes the selection's first child.
		if (withColor)
		{
			int colorIndex = ResolveSheetIndex(area, byeh);
			ChildRecordSet fill = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280739)]);
			ChildRecordSet color = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279037)]);
			uint fgColorAlpha;
			uint fgColorRed;
			uint fgColorGreen;
			uint fgColorBlue;
			CellRef.awwp(SheetLayoutBuilder.SheetNames[colorIndex], out fgColorAlpha, out fgColorRed, out fgColorGreen, out fgColorBlue);
			value = FormulaRecordReader2.NewRecord((FileTarget)color.avvv.biby[2], new ParseToken(2, FormatCode.Plain), fgColorAlpha);
			color.avvx.Add(value);
			value = FormulaRecordReader2.NewRecord((FileTarget)color.avvv.biby[3], new ParseToken(3, FormatCode.Plain), fgColorRed);
			color.avvx.Add(value);
			value = FormulaRecordReader2.NewRecord((FileTarget)color.avvv.biby[4], new ParseToken(4, FormatCode.Plain), fgColorGreen);
			color.avvx.Add(value);
			value = FormulaRecordReader2.NewRecord((FileTarget)color.avvv.biby[5], new ParseToken(5, FormatCode.Plain), fgColorBlue);
			color.avvx.Add(value);
			color.avvw.Kind = 1;
			color.bcoc = color.ComputeSize();
			fill.avvy.Add(color);
			fill.avvw.Kind = 28;
			fill.bcoc = fill.ComputeSize();
			selection.avvy.Add(fill);
		}
		// Three layouts follow. A single column with wtb 0 and wtg 1048575 gets one Kind 26 part.
		// Several such columns get flags plus bounds with column spans only. Any other range gets
		// flags plus bounds with both column and row spans.
		if (area.wtg() == 1048575 && area.wtb() == 0 && area.wtc() == area.wth())
		{
			ChildRecordSet column = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301323899)]);
			CellValueNode columnValue;
			// The column is written absolute only when both wtk and wtf are set; otherwise it is
			// an offset, e.g. wth 7 with anchor column 3 stores 4. The flag stored next is wtk
			// alone.
			if (area.wtk() && area.wtf())
			{
				columnValue = FormulaRecordReader2.NewRecord((FileTarget)column.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wth());
			}
			else
			{
				columnValue = FormulaRecordReader2.NewRecord((FileTarget)column.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wth() - anchorCell.Column);
			}
			column.avvx.Add(columnValue);
			bool fixedColumn = area.wtk();
			CellValueNode flagValue = FormulaRecordReader2.NewRecord((FileTarget)column.avvv.biby[2], new ParseToken(2, FormatCode.Plain), fixedColumn);
			column.avvx.Add(flagValue);
			column.avvw.Kind = 26;
			column.bcoc = column.ComputeSize();
			selection.avvy.Add(column);
		}
		else if (area.wtg() == 1048575 && area.wtb() == 0 && area.wtc() != area.wth())
		{
			// Flag slots 1 and 3 are fixed at false here; slots 2 and 4 mirror wtf and wtk.
			ChildRecordSet flags = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280682)]);
			value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[1], new ParseToken(1, FormatCode.Plain), false);
			flags.avvx.Add(value);
			if (area.wtf())
			{
				value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[2], new ParseToken(2, FormatCode.Plain), true);
			}
			else
			{
				value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[2], new ParseToken(2, FormatCode.Plain), false);
			}
			flags.avvx.Add(value);
			value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[3], new ParseToken(3, FormatCode.Plain), false);
			flags.avvx.Add(value);
			if (area.wtk())
			{
				value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[4], new ParseToken(4, FormatCode.Plain), true);
			}
			else
			{
				value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[4], new ParseToken(4, FormatCode.Plain), false);
			}
			flags.avvx.Add(value);
			flags.avvw.Kind = 33;
			flags.bcoc = flags.ComputeSize();
			selection.avvy.Add(flags);
			// The bounds record always carries true in slot 5, and its children describe the
			// column ends.
			ChildRecordSet bounds = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280352)]);
			value = FormulaRecordReader2.NewRecord((FileTarget)bounds.avvv.biby[5], new ParseToken(5, FormatCode.Plain), true);
			bounds.avvx.Add(value);
			// Each of these four branches ends with a Kind 4 record holding 2147483647, which is
			// int.MaxValue as a uint. The branches differ only in how the column ends are written.
			// With neither flag set there is one Kind 1 offset span from wtc - column to wth -
			// column.
			if (!area.wtf() && !area.wtk())
			{
				ChildRecordSet span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301324022)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wtc() - anchorCell.Column);
				span.avvx.Add(value);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[2], new ParseToken(2, FormatCode.Plain), area.wth() - anchorCell.Column);
				span.avvx.Add(value);
				span.avvw.Kind = 1;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
				span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280277)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), 2147483647u);
				span.avvx.Add(value);
				span.avvw.Kind = 4;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
			}
			else if (area.wtf() && !area.wtk())
			{
				ChildRecordSet span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301324022)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wtc() + 1 - anchorCell.Column);
				span.avvx.Add(value);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[2], new ParseToken(2, FormatCode.Plain), area.wth() - anchorCell.Column);
				span.avvx.Add(value);
				span.avvw.Kind = 1;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
				span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280277)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), (uint)area.wtc());
				span.avvx.Add(value);
				span.avvw.Kind = 3;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
				span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280277)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), 2147483647u);
				span.avvx.Add(value);
				span.avvw.Kind = 4;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
			}
			else if (!area.wtf() && area.wtk())
			{
				ChildRecordSet span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301324022)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wtc() - anchorCell.Column);
				span.avvx.Add(value);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[2], new ParseToken(2, FormatCode.Plain), area.wth() - 1 - anchorCell.Column);
				span.avvx.Add(value);
				span.avvw.Kind = 1;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
				span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280277)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), (uint)area.wth());
				span.avvx.Add(value);
				span.avvw.Kind = 3;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
				span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280277)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), 2147483647u);
				span.avvx.Add(value);
				span.avvw.Kind = 4;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
			}
			else if (area.wtf() && area.wtk())
			{
				ChildRecordSet span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280277)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), (uint)area.wtc());
				span.avvx.Add(value);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[2], new ParseToken(2, FormatCode.Plain), (uint)area.wth());
				span.avvx.Add(value);
				span.avvw.Kind = 3;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
				span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280277)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), 2147483647u);
				span.avvx.Add(value);
				span.avvw.Kind = 4;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
			}
			bounds.avvw.Kind = 40;
			bounds.bcoc = bounds.ComputeSize();
			selection.avvy.Add(bounds);
		}
		else
		{
			// General range: flag slots 1 to 4 mirror wte, wtf, wtj and wtk.
			ChildRecordSet flags = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280682)]);
			if (area.wte())
			{
				value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[1], new ParseToken(1, FormatCode.Plain), true);
			}
			else
			{
				value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[1], new ParseToken(1, FormatCode.Plain), false);
			}
			flags.avvx.Add(value);
			if (area.wtf())
			{
				value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[2], new ParseToken(2, FormatCode.Plain), true);
			}
			else
			{
				value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[2], new ParseToken(2, FormatCode.Plain), false);
			}
			flags.avvx.Add(value);
			if (area.wtj())
			{
				value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[3], new ParseToken(3, FormatCode.Plain), true);
			}
			else
			{
				value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[3], new ParseToken(3, FormatCode.Plain), false);
			}
			flags.avvx.Add(value);
			if (area.wtk())
			{
				value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[4], new ParseToken(4, FormatCode.Plain), true);
			}
			else
			{
				value = FormulaRecordReader2.NewRecord((FileTarget)flags.avvv.biby[4], new ParseToken(4, FormatCode.Plain), false);
			}
			flags.avvx.Add(value);
			flags.avvw.Kind = 33;
			flags.bcoc = flags.ComputeSize();
			selection.avvy.Add(flags);
			ChildRecordSet bounds = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280352)]);
			value = FormulaRecordReader2.NewRecord((FileTarget)bounds.avvv.biby[5], new ParseToken(5, FormatCode.Plain), true);
			bounds.avvx.Add(value);
			// Column ends follow the same scheme as the multi-column case but without the trailing
			// Kind 4 record. With wtf only, the absolute Kind 3 record comes before the offset
			// span instead of after it.
			if (area.wtf() && area.wtk())
			{
				ChildRecordSet span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280277)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), (uint)area.wtc());
				span.avvx.Add(value);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[2], new ParseToken(2, FormatCode.Plain), (uint)area.wth());
				span.avvx.Add(value);
				span.avvw.Kind = 3;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
			}
			else if (area.wtf() && !area.wtk())
			{
				ChildRecordSet span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280277)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), (uint)area.wtc());
				span.avvx.Add(value);
				span.avvw.Kind = 3;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
				span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301324022)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wtc() + 1 - anchorCell.Column);
				span.avvx.Add(value);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[2], new ParseToken(2, FormatCode.Plain), area.wth() - anchorCell.Column);
				span.avvx.Add(value);
				span.avvw.Kind = 1;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
			}
			else if (!area.wtf() && area.wtk())
			{
				ChildRecordSet span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301324022)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wtc() - anchorCell.Column);
				span.avvx.Add(value);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[2], new ParseToken(2, FormatCode.Plain), area.wth() - 1 - anchorCell.Column);
				span.avvx.Add(value);
				span.avvw.Kind = 1;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
				span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280277)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), (uint)area.wth());
				span.avvx.Add(value);
				span.avvw.Kind = 3;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
			}
			else
			{
				ChildRecordSet span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301324022)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wtc() - anchorCell.Column);
				span.avvx.Add(value);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[2], new ParseToken(2, FormatCode.Plain), area.wth() - anchorCell.Column);
				span.avvx.Add(value);
				span.avvw.Kind = 1;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
			}
			// Row ends use wtb and wtg against anchorCell.Row, with Kind 4 for absolute values and
			// Kind 2 for offsets. Example: wtb 2, wtg 5, anchor row 1, wte set and wtj clear give
			// absolute 2, then offset span 2..4.
			if (area.wte() && area.wtj())
			{
				ChildRecordSet span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280277)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), (uint)area.wtb());
				span.avvx.Add(value);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[2], new ParseToken(2, FormatCode.Plain), (uint)area.wtg());
				span.avvx.Add(value);
				span.avvw.Kind = 4;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
			}
			else if (area.wte() && !area.wtj())
			{
				ChildRecordSet span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280277)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), (uint)area.wtb());
				span.avvx.Add(value);
				span.avvw.Kind = 4;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
				span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301324022)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wtb() + 1 - anchorCell.Row);
				span.avvx.Add(value);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[2], new ParseToken(2, FormatCode.Plain), area.wtg() - anchorCell.Row);
				span.avvx.Add(value);
				span.avvw.Kind = 2;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
			}
			else if (!area.wte() && area.wtj())
			{
				ChildRecordSet span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301324022)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wtb() - anchorCell.Row);
				span.avvx.Add(value);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[2], new ParseToken(2, FormatCode.Plain), area.wtg() - 1 - anchorCell.Row);
				span.avvx.Add(value);
				span.avvw.Kind = 2;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
				span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280277)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), (uint)area.wtg());
				span.avvx.Add(value);
				span.avvw.Kind = 4;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
			}
			else
			{
				ChildRecordSet span = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301324022)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[1], new ParseToken(1, FormatCode.Plain), area.wtb() - anchorCell.Row);
				span.avvx.Add(value);
				value = FormulaRecordReader2.NewRecord((FileTarget)span.avvv.biby[2], new ParseToken(2, FormatCode.Plain), area.wtg() - anchorCell.Row);
				span.avvx.Add(value);
				span.avvw.Kind = 2;
				span.bcoc = span.ComputeSize();
				bounds.avvy.Add(span);
			}
			bounds.avvw.Kind = 40;
			bounds.bcoc = bounds.ComputeSize();
			selection.avvy.Add(bounds);
		}
		// The selection is sized only after all its children are attached, then appended.
		// AppendRuleToTarget resizes the levels above target.
		selection.avvw.Kind = 1;
		selection.bcoc = selection.ComputeSize();
		target.avvy.Add(selection);
		target.bcoc = target.ComputeSize();
		AppendRuleToTarget();
	}

	/// <summary>
	/// In cell mode it appends a type 16 record with color in slot 2 and row in slot 3; every
	/// caller passes a parsed function id as color. In condition mode it acts only for
	/// ContainsBlanks and NotContainsBlanks conditions and writes nothing when color is 77.
	/// </summary>
	public void AddUintRule(int row, uint color)
	{
		ChildRecordSet rule;
		if (!buildsCondition)
		{
			target = (ChildRecordSet)((ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0]).avvy[0];
			rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
			CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 16);
			rule.avvx.Add(value);
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[2], new ParseToken(2, FormatCode.Plain), color);
			rule.avvx.Add(value);
			// row is cast to uint, so a negative row would wrap, e.g. -1 becomes 4294967295.
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[3], new ParseToken(3, FormatCode.Plain), (uint)row);
			rule.avvx.Add(value);
			rule.avvw.Kind = 1;
			rule.bcoc = rule.ComputeSize();
			target.avvy.Add(rule);
			target.bcoc = target.ComputeSize();
			AppendRuleToTarget();
			return;
		}
		// Any other condition type falls through this method without output.
		if (formatCondition.Type == FormatConditionType.ContainsBlanks || formatCondition.Type == FormatConditionType.NotContainsBlanks)
		{
			// Expression rules get a single Kind 1 condition. NotContainsBlanks passes true to
			// AddCellSpecRules, which adds one extra type 16 record.
			if (isExpressionRule)
			{
				ChildRecordSet condition = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280633)]);
				if (color != 77)
				{
					if (formatCondition.Type == FormatConditionType.ContainsBlanks)
					{
						AddCellSpecRules(condition, 1, color, false);
					}
					else
					{
						AddCellSpecRules(condition, 1, color, true);
					}
					conditionNode.avvy.Add(condition);
				}
				return;
			}
			if (color == 77)
			{
				return;
			}
			// Non-expression output is three records in order: Kind 5 and Kind 6 records each
			// holding 0, then a Kind 7 condition.
			ChildRecordSet colors = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322573)]);
			CellValueNode value2 = FormulaRecordReader2.NewRecord((FileTarget)colors.avvv.biby[1], new ParseToken(1, FormatCode.Plain), 0);
			colors.avvx.Add(value2);
			colors.avvw.Kind = 5;
			colors.bcoc = colors.ComputeSize();
			conditionNode.avvy.Add(colors);
			colors = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322573)]);
			value2 = FormulaRecordReader2.NewRecord((FileTarget)colors.avvv.biby[1], new ParseToken(1, FormatCode.Plain), 0);
			colors.avvx.Add(value2);
			colors.avvw.Kind = 6;
			colors.bcoc = colors.ComputeSize();
			conditionNode.avvy.Add(colors);
			ChildRecordSet blankCondition = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280633)]);
			if (formatCondition.Type == FormatConditionType.ContainsBlanks)
			{
				AddCellSpecRules(blankCondition, 7, color, false);
			}
			else
			{
				AddCellSpecRules(blankCondition, 7, color, true);
			}
			conditionNode.avvy.Add(blankCondition);
		}
	}

	/// <summary>
	/// Appends a type 18 record with the flag in slot 5, using Numeric format. It does not check
	/// buildsCondition, so it needs the cell-mode fields chartBook and ruleIndex.
	/// </summary>
	public void AddBooleanRule(bool value)
	{
		target = (ChildRecordSet)((ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0]).avvy[0];
		ChildRecordSet rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 18);
		rule.avvx.Add(node);
		if (value)
		{
			node = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[5], new ParseToken(5, FormatCode.Numeric), value);
			rule.avvx.Add(node);
		}
		else
		{
			node = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[5], new ParseToken(5, FormatCode.Numeric), value);
			rule.avvx.Add(node);
		}
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		target.avvy.Add(rule);
		target.bcoc = target.ComputeSize();
		AppendRuleToTarget();
	}

	/// <summary>
	/// Cell mode stores only the magnitude in slot 4 of a type 17 record, then appends a type 13
	/// record when value is below zero: -2.5 gives 2.5, then type 13. Zero and NaN get no second
	/// record, since NaN fails both comparisons. Condition mode skips blank-type conditions and
	/// isValueRule; otherwise it adds one Kind 1 number test for expression rules, or the Kind 5,
	/// 6, 7 triple for the rest.
	/// </summary>
	public void AddNumericRule(double value)
	{
		if (!buildsCondition)
		{
			target = (ChildRecordSet)((ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0]).avvy[0];
			ChildRecordSet rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
			CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 17);
			rule.avvx.Add(node);
			if (value > 0.0)
			{
				node = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[4], new ParseToken(4, FormatCode.Numeric), value);
				rule.avvx.Add(node);
			}
			else
			{
				node = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[4], new ParseToken(4, FormatCode.Numeric), Math.Abs(value));
				rule.avvx.Add(node);
			}
			rule.avvw.Kind = 1;
			rule.bcoc = rule.ComputeSize();
			target.avvy.Add(rule);
			target.bcoc = target.ComputeSize();
			AppendRuleToTarget();
			// The type 13 record is appended after AppendRuleToTarget has run for the number, so
			// it follows the number in target.
			if (value < 0.0)
			{
				AddBlankRule();
			}
			return;
		}
		if (formatCondition.Type == FormatConditionType.ContainsBlanks || formatCondition.Type == FormatConditionType.NotContainsBlanks)
		{
			return;
		}
		if (isValueRule)
		{
			return;
		}
		if (isExpressionRule)
		{
			ChildRecordSet condition = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280633)]);
			AddNumberTestRule(condition, 1, value);
			conditionNode.avvy.Add(condition);
			return;
		}
		// The Kind 5 record keeps the sign of value in its Kind 2 child, while the Kind 7 test
		// from AddNumberTestRule stores Math.Abs(value).
		ChildRecordSet colors = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322573)]);
		CellValueNode value2 = FormulaRecordReader2.NewRecord((FileTarget)colors.avvv.biby[1], new ParseToken(1, FormatCode.Plain), 1);
		colors.avvx.Add(value2);
		ChildRecordSet color = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322606)]);
		CellValueNode value3 = FormulaRecordReader2.NewRecord((FileTarget)color.avvv.biby[1], new ParseToken(1, FormatCode.Numeric), value);
		color.avvx.Add(value3);
		color.avvw.Kind = 2;
		color.bcoc = color.ComputeSize();
		colors.avvy.Add(color);
		colors.avvw.Kind = 5;
		colors.bcoc = colors.ComputeSize();
		conditionNode.avvy.Add(colors);
		ChildRecordSet emptyColors = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322573)]);
		value2 = FormulaRecordReader2.NewRecord((FileTarget)emptyColors.avvv.biby[1], new ParseToken(1, FormatCode.Plain), 0);
		emptyColors.avvx.Add(value2);
		emptyColors.avvw.Kind = 6;
		emptyColors.bcoc = emptyColors.ComputeSize();
		conditionNode.avvy.Add(emptyColors);
		ChildRecordSet numberCondition = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280633)]);
		AddNumberTestRule(numberCondition, 7, value);
		conditionNode.avvy.Add(numberCondition);
	}

	/// <summary>
	/// Equal gives 11 and NotEqual gives 12, the same codes that AddOperatorToken uses for = and
	/// AddComparisonToken uses for &lt;&gt;. Every other operator gives -1.
	/// </summary>
	internal int MapOperator(OperatorType oper)
	{
		int result = -1;
		switch (oper)
		{
		case OperatorType.Equal:
			result = 11;
			break;
		case OperatorType.NotEqual:
			result = 12;
			break;
		}
		return result;
	}

	/// <summary>
	/// Fills r with one group. The group holds a type 63 record carrying a Kind 28 background built
	/// from the worksheet's SheetNames entry, then a type 16 record with 69 and 1, and when
	/// notBlank is true a second type 16 record with 96 and 1. r's Kind becomes index: callers pass
	/// 1 for expression rules and 7 otherwise.
	/// </summary>
	internal void AddCellSpecRules(ChildRecordSet r, int index, uint color, bool notBlank)
	{
		ChildRecordSet group = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280532)]);
		ChildRecordSet rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 63);
		rule.avvx.Add(value);
		ChildRecordSet background = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280739)]);
		background.avvy.Add(ChartFactory.mwt(SheetLayoutBuilder.SheetNames[worksheet.Index], 1));
		background.avvw.Kind = 28;
		background.bcoc = background.ComputeSize();
		rule.avvy.Add(background);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		group.avvy.Add(rule);
		rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 16);
		rule.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[2], new ParseToken(2, FormatCode.Plain), 69u);
		rule.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[3], new ParseToken(3, FormatCode.Plain), 1u);
		rule.avvx.Add(value);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		group.avvy.Add(rule);
		if (notBlank)
		{
			rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 16);
			rule.avvx.Add(value);
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[2], new ParseToken(2, FormatCode.Plain), 96u);
			rule.avvx.Add(value);
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[3], new ParseToken(3, FormatCode.Plain), 1u);
			rule.avvx.Add(value);
			rule.avvw.Kind = 1;
			rule.bcoc = rule.ComputeSize();
			group.avvy.Add(rule);
		}
		group.avvw.Kind = 1;
		group.bcoc = group.ComputeSize();
		r.avvy.Add(group);
		r.avvw.Kind = index;
		r.bcoc = r.ComputeSize();
	}

	/// <summary>
	/// Group order is the background record, then a type 17 record with Math.Abs(condition) in slot
	/// 4, then a record typed by ChartFactory.mws(formatCondition.Operator). xe's Kind becomes
	/// index. formatCondition and worksheet must both be set.
	/// </summary>
	internal void AddNumberTestRule(ChildRecordSet xe, int index, double condition)
	{
		ChildRecordSet group = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280532)]);
		ChildRecordSet rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 63);
		rule.avvx.Add(value);
		ChildRecordSet background = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280739)]);
		background.avvy.Add(ChartFactory.mwt(SheetLayoutBuilder.SheetNames[worksheet.Index], 1));
		background.avvw.Kind = 28;
		background.bcoc = background.ComputeSize();
		rule.avvy.Add(background);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		group.avvy.Add(rule);
		rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 17);
		rule.avvx.Add(value);
		double value2 = Math.Abs(condition);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[4], new ParseToken(4, FormatCode.Numeric), value2);
		rule.avvx.Add(value);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		group.avvy.Add(rule);
		rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		// The operator code from ChartFactory.mws goes directly into slot 1 as the record's type.
		var operatorCode = ChartFactory.mws(formatCondition.Operator);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), (int)operatorCode);
		rule.avvx.Add(value);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		group.avvy.Add(rule);
		group.avvw.Kind = 1;
		group.bcoc = group.ComputeSize();
		xe.avvy.Add(group);
		xe.avvw.Kind = index;
		xe.bcoc = xe.ComputeSize();
	}

	/// <summary>
	/// The group starts with the text in slot 6 of a type 19 record, then the background record,
	/// then a type 16 record with 296 and 2. After that it adds records chosen by
	/// formatCondition.Type, and xe's Kind becomes index.
	/// </summary>
	internal void AddTextTestRule(ChildRecordSet xe, int index, string condition)
	{
		ChildRecordSet group = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280532)]);
		ChildRecordSet rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 19);
		rule.avvx.Add(value);
		CellValueNode value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[6], new ParseToken(6, FormatCode.Tagged), condition);
		rule.avvx.Add(value2);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		group.avvy.Add(rule);
		rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 63);
		rule.avvx.Add(value);
		ChildRecordSet background = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280739)]);
		background.avvy.Add(ChartFactory.mwt(SheetLayoutBuilder.SheetNames[worksheet.Index], 1));
		background.avvw.Kind = 28;
		background.bcoc = background.ComputeSize();
		rule.avvy.Add(background);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		group.avvy.Add(rule);
		rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 16);
		rule.avvx.Add(value);
		value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[2], new ParseToken(2, FormatCode.Plain), 296u);
		rule.avvx.Add(value2);
		value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[3], new ParseToken(3, FormatCode.Plain), 2u);
		rule.avvx.Add(value2);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		group.avvy.Add(rule);
		// ContainsText adds type 16 records with 70,1 and 96,1, while NotContainsText adds only
		// 70,1. BeginsWith adds a type 17 record holding 1.0, then type 11. EndsWith adds the text
		// again, then type 16 records with 77,1 and 124,2. Any other type adds nothing more.
		switch (formatCondition.Type)
		{
		case FormatConditionType.ContainsText:
			rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 16);
			rule.avvx.Add(value);
			value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[2], new ParseToken(2, FormatCode.Plain), 70u);
			rule.avvx.Add(value2);
			value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[3], new ParseToken(3, FormatCode.Plain), 1u);
			rule.avvx.Add(value2);
			rule.avvw.Kind = 1;
			rule.bcoc = rule.ComputeSize();
			group.avvy.Add(rule);
			rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 16);
			rule.avvx.Add(value);
			value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[2], new ParseToken(2, FormatCode.Plain), 96u);
			rule.avvx.Add(value2);
			value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[3], new ParseToken(3, FormatCode.Plain), 1u);
			rule.avvx.Add(value2);
			rule.avvw.Kind = 1;
			rule.bcoc = rule.ComputeSize();
			group.avvy.Add(rule);
			break;
		case FormatConditionType.NotContainsText:
			rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 16);
			rule.avvx.Add(value);
			value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[2], new ParseToken(2, FormatCode.Plain), 70u);
			rule.avvx.Add(value2);
			value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[3], new ParseToken(3, FormatCode.Plain), 1u);
			rule.avvx.Add(value2);
			rule.avvw.Kind = 1;
			rule.bcoc = rule.ComputeSize();
			group.avvy.Add(rule);
			break;
		case FormatConditionType.BeginsWith:
			rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 17);
			rule.avvx.Add(value);
			CellValueNode value3 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[4], new ParseToken(4, FormatCode.Numeric), 1.0);
			rule.avvx.Add(value3);
			rule.avvw.Kind = 1;
			rule.bcoc = rule.ComputeSize();
			group.avvy.Add(rule);
			rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 11);
			rule.avvx.Add(value);
			rule.avvw.Kind = 1;
			rule.bcoc = rule.ComputeSize();
			group.avvy.Add(rule);
			break;
		case FormatConditionType.EndsWith:
			rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 19);
			rule.avvx.Add(value);
			value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[6], new ParseToken(6, FormatCode.Tagged), condition);
			rule.avvx.Add(value2);
			rule.avvw.Kind = 1;
			rule.bcoc = rule.ComputeSize();
			group.avvy.Add(rule);
			rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 16);
			rule.avvx.Add(value);
			value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[2], new ParseToken(2, FormatCode.Plain), 77u);
			rule.avvx.Add(value2);
			value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[3], new ParseToken(3, FormatCode.Plain), 1u);
			rule.avvx.Add(value2);
			rule.avvw.Kind = 1;
			rule.bcoc = rule.ComputeSize();
			group.avvy.Add(rule);
			rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 16);
			rule.avvx.Add(value);
			value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[2], new ParseToken(2, FormatCode.Plain), 124u);
			rule.avvx.Add(value2);
			value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[3], new ParseToken(3, FormatCode.Plain), 2u);
			rule.avvx.Add(value2);
			rule.avvw.Kind = 1;
			rule.bcoc = rule.ComputeSize();
			group.avvy.Add(rule);
			break;
		}
		group.avvw.Kind = 1;
		group.bcoc = group.ComputeSize();
		xe.avvy.Add(group);
		xe.avvw.Kind = index;
		xe.bcoc = xe.ComputeSize();
	}

	/// <summary>
	/// Appends a type 14 record with no value slots.
	/// </summary>
	public void AddNotBlankRule()
	{
		target = (ChildRecordSet)((ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0]).avvy[0];
		ChildRecordSet rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 14);
		rule.avvx.Add(value);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		target.avvy.Add(rule);
		target.bcoc = target.ComputeSize();
		AppendRuleToTarget();
	}

	/// <summary>
	/// Appends a type 13 record with no value slots. AddNumericRule also calls it right after a
	/// negative number.
	/// </summary>
	public void AddBlankRule()
	{
		target = (ChildRecordSet)((ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0]).avvy[0];
		ChildRecordSet rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 13);
		rule.avvx.Add(value);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		target.avvy.Add(rule);
		target.bcoc = target.ComputeSize();
		AppendRuleToTarget();
	}

	/// <summary>
	/// Appends a type 24 record with the two ints cast to uint in slots 11 and 12; OnArrayToken
	/// passes pfl and pfk.
	/// </summary>
	public void AddIntPairRule(int opInner, int type)
	{
		target = (ChildRecordSet)((ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0]).avvy[0];
		ChildRecordSet rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 24);
		rule.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[11], new ParseToken(11, FormatCode.Plain), (uint)opInner);
		rule.avvx.Add(value);
		value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[12], new ParseToken(12, FormatCode.Plain), (uint)type);
		rule.avvx.Add(value);
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		target.avvy.Add(rule);
		target.bcoc = target.ComputeSize();
		AppendRuleToTarget();
	}

	/// <summary>
	/// operType becomes the type code, and slot 13 is written only when withType is true. Both
	/// callers pass withType true with type 1.
	/// </summary>
	public void AddFlaggedIntRule(int operType, int type, bool withType)
	{
		target = (ChildRecordSet)((ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0]).avvy[0];
		ChildRecordSet rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), operType);
		rule.avvx.Add(value);
		if (withType)
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[13], new ParseToken(13, FormatCode.Plain), (uint)type);
			rule.avvx.Add(value);
		}
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		target.avvy.Add(rule);
		target.bcoc = target.ComputeSize();
		AppendRuleToTarget();
	}

	/// <summary>
	/// Cell mode writes text into slot 6 of a type 19 record. Condition mode writes nothing when
	/// isValueRule is set, and one Kind 1 text test for expression rules. Otherwise it writes a
	/// Kind 5 record with 3 in slot 1 and a Kind 2 child holding text in slot 4, then a Kind 6
	/// record with 0, then a Kind 7 text test. Unlike AddNumericRule, it does not skip blank-type
	/// conditions.
	/// </summary>
	public void AddStringRule(int index, string text)
	{
		ChildRecordSet rule;
		ChildRecordSet condition;
		if (!buildsCondition)
		{
			target = (ChildRecordSet)((ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0]).avvy[0];
			rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
			CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 19);
			rule.avvx.Add(value);
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[6], new ParseToken(6, FormatCode.Tagged), text);
			rule.avvx.Add(value);
			rule.avvw.Kind = 1;
			rule.bcoc = rule.ComputeSize();
			target.avvy.Add(rule);
			target.bcoc = target.ComputeSize();
			AppendRuleToTarget();
			return;
		}
		if (isValueRule)
		{
			return;
		}
		if (isExpressionRule)
		{
			condition = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280633)]);
			AddTextTestRule(condition, 1, text);
			conditionNode.avvy.Add(condition);
			return;
		}
		// The text goes into slot 4 of the Kind 2 child here, while AddTextTestRule stores it in
		// slot 6 of its type 19 record.
		rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322573)]);
		CellValueNode value2 = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Plain), 3);
		rule.avvx.Add(value2);
		ChildRecordSet color = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322606)]);
		value2 = FormulaRecordReader2.NewRecord((FileTarget)color.avvv.biby[4], new ParseToken(4, FormatCode.Tagged), text);
		color.avvx.Add(value2);
		color.avvw.Kind = 2;
		color.bcoc = color.ComputeSize();
		rule.avvy.Add(color);
		rule.avvw.Kind = 5;
		rule.bcoc = rule.ComputeSize();
		conditionNode.avvy.Add(rule);
		color = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322573)]);
		value2 = FormulaRecordReader2.NewRecord((FileTarget)color.avvv.biby[1], new ParseToken(1, FormatCode.Plain), 0);
		color.avvx.Add(value2);
		color.avvw.Kind = 6;
		color.bcoc = color.ComputeSize();
		conditionNode.avvy.Add(color);
		condition = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280633)]);
		AddTextTestRule(condition, 7, text);
		conditionNode.avvy.Add(condition);
	}

	/// <summary>
	/// Maps nine operator characters to type codes: + 1, - 2, * 3, / 4, ^ 5, &amp; 6, &gt; 7, &lt;
	/// 9 and = 11. Any other character throws a CellsException of type IO before anything is added
	/// to target. Condition mode returns before the switch, so it never throws there.
	/// </summary>
	public void AddOperatorToken(char opFlag)
	{
		if (buildsCondition)
		{
			_ = formatCondition.Type;
			return;
		}
		target = (ChildRecordSet)((ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0]).avvy[0];
		ChildRecordSet rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = null;
		switch (opFlag)
		{
		case '+':
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 1);
			rule.avvx.Add(value);
			break;
		case '-':
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 2);
			rule.avvx.Add(value);
			break;
		case '*':
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 3);
			rule.avvx.Add(value);
			break;
		case '/':
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 4);
			rule.avvx.Add(value);
			break;
		case '^':
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 5);
			rule.avvx.Add(value);
			break;
		case '&':
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 6);
			rule.avvx.Add(value);
			break;
		case '<':
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 9);
			rule.avvx.Add(value);
			break;
		case '>':
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 7);
			rule.avvx.Add(value);
			break;
		case '=':
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 11);
			rule.avvx.Add(value);
			break;
		default:
			throw new CellsException(ExceptionType.IO, StringTable.xjd(-301322507));
		}
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		target.avvy.Add(rule);
		target.bcoc = target.ComputeSize();
		AppendRuleToTarget();
	}

	/// <summary>
	/// Maps &gt;= to 8, &lt;= to 10 and &lt;&gt; to 12, and adds nothing in condition mode. The
	/// three handlers that call it pass only these pairs.
	/// </summary>
	public void AddComparisonToken(char opChar1, char opChar2)
	{
		if (buildsCondition)
		{
			_ = formatCondition.Type;
			return;
		}
		target = (ChildRecordSet)((ChildRecordSet)((ChildRecordSet)chartBook.aice[1].aich.avvy[ruleIndex - 1]).avvy[0]).avvy[0];
		ChildRecordSet rule = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301280564)]);
		CellValueNode value = null;
		if (opChar1 == '>' && opChar2 == '=')
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 8);
			rule.avvx.Add(value);
		}
		else if (opChar1 == '<' && opChar2 == '=')
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 10);
			rule.avvx.Add(value);
		}
		else if (opChar1 == '<' && opChar2 == '>')
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)rule.avvv.biby[1], new ParseToken(1, FormatCode.Tagged), 12);
			rule.avvx.Add(value);
		}
		rule.avvw.Kind = 1;
		rule.bcoc = rule.ComputeSize();
		target.avvy.Add(rule);
		target.bcoc = target.ComputeSize();
		AppendRuleToTarget();
	}
}
