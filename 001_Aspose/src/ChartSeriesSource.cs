/*
 * Holds one chart data source, which is either parsed formula tokens or a list of literal values,
 * and turns it into lists of ChartDataValue objects or display text for the owning chart. Text
 * given to SetFromText or SetFormula becomes tokens, or literals when it is brace-wrapped or lacks
 * a leading '='. Readers such as GetValues, ResolveChartDataValues and GetDisplayText check
 * FormulaTokens first and fall back to literals. BuildCellValue, AddRangeValues and
 * AddExternalValues fill the lists cell by cell from worksheet or external-link data. The
 * savedValues and liveValues pair is separate from this: ValuesEqual compares them,
 * CommitLiveValues aligns them, and CopyFrom and CloneFrom carry them between sources.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Tables;

/// <summary>
/// Each instance belongs to one Chart through OwnerChart, which supplies the worksheet, the sheet
/// collection and the settings that every evaluation uses; a source with neither tokens nor
/// literals reports DataSourceKind.None.
/// </summary>
internal sealed class ChartSeriesSource
{
	internal string Tag;

	internal string Note;

	internal bool Flag;

	/// <summary>
	/// Copied onto each ChartDataValue built by LoadChartValues, and passed as the name argument
	/// whenever literals are expanded through DataSourceChecker.avkm.
	/// </summary>
	internal string SeriesName;

	/// <summary>
	/// Committed value list: CommitLiveValues replaces it with liveValues, and ValuesEqual compares
	/// the two lists element by element, including nested ArrayList columns.
	/// </summary>
	ArrayList savedValues;

	/// <summary>
	/// Value list set through SetLiveValues or AssignLiveValues; it may hold ChartDataValue items
	/// or ArrayList columns of them, which are the two shapes ValuesEqual accepts.
	/// </summary>
	ArrayList liveValues;

	/// <summary>
	/// Owning chart; almost every method dereferences it, so it has to be set before any other
	/// call, which each constructor does first.
	/// </summary>
	[FieldFlag]
	internal Chart OwnerChart;

	/// <summary>
	/// Literal values, used when there are no tokens or when a caller prefers literals; items may
	/// be strings, doubles, boxed constants or null.
	/// </summary>
	ArrayList literals;

	string[] sourceNames;

	/// <summary>
	/// Parsed formula in byte form. A non-null value makes the source a reference and takes
	/// precedence over literals in most readers. The name and special-token checks read the byte at
	/// GetTokenOffset().
	/// </summary>
	internal byte[] FormulaTokens;

	/// <summary>
	/// Second token array, read only by GetAlternateRanges and copied by CopyFrom and CloneFrom;
	/// FilterValuesByArea uses its first range as the window its offsets are measured from.
	/// </summary>
	internal byte[] AlternateTokens;


	/// <summary>
	/// OwnerChart is assigned before parsing because SetFormula parses relative to the chart's
	/// worksheet. From source, only the live and saved value lists are taken, by reference; its
	/// tokens and literals are not copied.
	/// </summary>
	internal ChartSeriesSource(Chart chart, string formula, ChartSeriesSource source)
	{
		this.OwnerChart = chart;
		if (formula != null)
		{
			SetFormula(formula, GetWorksheet());
		}
		if (source != null)
		{
			this.liveValues = source.GetLiveValues();
			this.savedValues = source.GetSavedValues();
		}
	}


	/// <summary>
	/// Shares the value lists of source without parsing any formula.
	/// </summary>
	internal ChartSeriesSource(Chart chart, ChartSeriesSource source)
		: this(chart, null, source)
	{
	}


	/// <summary>
	/// Sets only the chart; tokens, literals and value lists stay null.
	/// </summary>
	internal ChartSeriesSource(Chart chart)
	{
		this.OwnerChart = chart;
	}


	/// <summary>
	/// Replaces FormulaTokens with a defined name's tokens when the first token refers to one, so
	/// later range evaluation sees the name's own formula. For bytes 35, 67 and 99, the 16-bit
	/// field after the token is a 1-based index into cjcq. For 57, 89 and 121 that field indexes
	/// cjev(), and the following field is used as the name index only when the entry's bfth equals
	/// cjey() and its bfti equals bftj and is not 65535. Other bytes and null names leave the
	/// tokens as they are; chartType is not read.
	/// </summary>
	internal void ResolveNamedFormula(ChartType chartType)
	{
		if (this.FormulaTokens == null)
		{
			return;
		}
		byte token = this.FormulaTokens[this.GetTokenOffset()];
		switch (token)
		{
		case 35:
		case 67:
		case 99:
		{
			// The index is 1-based: bytes 05 00 after the token read as 5 on a little-endian
			// platform, so cjcq[4] is taken.
			Name name = this.GetWorkbookSheets().cjcq[BitConverter.ToInt16(this.FormulaTokens, this.GetTokenOffset() + 1) - 1];
			if (name != null)
			{
				this.FormulaTokens = name.cfze();
			}
			break;
		}
		case 57:
		case 89:
		case 121:
		{
			int index = BitConverter.ToInt16(this.FormulaTokens, this.GetTokenOffset() + 1);
			ArrayCellInfo info = this.GetWorkbookSheets().cjev()[index];
			if (info.bfth == this.GetWorkbookSheets().cjey() && info.bfti == info.bftj && info.bfti != 65535)
			{
				Name name2 = this.GetWorkbookSheets().cjcq[BitConverter.ToInt16(this.FormulaTokens, this.GetTokenOffset() + 3) - 1];
				if (name2 != null)
				{
					this.FormulaTokens = name2.cfze();
				}
			}
			break;
		}
		}
	}

	/// <summary>
	/// Tokens win over literals, so a source with both reports Reference; an empty literal list
	/// counts as None.
	/// </summary>
	public DataSourceKind GetSourceKind()
	{
		if (this.FormulaTokens != null)
		{
			return DataSourceKind.Reference;
		}
		if (this.GetLiterals() != null && this.GetLiterals().Count > 0)
		{
			return DataSourceKind.Literal;
		}
		return DataSourceKind.None;
	}


	/// <summary>
	/// Returns the first literal only when it is a string, so a numeric first item gives null even
	/// though the list is not empty.
	/// </summary>
	internal string GetFirstLiteral()
	{
		if (this.GetLiterals() == null || this.GetLiterals().Count == 0)
		{
			return null;
		}
		if (this.GetLiterals().Count >= 1)
		{
			string result;
			if ((result = (this.GetLiterals()[0] as string)) != null)
			{
				return result;
			}
		}
		return null;
	}


	/// <summary>
	/// Applies when there are no tokens or when OwnerChart.cbvz() is true, and yields the literal
	/// only when the list holds exactly one string item: two items, or a single double, give null.
	/// </summary>
	internal string GetSingleLiteral()
	{
		if (this.FormulaTokens == null || this.OwnerChart.cbvz())
		{
			if (this.GetLiterals() == null || this.GetLiterals().Count == 0)
			{
				return null;
			}
			if (this.GetLiterals().Count == 1)
			{
				string value;
				if ((value = (this.GetLiterals()[0] as string)) != null)
				{
					return value;
				}
			}
		}
		return null;
	}


	/// <summary>
	/// Returns a single string literal if there is one. Otherwise it evaluates through GetValues,
	/// passing cbvz() as the prefer-literals flag and turning merged-cell lookup on, formats each
	/// value with FormatValue and joins them with single spaces. Example: values formatted as "1",
	/// "2" and "3" give "1 2 3". A failed evaluation or an empty list gives null.
	/// </summary>
	internal string GetJoinedValueText()
	{
		string text = this.GetSingleLiteral();
		if (text != null)
		{
			return text;
		}
		bool flag = false;
		ArrayList arrayList = this.GetValues(false, this.OwnerChart.cbvz(), ref flag, true);
		if (flag || arrayList == null || arrayList.Count == 0)
		{
			return null;
		}
		StringBuilder stringBuilder = new StringBuilder();
		foreach (ChartDataValue chartDataValue in arrayList)
		{
			stringBuilder.Append(this.FormatValue(chartDataValue));
			stringBuilder.Append(' ');
		}
		// Cuts the space appended after the last value; the list is non-empty here, so Length is
		// at least 1.
		return stringBuilder.ToString(0, stringBuilder.Length - 1);
	}


	/// <summary>
	/// Switches the source to a one-item literal list and discards the tokens, so GetSourceKind
	/// then reports Literal.
	/// </summary>
	internal void SetLiteralValue(string value)
	{
		this.SetLiterals(new ArrayList());
		this.GetLiterals().Add(value);
		this.FormulaTokens = null;
	}


	/// <summary>
	/// Appends without touching FormulaTokens, so if tokens exist they still take precedence in
	/// every reader that checks them first. With clear set, the list is emptied first and ends with
	/// this single item.
	/// </summary>
	internal void AddLiteral(string value, bool clear)
	{
		if (this.GetLiterals() == null)
		{
			this.SetLiterals(new ArrayList());
		}
		if (clear)
		{
			this.GetLiterals().Clear();
		}
		this.GetLiterals().Add(value);
	}


	/// <summary>
	/// With tokens, returns the default formula text, or the text of the referenced name when
	/// resolveNames is set. With literals, a single string is returned as is and anything else is
	/// evaluated and space-joined as in GetJoinedValueText, but with prefer-literals off. No tokens
	/// and no literals give null.
	/// </summary>
	internal string GetDisplayText(bool resolveNames, ChartType chartType)
	{
		if (this.FormulaTokens != null)
		{
			if (!resolveNames)
			{
				return this.GetFormulaTextDefault();
			}
			return this.GetReferredText(chartType);
		}
		if (this.GetLiterals() != null && this.GetLiterals().Count > 0)
		{
			if (this.GetLiterals().Count == 1)
			{
				string result;
				if ((result = (this.GetLiterals()[0] as string)) != null)
				{
					return result;
				}
			}
			bool flag = false;
			ArrayList arrayList = this.GetValues(false, false, ref flag, true);
			if (flag || arrayList == null || arrayList.Count == 0)
			{
				return null;
			}
			StringBuilder stringBuilder = new StringBuilder();
			foreach (ChartDataValue chartDataValue in arrayList)
			{
				stringBuilder.Append(this.FormatValue(chartDataValue));
				stringBuilder.Append(' ');
			}
			return stringBuilder.ToString(0, stringBuilder.Length - 1);
		}
		return null;
	}


	/// <summary>
	/// Tokens and literals are both cleared first, so null text leaves an empty source. Empty text,
	/// or text not starting with '=', becomes a one-item literal. Text starting with '=' goes whole
	/// to SetFormula, including the '='.
	/// </summary>
	internal void SetFromText(string text)
	{
		this.FormulaTokens = null;
		this.SetLiterals(null);
		if (text == null)
		{
			return;
		}
		// The empty test has to come first, because text[0] throws on an empty string.
		if (text == string.Empty || text[0] != '=')
		{
			this.SetLiterals(new ArrayList());
			this.GetLiterals().Add(text);
			return;
		}
		this.SetFormula(text, this.GetWorksheet());
	}


	/// <summary>
	/// Empty means no tokens and no literal items; the value lists are not considered.
	/// </summary>
	internal bool IsEmpty()
	{
		return this.FormulaTokens == null && (this.GetLiterals() == null || this.GetLiterals().Count == 0);
	}


	internal bool HasFormula()
	{
		return this.FormulaTokens != null;
	}


	/// <summary>
	/// True when at least one string literal gives false from AlignmentCode.les; non-string items,
	/// numbers included, are skipped.
	/// </summary>
	internal bool HasNonBlankText()
	{
		if (this.GetLiterals() != null && this.GetLiterals().Count > 0)
		{
			foreach (object value in this.GetLiterals())
			{
				string text = value as string;
				if (text != null && !AlignmentCode.les(text))
				{
					return true;
				}
			}
		}
		return false;
	}


	/// <summary>
	/// True only for a literal-only source whose items are each null, a double, or a string for
	/// which AlignmentCode.les is true. Any other item makes it false, and so do tokens or an empty
	/// list.
	/// </summary>
	internal bool IsPlainLiteral()
	{
		if (this.FormulaTokens != null)
		{
			return false;
		}
		if (this.GetLiterals() != null && this.GetLiterals().Count > 0)
		{
			foreach (object value in this.GetLiterals())
			{
				if (value != null && !(value is double) && (!(value is string) || !AlignmentCode.les((string)value)))
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	public string GetSeriesName()
	{
		return this.SeriesName;
	}

	public void SetSeriesName(string name)
	{
		this.SeriesName = name;
	}

	public ArrayList GetSavedValues()
	{
		return this.savedValues;
	}

	public void SetSavedValues(ArrayList values)
	{
		this.savedValues = values;
	}

	public ArrayList GetLiveValues()
	{
		return this.liveValues;
	}

	public void SetLiveValues(ArrayList values)
	{
		this.liveValues = values;
	}

	/// <summary>
	/// Worksheet of the owner chart; formulas are parsed and evaluated relative to it.
	/// </summary>
	internal Worksheet GetWorksheet()
	{
		return this.OwnerChart.Worksheet;
	}

	internal ArrayList GetLiterals()
	{
		return this.literals;
	}

	internal void SetLiterals(ArrayList values)
	{
		this.literals = values;
	}

	internal string[] GetSourceNames()
	{
		return this.sourceNames;
	}

	internal void SetSourceNames(string[] names)
	{
		this.sourceNames = names;
	}

	/// <summary>
	/// Lets a formula visitor rewrite the tokens. When IsReadOnly() is true, the visitor's Source()
	/// is pointed at this instance before the call. If lrt(tokens, 0, -1) returns true, the tokens
	/// are replaced by the visitor's result. No tokens, or a false result, leave the source
	/// unchanged and return false.
	/// </summary>
	internal bool TryApplyVisitor(FormulaVisitor visitor)
	{
		if (this.FormulaTokens != null)
		{
			if (visitor.IsReadOnly())
			{
				visitor.Source().adro = this;
			}
			if (visitor.lrt(this.FormulaTokens, 0, -1))
			{
				this.FormulaTokens = visitor.lrt();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes null and empty-string literals, walking backwards so that RemoveAt does not shift
	/// items not yet visited. It then puts a single 1.0 in place when nothing is left. Example:
	/// ["", null] becomes [1.0], while ["a", ""] becomes ["a"].
	/// </summary>
	internal void EnsureDefaultLiteral()
	{
		if (this.GetLiterals() != null)
		{
			for (int i = this.GetLiterals().Count - 1; i >= 0; i--)
			{
				object obj = this.GetLiterals()[i];
				if (obj == null || (obj is string && string.IsNullOrEmpty((string)obj)))
				{
					this.GetLiterals().RemoveAt(i);
				}
			}
		}
		if (this.GetLiterals() == null || this.GetLiterals().Count == 0)
		{
			this.SetLiterals(new ArrayList());
			this.GetLiterals().Add(new double?(1.0));
		}
	}

	/// <summary>
	/// Evaluates FormulaTokens into Range objects relative to the owner worksheet through evx.auje,
	/// returning null without tokens; GetFirstRange, HasRanges and FilterValuesByArea build on it.
	/// </summary>
	public Range[] GetFormulaRanges()
	{
		if (this.FormulaTokens == null)
		{
			return null;
		}
		Worksheet worksheet = this.OwnerChart.Worksheet;
		return evx.auje(ActionKind.ChartSource, this, true, this.FormulaTokens, 0, -1, 0, 0, worksheet.cixw, worksheet.Index);
	}

	/// <summary>
	/// Same evaluation as GetFormulaRanges, applied to AlternateTokens.
	/// </summary>
	internal Range[] GetAlternateRanges()
	{
		if (this.AlternateTokens == null)
		{
			return null;
		}
		Worksheet worksheet = this.OwnerChart.Worksheet;
		return evx.auje(ActionKind.ChartSource, this, true, this.AlternateTokens, 0, -1, 0, 0, worksheet.cixw, worksheet.Index);
	}

	/// <summary>
	/// Gives null both when there are no tokens and when evaluation yields no array.
	/// </summary>
	public Range GetFirstRange()
	{
		Range[] array = this.GetFormulaRanges();
		if (array == null)
		{
			return null;
		}
		return array[0];
	}

	/// <summary>
	/// Evaluates the tokens into CellRange areas through evx.aujc; value building, orientation
	/// checks and counting iterate over these. Each area's wsz() entry holds the bfth and bfti
	/// fields, which are compared with cjey() and with the sheet count to tell local areas from
	/// external ones.
	/// </summary>
	internal CellRange[] GetAreas()
	{
		if (this.FormulaTokens == null)
		{
			return null;
		}
		Worksheet worksheet = this.OwnerChart.Worksheet;
		return evx.aujc(ActionKind.ChartSource, this, true, this.FormulaTokens, 0, -1, 0, 0, worksheet.cixw, worksheet.Index);
	}

	/// <summary>
	/// Fallback used by GetValues when the tokens do not reduce to areas. The formula is evaluated
	/// to a value, turned into an array operand and walked element by element. Each element becomes
	/// a ChartDataValue tagged with SeriesName and the workbook's Date1904 setting. A null result
	/// or any error element clears the list, so the caller gets either a complete list or nothing.
	/// asNumbers is not read.
	/// </summary>
	internal void LoadChartValues(ArrayList values, bool asNumbers)
	{
		if (this.FormulaTokens == null)
		{
			return;
		}
		Worksheet worksheet = this.OwnerChart.Worksheet;
		EvalContext3 context = evx.aujc(ActionKind.ChartSource, this, worksheet.cixw, worksheet.Index, 0, 0);
		FormulaValue2 value = FormulaParser.tqz(context, this.FormulaTokens, 0, -1);
		if (value == null)
		{
			values.Clear();
			return;
		}
		Cursor2 cursor = ArrayOperandBase.CreateOperand(value.nql(context, ArrayFormulaHelpers.bqoc(ValueKind6.Array)), context);
		cursor.Reset();
		while (cursor.MoveNext())
		{
			ChartDataValue chartDataValue = new ChartDataValue();
			chartDataValue.cbyu = worksheet.cixw.cjet().Settings.Date1904;
			// The value is added before its fields are set; element kinds other than the four
			// handled stay in the list with default type and value.
			values.Add(chartDataValue);
			chartDataValue.cbyq = this.SeriesName;
			value = cursor.CurrentElement().nql(context);
			switch (value.nqj())
			{
			case efx.Boolean:
				chartDataValue.cbyy = CellValueType.IsBool;
				chartDataValue.cbyo = value.nqh();
				break;
			case efx.Double:
				chartDataValue.cbyy = CellValueType.IsNumeric;
				chartDataValue.cbyo = value.nqh();
				break;
			case efx.Error:
				// Clearing drops the values this call added and also any items the caller already
				// had in the list.
				values.Clear();
				return;
			case efx.String:
				chartDataValue.cbyy = CellValueType.IsString;
				chartDataValue.cbyo = value.nqh();
				break;
			}
		}
	}

	/// <summary>
	/// Re-evaluates the ranges on each call, and is true whenever the tokens produce a non-null
	/// range array.
	/// </summary>
	public bool HasRanges()
	{
		return this.GetFormulaRanges() != null;
	}

	/// <summary>
	/// Reports whether any referenced cell lies in a row and a column that are both not zero-sized.
	/// Sources without tokens, with literals, or without areas count as visible, and so does any
	/// area in another workbook. Areas whose sheet index is out of range are skipped.
	/// </summary>
	public bool HasVisibleCells()
	{
		if (this.FormulaTokens == null)
		{
			return true;
		}
		if (this.GetLiterals() != null && this.GetLiterals().Count > 0)
		{
			return true;
		}
		CellRange[] array = this.GetAreas();
		if (array == null)
		{
			return true;
		}
		for (int i = 0; i < array.Length; i++)
		{
			CellRange area = array[i];
			ArrayCellInfo cellInfo = array[i].wsz();
			Cells cells = null;
			if (cellInfo != null)
			{
				if (cellInfo.bfth != this.GetWorkbookSheets().cjey())
				{
					return true;
				}
				if (cellInfo.bfti < 0 || cellInfo.bfti >= this.GetWorkbookSheets().Count)
				{
					continue;
				}
				cells = this.GetWorkbookSheets()[(int)cellInfo.bfti].Cells;
			}
			if (cells == null)
			{
				cells = this.GetWorksheet().Cells;
			}
			int startRow = area.wtb();
			int endRow = area.wtg();
			int startColumn = area.wtc();
			int endColumn = area.wth();
			// Single-row area: the row height is checked once, then the columns are scanned for a
			// non-zero width. Example: row height 15 with column widths 0, 0 and 8.43 returns true
			// at the third column.
			if (startRow == endRow)
			{
				if (cells.GetRowHeight(startRow) != 0.0)
				{
					while (startColumn <= endColumn)
					{
						if (cells.GetColumnWidth(startColumn) != 0.0)
						{
							return true;
						}
						startColumn++;
					}
				}
			}
			else if (cells.GetColumnWidth(startColumn) != 0.0)
			{
				// Multi-row area: only the first column's width is checked, then the rows are
				// scanned for a non-zero height; the other columns of a wide area are not
				// consulted.
				while (startRow <= endRow)
				{
					if (cells.GetRowHeight(startRow) != 0.0)
					{
						return true;
					}
					startRow++;
				}
			}
		}
		// Reached only when every local area is fully hidden or skipped.
		return false;
	}

	/// <summary>
	/// For a single area, the source is vertical when it spans more than one row, so a single cell
	/// counts as horizontal. Several areas go to IsVerticalAreas. No tokens or no areas give false.
	/// </summary>
	public bool IsVerticalRange()
	{
		if (this.FormulaTokens != null)
		{
			CellRange[] array = this.GetAreas();
			if (array == null)
			{
				return false;
			}
			if (array.Length > 1)
			{
				return this.IsVerticalAreas(array);
			}
			return array[0].wtg() > array[0].wtb();
		}
		return false;
	}

	/// <summary>
	/// Decides the orientation of a multi-area reference. The first area larger than one cell
	/// settles it by whether it spans rows. For single cells, a neighbour in the same row one
	/// column away means horizontal, and one in the same column one row away means vertical.
	/// Example: A1,B1 gives false and A1,A2 gives true. If no pair decides, the first area's row
	/// span is used, which is false for a single cell.
	/// </summary>
	bool IsVerticalAreas(CellRange[] areas)
	{
		// Built from the first area only and used just for the final fallback.
		CellArea cellArea = CellArea.CreateCellArea(areas[0].wtb(), areas[0].wtc(), areas[0].wtg(), areas[0].wth());
		for (int i = 0; i < areas.Length; i++)
		{
			CellRange area = areas[i];
			int num = area.wtb();
			int startColumn = area.wtc();
			int endRow = area.wtg();
			int endColumn = area.wth();
			if (num == endRow && startColumn == endColumn)
			{
				if (i > 0)
				{
					if (num == areas[i - 1].wtb() && Math.Abs(startColumn - areas[i - 1].wtc()) == 1)
					{
						return false;
					}
					if (startColumn == areas[i - 1].wtc() && Math.Abs(num - areas[i - 1].wtb()) == 1)
					{
						return true;
					}
				}
			}
			else
			{
				return endRow > num;
			}
		}
		return cellArea.StartRow != cellArea.EndRow;
	}

	/// <summary>
	/// True when the first token byte is one of the twelve listed values; GetValues uses this to
	/// mark evaluation as failed when the tokens yield no areas.
	/// </summary>
	public bool HasSpecialToken()
	{
		if (this.FormulaTokens != null)
		{
			int num = this.GetTokenOffset();
			switch (this.FormulaTokens[num])
			{
			case 42:
			case 43:
			case 60:
			case 61:
			case 74:
			case 75:
			case 92:
			case 93:
			case 106:
			case 107:
			case 124:
			case 125:
				return true;
			default:
				return false;
			}
		}
		return false;
	}


	/// <summary>
	/// True for the same three token bytes that ResolveNamedFormula and GetReferredText treat as a
	/// direct 1-based name index.
	/// </summary>
	internal bool IsNameToken()
	{
		if (this.FormulaTokens != null)
		{
			int num = this.GetTokenOffset();
			byte token = this.FormulaTokens[num];
			switch (token)
			{
			case 35:
			case 67:
			case 99:
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Sheet collection reached through OwnerChart.cbwl(); it supplies the name table cjcq, the
	/// cjev() entries, the external links and the Date1904 setting.
	/// </summary>
	internal WorksheetCollection GetWorkbookSheets()
	{
		return this.OwnerChart.cbwl();
	}

	/// <summary>
	/// Formats tokens with the caller's options, or joins literals through DataSourceChecker.avkn;
	/// an empty source gives an empty string, not null.
	/// </summary>
	internal string GetFormulaText(FormatOptions options)
	{
		if (this.FormulaTokens != null)
		{
			return options.pfo(this.FormulaTokens, 0, -1);
		}
		if (this.GetLiterals() != null && this.GetLiterals().Count > 0)
		{
			return DataSourceChecker.avkn(this.GetLiterals());
		}
		return string.Empty;
	}

	/// <summary>
	/// Same as GetFormulaText, with options built from the owner worksheet and CellFlags2.None.
	/// </summary>
	public string GetFormulaTextDefault()
	{
		if (this.FormulaTokens != null)
		{
			FormatOptions options = new FormatOptions(this.OwnerChart.Worksheet, CellFlags2.None, false);
			return options.pfo(this.FormulaTokens, 0, -1);
		}
		if (this.GetLiterals() != null && this.GetLiterals().Count > 0)
		{
			return DataSourceChecker.avkn(this.GetLiterals());
		}
		return string.Empty;
	}

	/// <summary>
	/// Offset of the first token within FormulaTokens: 2 or 4, depending on cjet().cisy(). Every
	/// token check and index read in this class is relative to it.
	/// </summary>
	private int GetTokenOffset()
	{
		if (!this.GetWorkbookSheets().cjet().cisy())
		{
			return 2;
		}
		return 4;
	}


	/// <summary>
	/// When ChartWriter3.IsChartSupported accepts chartType and the first token names a defined
	/// name, directly or through a cjev() entry that passes the same checks as in
	/// ResolveNamedFormula, returns that name's RefersTo. Otherwise returns the default formula
	/// text. FormulaTokens is indexed without a null check, so callers must ensure tokens exist, as
	/// GetDisplayText does.
	/// </summary>
	public string GetReferredText(ChartType chartType)
	{
		if (ChartWriter3.IsChartSupported(null, chartType))
		{
			byte token = this.FormulaTokens[this.GetTokenOffset()];
			switch (token)
			{
			case 35:
			case 67:
			case 99:
			{
				Name name = this.GetWorkbookSheets().cjcq[BitConverter.ToInt16(this.FormulaTokens, this.GetTokenOffset() + 1) - 1];
				if (name != null)
				{
					return name.RefersTo;
				}
				break;
			}
			case 57:
			case 89:
			case 121:
			{
				int index = BitConverter.ToInt16(this.FormulaTokens, this.GetTokenOffset() + 1);
				ArrayCellInfo info = this.GetWorkbookSheets().cjev()[index];
				if (info.bfth == this.GetWorkbookSheets().cjey() && info.bfti == info.bftj && info.bfti != 65535)
				{
					Name name2 = this.GetWorkbookSheets().cjcq[BitConverter.ToInt16(this.FormulaTokens, this.GetTokenOffset() + 3) - 1];
					if (name2 != null)
					{
						return name2.RefersTo;
					}
				}
				break;
			}
			}
		}
		return this.GetFormulaTextDefault();
	}

	/// <summary>
	/// ResolveChartDataValues without a position filter.
	/// </summary>
	internal ArrayList GetChartDataValues(bool rowMode, bool preferLiterals, bool plotVisibleOnly, ref int count, ref bool failed)
	{
		return this.ResolveChartDataValues(null, rowMode, preferLiterals, plotVisibleOnly, ref count, ref failed);
	}


	/// <summary>
	/// Returns either a flat list of ChartDataValue or, when count ends above 1, a list of column
	/// lists. Preferred literals go through DataSourceChecker.avkm, which also sets count. A
	/// reference spanning several value columns is split by BuildValueColumns. Everything else
	/// resets count to 1 and uses GetValues with merged-cell lookup off. Only that last path writes
	/// failed.
	/// </summary>
	public ArrayList ResolveChartDataValues(ArrayList filter, bool rowMode, bool preferLiterals, bool plotVisibleOnly, ref int count, ref bool failed)
	{
		bool date1904 = this.GetWorkbookSheets().cjet().Settings.Date1904;
		if (preferLiterals && this.GetLiterals() != null && this.GetLiterals().Count > 0)
		{
			return DataSourceChecker.avkm(this.GetLiterals(), this.GetSeriesName(), rowMode, preferLiterals, date1904, ref count);
		}
		if (this.FormulaTokens != null)
		{
			// count comes from the areas' wtr()/wts() values, and the column split is used only
			// when it exceeds 1.
			count = this.GetValueColumnCount(rowMode);
			if (count > 1)
			{
				return this.BuildValueColumns(filter, rowMode, plotVisibleOnly, ref count);
			}
		}
		count = 1;
		return this.GetValues(false, preferLiterals, ref failed, false);
	}

	/// <summary>
	/// For one area, column mode returns wts() unless wtq() is true, and row mode returns wtr()
	/// unless wtp() is true. For several areas, row mode takes wtr() unless wtq() is true and
	/// column mode takes wts() unless wtp() is true, keeping the maximum with 1 as the floor. No
	/// areas gives 1.
	/// </summary>
	private int GetValueColumnCount(bool rowMode)
	{
		CellRange[] array = this.GetAreas();
		if (array == null)
		{
			return 1;
		}
		if (array.Length == 1)
		{
			CellRange area = array[0];
			if (!rowMode)
			{
				if (!area.wtq())
				{
					return area.wts();
				}
				return 1;
			}
			else
			{
				if (!area.wtp())
				{
					return area.wtr();
				}
				return 1;
			}
		}
		else
		{
			int num = 1;
			for (int i = 0; i < array.Length; i++)
			{
				CellRange area2 = array[i];
				num = Math.Max(num, rowMode ? (area2.wtq() ? 1 : area2.wtr()) : (area2.wtp() ? 1 : area2.wts()));
			}
			return num;
		}
	}

	/// <summary>
	/// Splits a multi-column reference into count parallel lists. Each local area is read through
	/// BuildCellValue, and list l receives the cells at offset l from the area start. Positions not
	/// found in filter are flagged through cbyr, and a list counts as having data once any value is
	/// not cbys. Lists with no data are removed and count is lowered. With one list left, or none
	/// holding data, the first list is returned and count is set to 1.
	/// </summary>
	internal ArrayList BuildValueColumns(ArrayList filter, bool rowMode, bool plotVisibleOnly, ref int count)
	{
		ArrayList columns = new ArrayList();
		bool anyValue = false;
		// hasValue is sized from the incoming count, so count must already hold the column count
		// from GetValueColumnCount.
		bool[] hasValue = new bool[count];
		for (int j = 0; j < count; j++)
		{
			columns.Add(new ArrayList());
		}
		CellRange[] areas = this.GetAreas();
		if (areas == null)
		{
			count = 1;
			return (ArrayList)columns[0];
		}
		for (int k = 0; k < areas.Length; k++)
		{
			CellRange area = areas[k];
			int startRow = area.wtb();
			int endRow = area.wtg();
			int startColumn = area.wtc();
			int endColumn = area.wth();
			ArrayCellInfo cellInfo = area.wsz();
			// An area in another workbook ends the build. Literals are split instead when present;
			// otherwise that area's external values are returned as one flat list.
			if (cellInfo.bfth != this.GetWorkbookSheets().cjey())
			{
				if (this.GetLiterals() != null && this.GetLiterals().Count != 0)
				{
					return this.SplitLiteralColumns(columns, count);
				}
				count = 1;
				ArrayList externalValues = new ArrayList();
				this.AddExternalValues(externalValues, false, startRow, startColumn, endRow, endColumn, (int)cellInfo.bfth, (int)cellInfo.bfti);
				return externalValues;
			}
			else
			{
				// A sheet index outside the collection also ends the build, returning the split
				// literals or null.
				if (cellInfo.bfti < 0 || cellInfo.bfti >= this.GetWorkbookSheets().Count)
				{
					count = 1;
					if (this.GetLiterals() != null && this.GetLiterals().Count != 0)
					{
						return this.SplitLiteralColumns(columns, count);
					}
					return null;
				}
				else if (rowMode && startColumn != endColumn)
				{
					Cells cells = this.GetWorkbookSheets()[(int)cellInfo.bfti].Cells;
					// endRow is clamped to cbnk(0) of that sheet, so rows past it are not read.
					if (endRow > cells.cbnk(0))
					{
						endRow = cells.cbnk(0);
					}
					ChartDataValue chartDataValue = null;
					CellArea cellArea = default(CellArea);
					cellArea.StartRow = startRow;
					cellArea.EndRow = endRow;
					cellArea.StartColumn = startColumn;
					cellArea.EndColumn = endColumn;
					for (int row = startRow; row <= endRow; row++)
					{
						for (int l = 0; l < count; l++)
						{
							// In row mode, each sheet row adds one value to each of the count
							// lists, read from column startColumn + l. Example: area B2:D4 with
							// count 3 gives three lists of three values, taken from columns B, C
							// and D.
							chartDataValue = this.BuildCellValue(cellArea, (ArrayList)columns[l], cells, row, startColumn + l, false, false, 1, plotVisibleOnly);
							if (filter != null && !this.ContainsPosition(filter, rowMode, row, startColumn + l))
							{
								chartDataValue.cbyr = true;
							}
							if (!chartDataValue.cbys)
							{
								hasValue[l] = true;
								anyValue = true;
							}
						}
					}
				}
				else if (startRow != endRow)
				{
					Cells cells2 = this.GetWorkbookSheets()[(int)cellInfo.bfti].Cells;
					if (endRow > cells2.cbnk(0))
					{
						endRow = cells2.cbnk(0);
					}
					ChartDataValue chartDataValue2 = null;
					CellArea cellArea2 = default(CellArea);
					cellArea2.StartRow = startRow;
					cellArea2.EndRow = endRow;
					cellArea2.StartColumn = startColumn;
					cellArea2.EndColumn = endColumn;
					for (int column = startColumn; column <= endColumn; column++)
					{
						for (int m = 0; m < count; m++)
						{
							// In this branch each column of the area adds one value per list, read
							// from row startRow + m, so list m holds that row's values.
							chartDataValue2 = this.BuildCellValue(cellArea2, (ArrayList)columns[m], cells2, startRow + m, column, false, false, 1, plotVisibleOnly);
							if (filter != null && !this.ContainsPosition(filter, rowMode, startRow + m, column))
							{
								chartDataValue2.cbyr = true;
							}
							if (!chartDataValue2.cbys)
							{
								hasValue[m] = true;
								anyValue = true;
							}
						}
					}
				}
			}
		}
		if (anyValue)
		{
			int num3 = 0;
			for (int num4 = 0; num4 < hasValue.Length; num4++)
			{
				if (!hasValue[num4])
				{
					// num3 tracks the list's position after earlier removals. It is decremented
					// with each removal and incremented at the end of the loop, so it always
					// points at the next surviving list. Example: hasValue [true, false, true]
					// removes list 1 and leaves count at 2.
					columns.RemoveAt(num3--);
					count--;
				}
				num3++;
			}
			if (columns.Count == 1)
			{
				count = 1;
				return (ArrayList)columns[0];
			}
			return columns;
		}
		else
		{
			count = 1;
			return (ArrayList)columns[0];
		}
	}

	/// <summary>
	/// Rebuilds columns from literals when the cells cannot be read. With count above 1, each
	/// literal is split at newline characters and its pieces are dealt to the columns from last to
	/// first. A missing piece, or a null literal for every column, adds a value set with
	/// cbyz(false). Example: "a\nb" with count 3 puts a in column 2, b in column 1 and a
	/// cbyz(false) value in column 0. With count 1, a flat list with one value per literal is
	/// returned.
	/// </summary>
	ArrayList SplitLiteralColumns(ArrayList columns, int count)
	{
		bool date1904 = this.GetWorkbookSheets().cjet().Settings.Date1904;
		if (count > 1)
		{
			bool[] array = new bool[count];
			foreach (object obj in this.GetLiterals())
			{
				if (obj == null)
				{
					foreach (object value in columns)
					{
						ArrayList arrayList = (ArrayList)value;
						ChartDataValue chartDataValue = new ChartDataValue();
						chartDataValue.cbyu = date1904;
						chartDataValue.cbyz(false);
						arrayList.Add(chartDataValue);
					}
				}
				else
				{
					string[] array2 = obj.ToString().Split(new char[]
					{
						'\n'
					});
					int num = count - 1;
					int num2 = 0;
					while (num >= 0)
					{
						ArrayList arrayList2 = columns[num] as ArrayList;
						if (num2 >= array2.Length)
						{
							ChartDataValue chartDataValue2 = new ChartDataValue();
							chartDataValue2.cbyu = this.GetWorkbookSheets().cjet().Settings.Date1904;
							chartDataValue2.cbyz(false);
							arrayList2.Add(chartDataValue2);
						}
						else
						{
							array[num] = true;
							arrayList2.Add(new ChartDataValue(array2[num2], 0, null, date1904));
						}
						num--;
						num2++;
					}
				}
			}
			return columns;
		}
		ArrayList arrayList3 = new ArrayList();
		foreach (object o in this.GetLiterals())
		{
			arrayList3.Add(new ChartDataValue(o, 0, null, date1904));
		}
		return arrayList3;
	}

	/// <summary>
	/// Linear search through the filter values. In row mode it matches the row read back with
	/// cbyz(), otherwise the column from cbza(); BuildCellValue stores both from the cell position.
	/// </summary>
	bool ContainsPosition(ArrayList values, bool rowMode, int row, int column)
	{
		for (int j = 0; j < values.Count; j++)
		{
			ChartDataValue chartDataValue = (ChartDataValue)values[j];
			if (rowMode)
			{
				if (chartDataValue.cbyz() == row)
				{
					return true;
				}
			}
			else if (chartDataValue.cbza() == column)
			{
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Turns the inner text of a brace literal into typed items. Items are split by
	/// DataSourceChecker.avkm. Each becomes a number when DoubleFormatter.stu accepts it, stays
	/// text when AlignmentCode.les is true, or becomes the boxed one or zero constant when it
	/// matches one of two string table entries. The first item matching none of these switches to
	/// plain mode, where every item is stored as a string with its surrounding quotes removed and
	/// its inner text trimmed.
	/// </summary>
	internal void ParseLiteralList(string text)
	{
		ArrayList arrayList = DataSourceChecker.avkm(text);
		this.SetLiterals(new ArrayList());
		bool flag = false;
		for (int i = 0; i < arrayList.Count; i++)
		{
			string item = (string)arrayList[i];
			if (DoubleFormatter.stu(item))
			{
				this.GetLiterals().Add(EnumStringConverter.adbd(item));
			}
			else if (AlignmentCode.les(item))
			{
				this.GetLiterals().Add(item);
			}
			else if (item != null && StringHelper.bfha(item, StringTable.xjd(-301351961)))
			{
				this.GetLiterals().Add(WorkbookConstants.BoxedOne);
			}
			else if (item != null && StringHelper.bfha(item, StringTable.xjd(-301351972)))
			{
				this.GetLiterals().Add(WorkbookConstants.BoxedZeroDouble);
			}
			else
			{
				flag = true;
			}
			if (flag)
			{
				break;
			}
		}
		if (flag)
		{
			this.GetLiterals().Clear();
			for (int j = 0; j < arrayList.Count; j++)
			{
				string text2 = (string)arrayList[j];
				if (!string.IsNullOrEmpty(text2) && text2[0] == '"')
				{
					// A leading quote is taken to have a matching trailing one; the last character
					// is dropped without being checked.
					text2 = text2.Substring(1, text2.Length - 2).Trim();
				}
				this.GetLiterals().Add(text2);
			}
		}
	}

	/// <summary>
	/// Null or empty text clears the tokens. Text wrapped in braces is parsed as a literal list and
	/// leaves FormulaTokens as they were; SetFromText clears them beforehand. Any other text is
	/// parsed into tokens against sheet by FormulaParser3. A missing closing brace, empty content,
	/// or an exception while parsing the list each raise CellsException with InvalidData.
	/// </summary>
	internal void SetFormula(string formula, Worksheet sheet)
	{
		string text = formula;
		if (string.IsNullOrEmpty(text))
		{
			this.FormulaTokens = null;
			return;
		}
		if (text[0] == '{')
		{
			if (text[text.Length - 1] != '}')
			{
				throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301372334));
			}
			string text2 = text.Substring(1, text.Length - 2).Trim();
			if (text2 == string.Empty)
			{
				throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301371984));
			}
			try
			{
				this.ParseLiteralList(text2);
			}
			catch (Exception)
			{
				throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301371984));
			}
			return;
		}
		else
		{
			FormulaParser3 parser = new FormulaParser3(sheet, CellFlags2.None, false);
			parser.adry(this);
			this.FormulaTokens = parser.ParseFormulaStringToBytes(text, false);
			return;
		}
	}

	/// <summary>
	/// Appends one value per cell of an evaluated range. A single-row range is read across its
	/// columns; a taller one is read down its first column only, passing the number of rows left as
	/// remaining.
	/// </summary>
	void AddRangeValues(Range range, bool asNumbers, bool useMergedCells, ArrayList values, bool plotVisibleOnly)
	{
		CellArea cellArea = range.chad();
		int num = cellArea.StartRow;
		int endRow = cellArea.EndRow;
		int num2 = cellArea.StartColumn;
		int endColumn = cellArea.EndColumn;
		Cells cells = range.chaa;
		int num3 = cells.cbnk(0);
		if (num == endRow)
		{
			CellArea área = default(CellArea);
			área.StartRow = num;
			área.EndRow = endRow;
			área.StartColumn = num2;
			área.EndColumn = endColumn;
			while (num2 <= endColumn)
			{
				this.BuildCellValue(área, values, cells, num, num2, asNumbers, useMergedCells, 1, plotVisibleOnly);
				num2++;
			}
			return;
		}
		// A full-column reference (rows 0 to 1048575) is cut to cbnk(0), and any other end row
		// above 1000000 is cut to MaxDataRow. Example: A:A stops at cbnk(0), while A1:A1000001
		// stops at MaxDataRow.
		if (num == 0 && endRow == 1048575)
		{
			endRow = num3;
		}
		if (endRow > 1000000)
		{
			endRow = cells.MaxDataRow;
		}
		CellArea área2 = new CellArea();
		área2.StartRow = num;
		área2.EndRow = endRow;
		área2.StartColumn = num2;
		área2.EndColumn = endColumn;
		// flag compares the category axis cbph value with a string table entry; together with
		// asNumbers it stops the loop at the first row past cbnk(0) instead of padding.
		bool flag = this.OwnerChart.CategoryAxis.cbph == StringTable.xjd(-301372002);
		while (num <= endRow)
		{
			// Rows beyond cbnk(0) get a null-typed value without any cell lookup: 0.0 or an empty
			// string by asNumbers, carrying the style's number format and date flag.
			if (num > num3)
			{
				if (asNumbers && flag)
				{
					break;
				}
				Style style = null;
				ChartDataValue chartDataValue = new ChartDataValue();
				chartDataValue.cbyu = cells.cbnq().cjet().Settings.Date1904;
				values.Add(chartDataValue);
				if (cells.GetRowHeight(num) == 0.0 || cells.GetColumnWidth(num2) == 0.0)
				{
					chartDataValue.cbyz(false);
				}
				chartDataValue.cbys = true;
				chartDataValue.cbyy = CellValueType.IsNull;
				style = cells.cbnq().cjfi().yan(cells.cbni(num, num2));
				if (asNumbers)
				{
					chartDataValue.cbyo = 0.0;
				}
				else
				{
					chartDataValue.cbyo = string.Empty;
				}
				if (style != null)
				{
					chartDataValue.cbyp = style.Number;
					chartDataValue.cbyq = style.chzf();
					chartDataValue.cbyt = style.IsDateTime;
				}
			}
			else
			{
				this.BuildCellValue(área2, values, cells, num, num2, asNumbers, useMergedCells, endRow - num + 1, plotVisibleOnly);
			}
			num++;
		}
	}

	/// <summary>
	/// Main flat-value reader. Preferred non-empty literals are expanded directly. Without tokens,
	/// any literals are expanded, or an empty list is returned. With tokens, areas in other
	/// workbooks are read from external links, areas on missing sheets add 0.0 and set failed, and
	/// local areas go through AddRangeValues. When failed is set and literals exist, their
	/// expansion replaces everything collected.
	/// </summary>
	public ArrayList GetValues(bool asNumbers, bool preferLiterals, ref bool failed, bool useMergedCells)
	{
		failed = false;
		bool flag = this.GetLiterals() != null && this.GetLiterals().Count != 0;
		ArrayList arrayList = new ArrayList();
		bool displayNaAsBlank = this.OwnerChart.DisplayNaAsBlank;
		bool date1904 = this.GetWorkbookSheets().cjet().Settings.Date1904;
		// The non-short-circuit & evaluates both operands; with two bools the result is the same
		// as &&.
		if (preferLiterals & flag)
		{
			DataSourceChecker.avkm(this.GetLiterals(), this.GetSeriesName(), arrayList, asNumbers, displayNaAsBlank, date1904);
			return arrayList;
		}
		if (this.FormulaTokens == null)
		{
			if (this.GetLiterals() != null)
			{
				DataSourceChecker.avkm(this.GetLiterals(), this.GetSeriesName(), arrayList, asNumbers, displayNaAsBlank, date1904);
			}
			return arrayList;
		}
		CellRange[] array = this.GetAreas();
		if (array == null)
		{
			// failed is set from HasSpecialToken before loading, so this path can return values
			// together with failed set to true.
			failed = this.HasSpecialToken();
			this.LoadChartValues(arrayList, asNumbers);
			if (arrayList.Count == 0 && this.GetLiterals() != null)
			{
				DataSourceChecker.avkm(this.GetLiterals(), this.GetSeriesName(), arrayList, asNumbers, displayNaAsBlank, date1904);
			}
			return arrayList;
		}
		EvalContext3 context = this.CreateEvalContext();
		for (int j = 0; j < array.Length; j++)
		{
			CellRange area = array[j];
			ArrayCellInfo cellInfo = area.wsz();
			int startRow = area.wtb();
			int endRow = area.wtg();
			int startColumn = area.wtc();
			int endColumn = area.wth();
			if (cellInfo != null && cellInfo.bfth != this.GetWorkbookSheets().cjey())
			{
				// When literals exist, an external area whose cached cells are all empty counts as
				// a failure, so the literals are used in place of empty external values.
				if (flag && !this.HasExternalValues((int)cellInfo.bfth, (int)cellInfo.bfti, startRow, startColumn, endRow, endColumn))
				{
					failed = true;
				}
				else
				{
					this.AddExternalValues(arrayList, asNumbers, startRow, startColumn, endRow, endColumn, (int)cellInfo.bfth, (int)cellInfo.bfti);
				}
			}
			else if (cellInfo == null || cellInfo.bfti < 0 || cellInfo.bfti >= this.GetWorkbookSheets().Count)
			{
				failed = true;
				arrayList.Add(new ChartDataValue(0.0, 0, null, date1904));
			}
			else
			{
				// plotVisibleOnly is always true here, so BuildCellValue passes false to cbyz for
				// cells in zero-sized rows or columns.
				this.AddRangeValues(area.wsw(context), asNumbers, useMergedCells, arrayList, true);
			}
		}
		if (failed && this.GetLiterals() != null)
		{
			arrayList = new ArrayList();
			DataSourceChecker.avkm(this.GetLiterals(), this.GetSeriesName(), arrayList, asNumbers, displayNaAsBlank, date1904);
			return arrayList;
		}
		return arrayList;
	}

	/// <summary>
	/// Same area loop and literal fallback as GetValues, without the literal-first and no-area
	/// branches. GetAreas must return a non-null array, and preferLiterals is not read.
	/// </summary>
	internal ArrayList GetValuesFromAreas(bool asNumbers, bool preferLiterals, ref bool failed, bool useMergedCells)
	{
		failed = false;
		bool flag = this.GetLiterals() != null && this.GetLiterals().Count != 0;
		ArrayList arrayList = new ArrayList();
		bool displayNaAsBlank = this.OwnerChart.DisplayNaAsBlank;
		bool date1904 = this.GetWorkbookSheets().cjet().Settings.Date1904;
		CellRange[] array = this.GetAreas();
		EvalContext3 context = this.CreateEvalContext();
		for (int j = 0; j < array.Length; j++)
		{
			CellRange area = array[j];
			ArrayCellInfo cellInfo = area.wsz();
			int startRow = area.wtb();
			int endRow = area.wtg();
			int startColumn = area.wtc();
			int endColumn = area.wth();
			if (cellInfo != null && cellInfo.bfth != this.GetWorkbookSheets().cjey())
			{
				if (flag && !this.HasExternalValues((int)cellInfo.bfth, (int)cellInfo.bfti, startRow, startColumn, endRow, endColumn))
				{
					failed = true;
				}
				else
				{
					this.AddExternalValues(arrayList, asNumbers, startRow, startColumn, endRow, endColumn, (int)cellInfo.bfth, (int)cellInfo.bfti);
				}
			}
			else if (cellInfo == null || cellInfo.bfti < 0 || cellInfo.bfti >= this.GetWorkbookSheets().Count)
			{
				failed = true;
				arrayList.Add(new ChartDataValue(0.0, 0, null, date1904));
			}
			else
			{
				this.AddRangeValues(area.wsw(context), asNumbers, useMergedCells, arrayList, true);
			}
		}
		if (failed && this.GetLiterals() != null)
		{
			arrayList = new ArrayList();
			DataSourceChecker.avkm(this.GetLiterals(), this.GetSeriesName(), arrayList, asNumbers, displayNaAsBlank, date1904);
			return arrayList;
		}
		return arrayList;
	}

	/// <summary>
	/// Trims values to the part the formula areas cover, with offsets measured from the alternate
	/// range's first row or column. For each area, when an alternate range exists, the slice at the
	/// area's offset is copied, along rows for a vertical source and along columns otherwise; if
	/// anything was copied, it replaces the list. Without areas but with both ranges, values past
	/// the first range's length are cut and leading values before its start are dropped.
	/// </summary>
	internal void FilterValuesByArea(ArrayList values)
	{
		Range range = this.GetFirstRange();
		Range range2 = (this.GetAlternateRanges() == null) ? null : this.GetAlternateRanges()[0];
		CellRange[] array = this.GetAreas();
		if (array != null && array.Length != 0)
		{
			ArrayList arrayList = new ArrayList();
			foreach (CellRange area in array)
			{
				if (area != null && range2 != null)
				{
					if (this.IsVerticalRange())
					{
						int startRow = area.wtb();
						int num = area.wtg() + 1;
						int num2 = range2.FirstRow + range2.RowCount;
						// Example: area rows 5 to 7, alternate range from row 3, first range from
						// row 5: num3 is 2 and num4 is 3. So when the alternate FirstRow +
						// RowCount is at least 8 and values holds at least 3 items, values[2],
						// values[3] and values[4] are copied.
						int num3 = startRow - range2.FirstRow;
						int num4 = num - range.FirstRow;
						if (num2 >= num && num4 > 0 && num4 <= values.Count)
						{
							int num5 = 0;
							for (int j = startRow; j < num; j++)
							{
								if (num5 + num3 >= 0)
								{
									arrayList.Add(values[num5 + num3]);
								}
								num5++;
							}
						}
					}
					else
					{
						int startColumn = area.wtc();
						int num6 = area.wth() + 1;
						int num7 = range2.FirstColumn + range2.ColumnCount;
						int num8 = startColumn - range2.FirstColumn;
						int num9 = num6 - range.FirstColumn;
						if (num7 >= num6 && num9 > 0 && num9 <= values.Count)
						{
							int num10 = 0;
							for (int k = startColumn; k < num6; k++)
							{
								if (num10 + num8 >= 0)
								{
									arrayList.Add(values[num10 + num8]);
								}
								num10++;
							}
						}
					}
				}
			}
			if (arrayList.Count > 0)
			{
				values.Clear();
				values.AddRange(arrayList);
				return;
			}
		}
		else if (range != null && range2 != null)
		{
			if (this.IsVerticalRange())
			{
				int num11 = range.FirstRow + range.RowCount;
				int num12 = range2.FirstRow + range2.RowCount;
				int num13 = num11 - range.FirstRow;
				if (num12 > num11 && num13 > 0 && num13 < values.Count)
				{
					values.RemoveRange(num13, values.Count - num13);
				}
				int num14 = range.FirstRow - range2.FirstRow;
				if (num14 > 0)
				{
					values.RemoveRange(0, Math.Min(values.Count, num14));
					return;
				}
			}
			else
			{
				int num15 = range.FirstColumn + range.ColumnCount;
				int num16 = range2.FirstColumn + range2.ColumnCount;
				int num17 = num15 - range.FirstColumn;
				if (num16 > num15 && num17 > 0 && num17 < values.Count)
				{
					values.RemoveRange(num17, values.Count - num17);
				}
				int num18 = range.FirstColumn - range2.FirstColumn;
				if (num18 > 0)
				{
					values.RemoveRange(0, Math.Min(values.Count, num18));
				}
			}
		}
	}

	/// <summary>
	/// Scans the external link's cached cells for the rectangle and returns true at the first
	/// record whose kind is not Empty. A negative sheet index, missing sheet names or a null view
	/// give false.
	/// </summary>
	bool HasExternalValues(int linkIndex, int sheetIndex, int startRow, int startColumn, int endRow, int endColumn)
	{
		ExternalLink link = this.GetWorkbookSheets().cjez()[linkIndex];
		if (sheetIndex < 0 || link.GetSheetNames() == null || sheetIndex > link.GetSheetNames().Length)
		{
			return false;
		}
		LayoutMetricsBase result;
		if ((result = link.GetSheetRangeView(sheetIndex, startRow, startColumn, endRow, endColumn)) != null)
		{
			while (result.syd())
			{
				ValueKind5 kind = result.GetDefaultStyle().bwad;
				if (kind != ValueKind5.Empty)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Reads cached values from external link linkIndex. A single cell gives one value, or a
	/// null-valued one when no record exists. For a rectangle, a null-valued entry is first
	/// appended for each cell, row by row. Each record from the view then fills the slot at (row
	/// offset × width) + bwab + count, but only while that slot's value is still null. Every value
	/// carries the same string table entry as its cbyq text.
	/// </summary>
	void AddExternalValues(ArrayList values, bool asNumbers, int startRow, int startColumn, int endRow, int endColumn, int linkIndex, int sheetIndex)
	{
		string text = StringTable.xjd(-301360344);
		bool date1904 = this.GetWorkbookSheets().cjet().Settings.Date1904;
		if (startRow == endRow && startColumn == endColumn)
		{
			CellRecord4 record = this.GetWorkbookSheets().cjez()[linkIndex].GetSheetRow(sheetIndex, startRow, startColumn);
			if (record == null)
			{
				values.Add(new ChartDataValue(null, 0, text, date1904));
				return;
			}
			ChartDataValue chartDataValue = this.CreateValueFromRecord(record, asNumbers);
			chartDataValue.cbyq = text;
			values.Add(chartDataValue);
			return;
		}
		else
		{
			LayoutMetricsBase view = this.GetWorkbookSheets().cjez()[linkIndex].GetSheetRangeView(sheetIndex, startRow, startColumn, endRow, endColumn);
			if (view == null)
			{
				for (int j = startRow; j <= endRow; j++)
				{
					for (int k = startColumn; k <= endColumn; k++)
					{
						values.Add(new ChartDataValue(null, 0, text, date1904));
					}
				}
				return;
			}
			// count combines the list length before the placeholders with -startColumn, so adding
			// a record's bwab offsets it within the block about to be appended.
			int count = values.Count - startColumn;
			for (int l = startRow; l <= endRow; l++)
			{
				for (int m = startColumn; m <= endColumn; m++)
				{
					values.Add(new ChartDataValue(null, 0, text, date1904));
				}
			}
			// num is the rectangle's width; with 3 columns, each row offset moves the slot by 3.
			int num = endColumn - startColumn + 1;
			while (view.syd())
			{
				CellRecord4 record2 = view.GetDefaultStyle();
				int num2 = (view.GetFirstMetric() - startRow) * num + record2.bwab + count;
				ChartDataValue chartDataValue2 = this.CreateValueFromRecord(record2, asNumbers);
				chartDataValue2.cbyq = text;
				if (num2 >= 0 && ((ChartDataValue)values[num2]).cbyo == null)
				{
					values[num2] = chartDataValue2;
				}
			}
			return;
		}
	}

	/// <summary>
	/// Maps a cached external record to a value. Doubles pass through and integers become doubles.
	/// With asNumbers, errors and strings become numeric 0.0; otherwise errors go through
	/// ErrorValue.agsm and strings stay text. Other kinds leave type and value at their defaults.
	/// </summary>
	ChartDataValue CreateValueFromRecord(CellRecord4 record, bool asNumbers)
	{
		ChartDataValue chartDataValue = new ChartDataValue();
		chartDataValue.cbyu = this.GetWorkbookSheets().cjet().Settings.Date1904;
		ValueKind5 kind = record.bwad;
		switch (kind)
		{
		case ValueKind5.Double:
			chartDataValue.cbyy = CellValueType.IsNumeric;
			chartDataValue.cbyo = record.bwae;
			break;
		case ValueKind5.Integer:
		{
			chartDataValue.cbyy = CellValueType.IsNumeric;
			// The cached object is unboxed as int before widening, so it has to hold an int.
			int num = (int)record.bwae;
			chartDataValue.cbyo = (double)num;
			break;
		}
		case ValueKind5.Error:
			if (asNumbers)
			{
				chartDataValue.cbyy = CellValueType.IsNumeric;
				chartDataValue.cbyo = 0.0;
			}
			else
			{
				chartDataValue.cbyy = CellValueType.IsError;
				chartDataValue.cbyo = ErrorValue.agsm((byte)record.bwae);
			}
			break;
		case ValueKind5.String:
			if (asNumbers)
			{
				chartDataValue.cbyy = CellValueType.IsNumeric;
				chartDataValue.cbyo = 0.0;
			}
			else
			{
				chartDataValue.cbyy = CellValueType.IsString;
				chartDataValue.cbyo = (string)record.bwae;
			}
			break;
		}
		return chartDataValue;
	}

	/// <summary>
	/// Returns the merged range's top-left cell only when the area is one row and the merge starts
	/// at this column, or one column and the merge starts at this row; any other position gives
	/// null.
	/// </summary>
	Cell GetMergedCell(CellArea area, Range mergedRange, int row, int column)
	{
		if (area.StartRow == area.EndRow)
		{
			if (mergedRange.FirstColumn == column)
			{
				return mergedRange.GetCellOrNull(0, 0);
			}
		}
		else if (area.StartColumn == area.EndColumn && mergedRange.FirstRow == row)
		{
			return mergedRange.GetCellOrNull(0, 0);
		}
		return null;
	}

	/// <summary>
	/// Builds one value for the cell at row and column and records that position. A missing cell or
	/// a null-typed cell gets 0.0 or an empty string by asNumbers and is marked cbys. With
	/// useMergedCells, a cell inside a merge takes the top-left cell where GetMergedCell allows.
	/// The format text comes from chzf(), or from the built-in format for style.Number when that is
	/// empty. The value is returned even when it is not added to values.
	/// </summary>
	public ChartDataValue BuildCellValue(CellArea area, ArrayList values, Cells cells, int row, int column, bool asNumbers, bool useMergedCells, int remaining, bool plotVisibleOnly)
	{
		Style style = null;
		Cell cell = null;
		ChartDataValue chartDataValue = new ChartDataValue();
		chartDataValue.cbyu = cells.cbnq().cjet().Settings.Date1904;
		chartDataValue.cbyz(row);
		chartDataValue.cbza(column);
		// Zero-sized rows or columns pass !plotVisibleOnly to cbyz.
		if (cells.GetRowHeight(row) == 0.0 || cells.GetColumnWidth(column) == 0.0)
		{
			chartDataValue.cbyz(!plotVisibleOnly);
		}
		cell = cells.CheckCell(row, column);
		if (cell == null && useMergedCells)
		{
			Range range = cells.cbmu.aueb(cells, row, column);
			if (range != null && (column != range.FirstColumn || row != range.FirstRow))
			{
				cell = this.GetMergedCell(area, range, row, column);
			}
		}
		if (cell == null)
		{
			chartDataValue.cbys = true;
			chartDataValue.cbyy = CellValueType.IsNull;
			style = cells.cbnq().cjfi().yan(cells.cbni(row, column));
			if (asNumbers)
			{
				chartDataValue.cbyo = 0.0;
			}
			else
			{
				chartDataValue.cbyo = string.Empty;
			}
			if (style != null)
			{
				chartDataValue.cbyp = style.Number;
				chartDataValue.cbyq = style.chzf();
				chartDataValue.cbyt = style.IsDateTime;
			}
		}
		else
		{
			CellValueType cellValueType = cell.Type;
			if (useMergedCells && cellValueType == CellValueType.IsNull)
			{
				Range mergedRange = cell.GetMergedRange();
				if (mergedRange != null && (cell.Column != mergedRange.FirstColumn || cell.Row != mergedRange.FirstRow))
				{
					Cell cell2 = this.GetMergedCell(area, mergedRange, cell.Row, cell.Column);
					if (cell2 != null)
					{
						cell = cell2;
						cellValueType = cell.Type;
					}
				}
			}
			chartDataValue.cbys = false;
			chartDataValue.cbyy = cellValueType;
			if (cellValueType == CellValueType.IsNull)
			{
				chartDataValue.cbys = true;
				chartDataValue.cbyo = (asNumbers ? ((object)0.0) : ((object)string.Empty));
			}
			else
			{
				chartDataValue.cbyo = this.GetCellValue(cell);
				// With DisplayNaAsBlank, an error cell whose text equals a string table entry is
				// treated like an empty cell.
				if (this.OwnerChart.DisplayNaAsBlank && cellValueType == CellValueType.IsError && chartDataValue.cbyo is string && (string)chartDataValue.cbyo == StringTable.xjd(-301372023))
				{
					chartDataValue.cbys = true;
					chartDataValue.cbyo = (asNumbers ? ((object)0.0) : ((object)string.Empty));
				}
			}
			style = cell.cbkn();
			if (style != null)
			{
				if (style.chzf() == null || style.chzf() == string.Empty)
				{
					chartDataValue.cbyq = this.GetWorkbookSheets().cjet().Settings.ciwy().xor(style.Number);
				}
				else
				{
					chartDataValue.cbyq = style.chzf();
				}
				chartDataValue.cbyp = style.Number;
				chartDataValue.cbyt = style.IsDateTime;
			}
			else
			{
				chartDataValue.cbyq = string.Empty;
				chartDataValue.cbyp = 0;
			}
		}
		bool flag = true;
		// For a pie chart, a cell on the header row of a table that has an autofilter and a shown
		// header row is left out of values; cjaa() gates the table lookup.
		if (cell != null && this.OwnerChart.Type == ChartType.Pie && cell.Worksheet.cjaa())
		{
			ListObject listObject = cell.Worksheet.ciya.cigc(cell.Row, cell.Column);
			if (listObject != null && listObject.HasAutoFilter && listObject.ShowHeaderRow && listObject.StartRow == cell.Row)
			{
				flag = false;
			}
		}
		if (flag)
		{
			values.Add(chartDataValue);
		}
		return chartDataValue;
	}

	/// <summary>
	/// Booleans come back as Value, numbers and dates as DoubleValue, and the other listed types as
	/// cbkg(). Any exception or unlisted type gives the integer 0, not 0.0.
	/// </summary>
	object GetCellValue(Cell cell)
	{
		try
		{
			switch (cell.Type)
			{
			case CellValueType.IsBool:
				return cell.Value;
			case CellValueType.IsNumeric:
			case CellValueType.IsDateTime:
				return cell.DoubleValue;
			case CellValueType.IsUnknown:
			case CellValueType.IsNull:
			case CellValueType.IsString:
			case CellValueType.IsError:
				return cell.cbkg();
			default:
				return 0;
			}
		}
		catch
		{
		}
		return 0;
	}

	public string GetFirstValueText()
	{
		return this.GetValueTextAt(0);
	}


	/// <summary>
	/// Evaluates all values with merged-cell lookup and formats one of them. An index past the end
	/// falls back to the first value: index 5 with 3 values formats item 0. A failure or no values
	/// give an empty string.
	/// </summary>
	internal string GetValueTextAt(int index)
	{
		bool flag = false;
		ArrayList arrayList = this.GetValues(false, false, ref flag, true);
		if (flag || arrayList == null || arrayList.Count == 0)
		{
			return string.Empty;
		}
		ChartDataValue chartDataValue = (ChartDataValue)arrayList[(index < arrayList.Count) ? index : 0];
		return this.FormatValue(chartDataValue);
	}

	/// <summary>
	/// Formats through the workbook settings' xoo, using the value's own format text cbyq, or the
	/// built-in format for cbyp when that text is empty and cbyp is non-zero. Date values are first
	/// converted from their serial number with the workbook's Date1904 setting. Values with a null
	/// cbyo or an empty StringValue return StringValue unchanged.
	/// </summary>
	internal string FormatValue(ChartDataValue value)
	{
		if (value.cbyy == CellValueType.IsDateTime)
		{
			if (value.cbyo != null && value.StringValue != string.Empty)
			{
				double dateTime;
				try
				{
					// Unboxing needs an exact double; an int or other boxed type throws, and
					// StringValue is returned instead.
					dateTime = (double)value.cbyo;
				}
				catch
				{
					return value.StringValue;
				}
				string s = null;
				s = value.cbyq;
				if (s == null || s == string.Empty)
				{
					if (value.cbyp != 0)
					{
						s = this.GetWorksheet().cizr().Settings.ciwy().xor(value.cbyp);
					}
				}
				DateTime dateTimeFromDouble = CellsHelper.GetDateTimeFromDouble(dateTime, this.GetWorksheet().cizr().Settings.Date1904);
				// An empty format is turned into null before formatting.
				if (s != null && s == string.Empty)
				{
					s = null;
				}
				return this.GetWorksheet().cizr().Settings.ciwy().xoo(s, dateTimeFromDouble, false).brtp();
			}
			return value.StringValue;
		}
		else
		{
			if (value.cbyo != null && value.StringValue != string.Empty)
			{
				string format = null;
				format = value.cbyq;
				if (format == null || format == string.Empty)
				{
					if (value.cbyp != 0)
					{
						format = this.GetWorksheet().cizr().Settings.ciwy().xor(value.cbyp);
					}
				}
				if (format != null && format == string.Empty)
				{
					format = null;
				}
				return this.GetWorksheet().cizr().Settings.ciwy().xoo(format, value.cbyo, false).brtp();
			}
			return value.StringValue;
		}
	}

	/// <summary>
	/// Evaluation context for the owner worksheet at row and column 0, used when turning areas into
	/// Range objects through wsw.
	/// </summary>
	EvalContext3 CreateEvalContext()
	{
		return evx.aujc(ActionKind.ChartSource, this, this.GetWorkbookSheets(), this.OwnerChart.Worksheet.Index, 0, 0);
	}

	/// <summary>
	/// Calls GetAreas and discards the result; the return value is always 0.
	/// </summary>
	internal int GetZero()
	{
		this.GetAreas();
		return 0;
	}

	/// <summary>
	/// A source with literals and no ranges counts its literals. With areas, a single-row area
	/// counts its columns and any taller area its rows, matching how AddRangeValues reads only the
	/// first column of a tall area. Example: B2:D2 plus A5:C9 gives 3 + 5 = 8. Otherwise the result
	/// is the literal count, or 0.
	/// </summary>
	public int CountValues()
	{
		if (this.GetLiterals() != null && !this.HasRanges())
		{
			return this.GetLiterals().Count;
		}
		CellRange[] array = this.GetAreas();
		if (array != null)
		{
			int num = 0;
			for (int i = 0; i < array.Length; i++)
			{
				CellRange area = array[i];
				area.wsz();
				int num2 = area.wtb();
				int endRow = area.wtg();
				int num3 = area.wtc();
				int endColumn = area.wth();
				if (num2 == endRow)
				{
					num += endColumn - num3 + 1;
				}
				else
				{
					num += endRow - num2 + 1;
				}
			}
			return num;
		}
		if (this.GetLiterals() != null)
		{
			return this.GetLiterals().Count;
		}
		return 0;
	}

	/// <summary>
	/// Bounds of the first area only; without areas this returns 0, the same as a reference
	/// starting at row 0.
	/// </summary>
	public int GetFirstRow()
	{
		CellRange[] array = this.GetAreas();
		if (array == null)
		{
			return 0;
		}
		CellRange area = array[0];
		if (area == null)
		{
			return 0;
		}
		return area.wtb();
	}

	/// <summary>
	/// Starting column of the first area, or 0 without areas.
	/// </summary>
	public int GetFirstColumn()
	{
		CellRange[] array = this.GetAreas();
		if (array == null)
		{
			return 0;
		}
		CellRange area = array[0];
		if (area == null)
		{
			return 0;
		}
		return area.wtc();
	}

	/// <summary>
	/// End row of the first area, or 0 without areas.
	/// </summary>
	public int GetLastRow()
	{
		CellRange[] array = this.GetAreas();
		if (array == null)
		{
			return 0;
		}
		CellRange area = array[0];
		if (area == null)
		{
			return 0;
		}
		return area.wtg();
	}

	/// <summary>
	/// End column of the first area, or 0 without areas.
	/// </summary>
	public int GetLastColumn()
	{
		CellRange[] array = this.GetAreas();
		if (array == null)
		{
			return 0;
		}
		CellRange area = array[0];
		if (area == null)
		{
			return 0;
		}
		return area.wth();
	}

	/// <summary>
	/// Copies another source into this one under copy options. Literals go into a new list. Tokens
	/// are copied through FormulaRecordCopier, after a leading name token is optionally resolved
	/// against the source workbook cczl, and are then shifted by the offset between cczp and cczd
	/// when cczc is set. Alternate tokens are copied and may be replaced by a sheet-scoped name's
	/// tokens. The series name and value lists are shared. Unless cdaj() is set, a copy that lost
	/// its ranges, or has tokens but no literals, gets literals from the source's evaluated values.
	/// </summary>
	public void CopyFrom(ChartSeriesSource source, int seriesIndex, CopyOptions options, ChartType chartType, int valueMode)
	{
		if (source.GetLiterals() != null)
		{
			this.SetLiterals(new ArrayList(source.GetLiterals().Count));
			this.GetLiterals().AddRange(source.GetLiterals());
		}
		WorksheetCollection worksheetCollection = this.GetWorkbookSheets();
		FormulaTokenReader reader = worksheetCollection.cjet().cita();
		// A parser is created and given this source through adry with ActionKind.ChartSource; the
		// parser itself is not kept.
		new FormulaParser3(this.GetWorksheet(), CellFlags2.None, false).adry(ActionKind.ChartSource, this);
		if (source.FormulaTokens != null)
		{
			options.ccyq = true;
			byte[] array = source.FormulaTokens;
			if (!options.cdai() && ChartWriter3.IsChartSupported(null, chartType))
			{
				FormulaTokenReader sourceReader = options.cczl.cita();
				sourceReader.WriteBytes(array, 0, -1);
				byte token = sourceReader.PeekToken();
				switch (token)
				{
				case 35:
				case 67:
				case 99:
					sourceReader.AdvanceToken();
					array = options.cczl.Worksheets.Names[sourceReader.ReadIndex()].cfyr.alzg;
					break;
				case 57:
				case 89:
				case 121:
					sourceReader.AdvanceToken();
					int index = sourceReader.ReadUInt16();
					ArrayCellInfo info = options.cczl.Worksheets.cjev()[index];
					if (info.bfth == options.cczl.Worksheets.cjey() && info.bfti == info.bftj && info.bfti != 65535)
					{
						array = options.cczl.Worksheets.Names[sourceReader.ReadIndex()].cfyr.alzg;
					}
					break;
				}
			}
			byte[] array2 = FormulaRecordCopier.CopyFormulas(array, -1, options);
			if (array2 != null && options.cczc && (options.cczp.FirstRow != options.cczd.StartRow || options.cczp.FirstColumn != options.cczd.StartColumn))
			{
				bool flag = options.ccyz;
				// ccyz is forced on only for the Schedule call and restored afterwards, so later
				// copies using these options see the earlier value.
				options.ccyz = true;
				reader.WriteBytes(array2, 0, -1);
				CopyPasteCommand.Schedule(reader, options.cczd.StartRow - options.cczp.FirstRow, options.cczd.StartColumn - options.cczp.FirstColumn, 0, 0, options);
				options.ccyz = flag;
			}
			this.FormulaTokens = array2;
		}
		if (source.AlternateTokens != null)
		{
			byte[] array3 = FormulaRecordCopier.CopyFormulas(source.AlternateTokens, -1, options);
			if (ChartWriter3.IsChartSupported(null, chartType))
			{
				reader.WriteBytes(array3, 0, -1);
				byte token2 = reader.PeekToken();
				switch (token2)
				{
				case 57:
				case 89:
				case 121:
					reader.AdvanceToken();
					int index2 = reader.ReadIndex();
					ArrayCellInfo info2 = worksheetCollection.cjev()[index2];
					if (info2.bfth == worksheetCollection.cjey() && info2.bfti == info2.bftj && info2.bfti != 65535)
					{
						Name name = worksheetCollection.cjcq[reader.ReadIndex()];
						// Only names with a SheetIndex above 0 replace the alternate tokens.
						if (name.SheetIndex > 0)
						{
							array3 = name.cfze();
						}
					}
					break;
				}
			}
			this.AlternateTokens = array3;
		}
		this.SeriesName = source.GetSeriesName();
		this.liveValues = source.GetLiveValues();
		this.savedValues = source.GetSavedValues();
		if (!options.cdaj() && ((source.HasRanges() && !this.HasRanges()) || (source.FormulaTokens != null && (this.GetLiterals() == null || this.GetLiterals().Count == 0))))
		{
			Chart sourceChart = source.OwnerChart;
			bool flag2 = false;
			int num = 1;
			ArrayList arrayList;
			// valueMode selects the read: 3 reads row-mode chart values honouring the source
			// chart's PlotVisibleCellsOnly, 2 and 4 read numbers, and 0 or 1 read with merged-cell
			// lookup.
			if (valueMode == 3)
			{
				arrayList = source.GetChartDataValues(true, false, sourceChart.PlotVisibleCellsOnly, ref num, ref flag2);
			}
			else
			{
				arrayList = source.GetValues(valueMode == 2 || valueMode == 4, false, ref flag2, valueMode <= 1);
			}
			if (!flag2)
			{
				// Several columns are merged into one literal per position: the first column sets
				// it, and each later column's text is prepended with a string table separator.
				// Example: columns [a, b] then [c, d] give c+sep+a and d+sep+b.
				if (num != 1)
				{
					this.SetLiterals(new ArrayList());
					int num2 = 0;
					foreach (object obj in arrayList)
					{
						ArrayList arrayList2 = (ArrayList)obj;
						int num3 = 1;
						int num4 = 0;
						foreach (object obj2 in arrayList2)
						{
							ChartDataValue chartDataValue = (ChartDataValue)obj2;
							if (num2 == 0)
							{
								this.GetLiterals().Add(chartDataValue.StringValue);
							}
							else
							{
								this.GetLiterals()[num4] = chartDataValue.StringValue + StringTable.xjd(-301373166) + ((this.GetLiterals()[num4] != null) ? this.GetLiterals()[num4].ToString() : null);
							}
							num3++;
							num4++;
						}
						num2++;
					}
					return;
				}
				// A single list stores each raw cbyo value, not its formatted text.
				this.SetLiterals(new ArrayList());
				foreach (object obj3 in arrayList)
				{
					ChartDataValue chartDataValue2 = (ChartDataValue)obj3;
					this.GetLiterals().Add(chartDataValue2.cbyo);
				}
			}
		}
	}

	/// <summary>
	/// Copy without any adjustment. Literals go into a new list and both token arrays into new
	/// arrays, so later edits to this instance's lists and arrays do not reach source. The series
	/// name and value lists are shared by reference. A null part in source leaves this instance's
	/// part as it was.
	/// </summary>
	internal void CloneFrom(ChartSeriesSource source)
	{
		if (source.GetLiterals() != null)
		{
			this.SetLiterals(new ArrayList(source.GetLiterals().Count));
			this.GetLiterals().AddRange(source.GetLiterals());
		}
		if (source.FormulaTokens != null)
		{
			this.FormulaTokens = new byte[source.FormulaTokens.Length];
			Array.Copy(source.FormulaTokens, 0, this.FormulaTokens, 0, this.FormulaTokens.Length);
		}
		if (source.AlternateTokens != null)
		{
			this.AlternateTokens = new byte[source.AlternateTokens.Length];
			Array.Copy(source.AlternateTokens, 0, this.AlternateTokens, 0, this.AlternateTokens.Length);
		}
		this.SeriesName = source.GetSeriesName();
		this.liveValues = source.GetLiveValues();
		this.savedValues = source.GetSavedValues();
	}

	public void AssignLiveValues(ArrayList values)
	{
		this.liveValues = values;
	}

	/// <summary>
	/// Both lists null or empty counts as equal; exactly one empty counts as different. Items are
	/// compared pairwise with ChartDataValue.cbyz. An ArrayList item must face an ArrayList of the
	/// same length whose elements match pairwise, and any other mix of item types gives false.
	/// </summary>
	public bool ValuesEqual()
	{
		bool flag = this.liveValues == null || this.liveValues.Count == 0;
		bool flag2 = this.savedValues == null || this.savedValues.Count == 0;
		if (flag && flag2)
		{
			return true;
		}
		if (flag || flag2)
		{
			return false;
		}
		if (this.liveValues.Count != this.savedValues.Count)
		{
			return false;
		}
		for (int i = 0; i < this.liveValues.Count; i++)
		{
			if (this.liveValues[i] is ChartDataValue && this.savedValues[i] is ChartDataValue)
			{
				ChartDataValue chartDataValue = (ChartDataValue)this.liveValues[i];
				ChartDataValue chartDataValue2 = (ChartDataValue)this.savedValues[i];
				if (!chartDataValue.cbyz(chartDataValue2))
				{
					return false;
				}
			}
			else
			{
				if (!(this.liveValues[i] is ArrayList) || !(this.savedValues[i] is ArrayList))
				{
					return false;
				}
				ArrayList arrayList = (ArrayList)this.liveValues[i];
				ArrayList arrayList2 = (ArrayList)this.savedValues[i];
				if (arrayList.Count != arrayList2.Count)
				{
					return false;
				}
				for (int j = 0; j < arrayList.Count; j++)
				{
					if (arrayList[j] is ChartDataValue && arrayList2[j] is ChartDataValue)
					{
						ChartDataValue chartDataValue3 = (ChartDataValue)arrayList[j];
						ChartDataValue chartDataValue4 = (ChartDataValue)arrayList2[j];
						if (!chartDataValue3.cbyz(chartDataValue4))
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// After this call both fields refer to one list object, so later changes made through either
	/// field affect both.
	/// </summary>
	public void CommitLiveValues()
	{
		this.savedValues = this.liveValues;
	}
}
