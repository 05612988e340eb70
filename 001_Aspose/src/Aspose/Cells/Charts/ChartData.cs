/*
 * Holds one chart data source in one of two forms: a parsed formula token array in ByteValues that
 * refers to cells, names or linked books, or a list of cached literal values in NumberList. It
 * turns either form into text or into lists of ChartDataValue items. Text enters through
 * SetTextValues or a constructor and goes through InnerParseValue, which fills ByteValues through
 * the formula parser or NumberList through ParseList. ToDataValuesList and
 * ToCategoryDataValuesList resolve ReferenceRanges against the owning Chart's workbook, read local
 * cells through CellToChartDataValue and linked books through the supbook list, and fall back to
 * NumberList when a reference fails. Almost every member reads through the Chart field, and
 * DataList and DataListHistory are shared by reference and compared by IsDataListEqual after
 * BackupDataList.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Tables;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Format;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Charts
{
    /// <summary>
    /// Represents a chart's data.
    /// </summary>
    public class ChartData 
	{
		/// <summary>
		/// Snapshot of m_dataList taken by BackupDataList; it is shared by reference, not cloned,
		/// and IsDataListEqual compares it element by element with the current list.
		/// </summary>
		ArrayList m_dataListHistory;
		/// <summary>
		/// Last list given to SaveDataList or taken from another ChartData by Copy or a
		/// constructor; the same ArrayList instance is shared, so a change made through one owner
		/// is seen by the other.
		/// </summary>
		ArrayList m_dataList;
		
		/// <summary>
		/// Owning chart; CurrentSheet, Sheets, DisplayNaAsBlank, IsPivotChart, Type and the
		/// category axis are all read through it, so it has to be set before most other members are
		/// used.
		/// </summary>
		[CXXRawPointerMember]
        internal Chart Chart;
		internal string ExtLst = null;
		internal string fullRef = null;
		/// <summary>
		/// Second token array, resolved by FullRefRanges; RemoveHiddernValues compares its first
		/// range with Range to trim a data list, and both Copy overloads copy it alongside
		/// ByteValues.
		/// </summary>
		internal byte[] ByteValuesForFullRef;
		internal bool isfullRef = false;
        /// <summary>
        /// Cached values as ParseList, AddReadText and the Text setter fill it: doubles, strings
        /// (built-in error texts included) or nulls.
        /// </summary>
        private ArrayList _NumberList;
        /// <summary>
        /// Number format handed to each item built from an evaluated formula in BinToDataList and
        /// to every NumberList conversion through ChartDataHelper.
        /// </summary>
        string m_FormatCode = null;
        /// <summary>
        /// Parsed formula tokens; while non-null the data counts as linked to cells
        /// (IsLinkedSource, DataType), and the first token byte sits at offset StartPos.
        /// </summary>
        internal byte[] ByteValues;

		/// <summary>
		/// Replaces ByteValues with a defined name's stored formula when the first token points at
		/// that name, so later range resolution works on the name's own formula. One group of token
		/// bytes reads the name index directly after the token. The other group first reads an
		/// extern sheet index and follows the name only when that extern sheet lies in the internal
		/// supbook, covers a single sheet and has a first sheet other than 65535.
		/// </summary>
		internal void ExToNor(ChartType type)
		{
			if (ByteValues == null) 
			{
				return;
			}

			Name name = null;
			int startPos = StartPos;
			switch (ByteValues[startPos])
			{
				case (byte)  0x23:
				case (byte)  0x43:
				case (byte)  0x63:
					// Name indices in the token are 1-based, hence the -1; for example a stored
					// index of 3 selects m_Names[2].
					name = this.Sheets.m_Names[BitConverter.ToInt16(ByteValues, startPos + 1) - 1];
					break;

				case (byte)  0x39:
				case (byte)  0x59:
				case (byte)  0x79:
					// The extern sheet index comes first, so for this group the name index is read
					// two bytes later, at startPos + 3.
					int externIndex = BitConverter.ToInt16(ByteValues, startPos + 1);
					ExternalSheet sheetB = this.Sheets.ExternSheets[externIndex];
					if (sheetB.SupbookIndex == this.Sheets.InternalSupbook
						&& sheetB.FirstSheet == sheetB.LastSheet
						&& sheetB.FirstSheet != 65535)
					{
						name = this.Sheets.m_Names[BitConverter.ToInt16(ByteValues, startPos + 3) - 1];
					}
					break;
			}
			// When no name was resolved, ByteValues is left as it was.
			if (name != null) {
				ByteValues = name.BinaryFormula;
			}
		}

		/// <summary>
		/// ByteValues takes priority: a formula that also has cached values still reports
		/// CellAreaValue, and only a non-empty NumberList without tokens reports ConstValue.
		/// </summary>
		public ChartDataType DataType
		{
			get{
				if (ByteValues != null) {
					return ChartDataType.CellAreaValue;
				}
				if (this.NumberList != null && this.NumberList.Count > 0) {
					return ChartDataType.ConstValue;
				}
				return ChartDataType.None;
			}
		}
		/// <summary>
		/// Returns the first cached entry when it is a string, whatever the formula state and
		/// however many entries follow; a first entry that is a double or null gives null.
		/// </summary>
		internal string CachedSimpleText
		{
			get{
				if (this.NumberList == null || this.NumberList.Count == 0 ) {
					return null;
				}
				if (this.NumberList.Count >= 1) {
                    object obj = this.NumberList[0];
                    if (obj is string) {
                        return (string)obj; 
                    }
				}
				return null;
			}
		}
		/// <summary>
		/// Gives a single cached string only when there is no formula or the chart is a pivot
		/// chart, and only when NumberList holds exactly one entry and that entry is a string. Two
		/// or more entries, or a single number, give null so that Text falls back to building the
		/// full list.
		/// </summary>
		internal string SimpleText
		{
            get
            {
                if (this.ByteValues == null || this.Chart.IsPivotChart)
                {
                    if (this.NumberList == null || this.NumberList.Count == 0)
                    {
                        return null;
                    }
                    if (this.NumberList.Count == 1)
                    {
                        object obj = this.NumberList[0];
                        if (obj is string)
                        {
                            return (string)obj;
                        }
                    }
                }
                return null;
            }
		}

        /// <summary>
        /// Prefers SimpleText; otherwise converts the data to text items and joins their formatted
        /// strings with single spaces. For values 1, 2 and 3 the result is "1 2 3", because
        /// ToString(0, Length - 1) cuts the space appended after the last item.
        /// </summary>
        internal string Text
        {
            get
            {
                string text = this.SimpleText;
                if (text != null)
                {
                    return text;
                }
                bool fail = false;
                // isValue false keeps strings as strings, and isToText true lets an empty cell
                // inside a merged area take the value of the merged area's top-left cell.
                ArrayList arrayList = this.ToDataValuesList(false, this.Chart.IsPivotChart, ref fail, true);
                // A failed reference gives null rather than partial text.
                if (fail || arrayList == null || arrayList.Count == 0)
                {
                    return null;
                }
                StringBuilder sb = new StringBuilder();
                foreach (ChartDataValue cdv in arrayList)
                {
                    sb.Append(ChartDataValueToString(cdv));
                    sb.Append(' ');
                }
                return sb.ToString(0, sb.Length - 1);
            }
            // Drops any formula and stores the value as the only cached entry, so DataType becomes
            // ConstValue and, for a non-null string, SimpleText returns that string.
            set
            {
                this.NumberList = new ArrayList();
                this.NumberList.Add(value); 
                this.ByteValues = null;
            }
        }

		/// <summary>
		/// Appends one cached text and creates the list on first use; clear true discards the
		/// earlier entries first, so a reader can start a fresh list with its first item and append
		/// the rest.
		/// </summary>
		internal void AddReadText(string text, bool clear)
		{
			if (NumberList == null) {
				NumberList = new ArrayList();
			}
			if(clear) {
				NumberList.Clear();
			}
			NumberList.Add(text);
		}

		/// <summary>
		/// With a formula, returns the formula text (Values) or, when display is set, what
		/// GetDisplayValues gives for the chart type. Without a formula, a single cached string is
		/// returned as it is, and any other cached list is formatted and joined with spaces the
		/// same way as Text. Null means there is neither a formula nor a cached value, or the
		/// conversion failed.
		/// </summary>
		internal string GetTextValues(bool display, ChartType chartType)
		{
			if (ByteValues != null)
			{
				if (display) {
					return GetDisplayValues(chartType);
				}
				return Values;
			}
			if (NumberList != null && NumberList.Count > 0)
			{
				if (NumberList.Count == 1) {
					string text = NumberList[0] as string;
					if (text != null) {
						return text;
					}
				}
				bool fail = false;
				ArrayList textList = ToDataValuesList(false, false, ref fail, true);
                if (fail || textList == null || textList.Count == 0)
                {
                    return null;
                }
                StringBuilder sb = new StringBuilder();
				foreach (ChartDataValue cdv in textList	)
				{
                    sb.Append(ChartDataValueToString(cdv));
                    sb.Append(' ');
				}
                return sb.ToString(0, sb.Length - 1);
			}
			return null;
		}

		/// <summary>
		/// Clears both sources before parsing, so the old formula or list never survives. A null
		/// value leaves the data empty. An empty string, or any text not starting with '=', becomes
		/// one literal entry: "Sales" is stored as text, while "=Sheet1!A1:A3" is parsed as a
		/// formula against the chart's worksheet.
		/// </summary>
		internal void SetTextValues(string value)
		{
			ByteValues = null;
			NumberList = null;
			if (value == null) {
				return;
			}
			if (value == "" || value[0] != '=') {
				NumberList = new ArrayList();
				NumberList.Add(value);
			}
			else InnerParseValue(value, CurrentSheet);
		}
		/// <summary>
		/// True only when there is no formula and the cached list is null or has no entries.
		/// </summary>
		internal bool IsEmpty
		{
			get
			{
				return ByteValues == null && (NumberList == null || NumberList.Count == 0);
			}
		}
		internal bool IsLinkedSource
		{
			get
			{
				return ByteValues != null;
			}
		}
        /// <summary>
        /// True once any cached entry is a string that is not a built-in error text; numbers, nulls
        /// and error strings such as #N/A do not count.
        /// </summary>
        internal bool ConainsCachedString 
        {
            get 
            {
                if (NumberList != null && NumberList.Count > 0)
                {
                    foreach (object o in NumberList)
                    {
                        string s = o as string;
                        if (s != null && !EnumHelper.IsBuiltInError(s))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
		/// <summary>
		/// True for a non-empty cached list without a formula whose entries are all doubles, nulls
		/// or built-in error strings; a single ordinary string makes it false.
		/// </summary>
		internal bool IsNumberConst
		{
			get
			{
				if (ByteValues != null) {
					return false;
				}
				if (NumberList != null && NumberList.Count > 0){
					foreach (object number in NumberList) {
						// Null entries are accepted as gaps in a numeric list.
						if (number == null){
						}
						else if(!(number is double))
						{
							if (number is string && EnumHelper.IsBuiltInError((string)number))
								continue;
							return false;
						}
					}
					return true;
				}
				return false;
			}
		}
		public string FormatCode
		{
			get { return m_FormatCode; }
			set { m_FormatCode = value; }
		}
		public ArrayList DataListHistory
		{
			get {return m_dataListHistory; }
			set { m_dataListHistory = value; }
		}

		public ArrayList DataList
		{
			get { return m_dataList; }
			set {  m_dataList = value;}
		}
        /// <summary>
        /// The chart's worksheet; formulas are parsed against it and sheet-relative references are
        /// resolved against it.
        /// </summary>
        internal Worksheet CurrentSheet
        {
            get
            {
                return this.Chart.Worksheet;
            }
        }

        internal ArrayList NumberList
        {
            get { return _NumberList; }
            set { _NumberList = value; }
        }

		/// <summary>
		/// Parses values, when given, before taking the lists from originalChartData, so a parse
		/// exception is thrown before any list is shared. DataList and DataListHistory are taken by
		/// reference, not copied.
		/// </summary>
		internal ChartData(Chart chart, string values, ChartData originalChartData) 
		{
			Chart = chart;
			if (values != null)
			{
				InnerParseValue(values, CurrentSheet);
			}
            if (originalChartData != null)
            {
                m_dataList = originalChartData.DataList;
                m_dataListHistory = originalChartData.DataListHistory;
            }
		}
		/// <summary>
		/// Builds a data source with no formula and no cached values that still shares the data
		/// lists of originalChartData.
		/// </summary>
		internal ChartData(Chart chart, ChartData originalChartData) : this(chart, null, originalChartData)
		{
		}
		/// <summary>
		/// Leaves the formula, the cached values and both data lists null.
		/// </summary>
		internal ChartData(Chart chart)
		{
			Chart = chart;
		}

        /// <summary>
        /// Lets a formula handler rewrite the token array; when the handler asks for base info,
        /// this object is set as the owner of the formula. Returns true only when Process reports
        /// success, and only then is ByteValues replaced with handler.Result. Cached values are not
        /// touched, and data without a formula returns false.
        /// </summary>
        internal bool ProcessFormulas(AbstractFormulaHandler handler)
		{
			if (ByteValues != null)
			{
				if (handler.NeedBaseInfo)
				{
					FormulaBaseRelInfo relInfo = handler.ProcessRelInfo;
					relInfo.Owner = this;
				}
				if (handler.Process(ByteValues, 0, -1))
				{
					ByteValues = handler.Result;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Removes null and empty-string cached entries, walking backwards so that RemoveAt does
		/// not skip the item after a removed one, and inserts 1.0 when nothing is left, so at least
		/// one value remains. For example {null, "", 5.0} becomes {5.0}, and {null} becomes {1.0};
		/// ByteValues is not touched.
		/// </summary>
		internal void OnFormulaRemoved()
		{
			if (NumberList != null) {
				for (int i = NumberList.Count - 1; i >= 0; i--) {
					object o = NumberList[i];
					if (o == null || o is string && string.IsNullOrEmpty((string)o)) {
						NumberList.RemoveAt(i);
					}
				}
			}
			if (NumberList == null || NumberList.Count == 0) {
				NumberList = new ArrayList();
				NumberList.Add(1.0);
			}
		}

        /// <summary>
        /// Gets the cell ranges of the chart's data.
        /// Return null if data is not a range.
        /// </summary>
        public Range[] Ranges
        {
            // Resolved again on each call from ByteValues against the chart's workbook and sheet
            // index, so the result follows the current sheet state; null when there is no formula.
            get
            {
                if (ByteValues == null)
                {
                    return null;
                }
                Worksheet currentSheet = this.Chart.Worksheet;
                return FormulaRangeHelper.CreateRanges(FormulaOwnerType.Chart, this, true, ByteValues, 0, -1, 0, 0, currentSheet.Sheets, currentSheet.Index);
            }
        }

        /// <summary>
        /// 包含公式的。
        /// </summary>
        internal Range[] FullRefRanges
        {
            // Same resolution as Ranges, applied to ByteValuesForFullRef.
            get
            {
                if (ByteValuesForFullRef == null)
                {
                    return null;
                }
                Worksheet currentSheet = this.Chart.Worksheet;
                return FormulaRangeHelper.CreateRanges(FormulaOwnerType.Chart, this, true, ByteValuesForFullRef, 0, -1, 0, 0, currentSheet.Sheets, currentSheet.Index);
            }
        }

		/// <summary>
		/// First of the resolved ranges; any later areas of a multi-area formula are ignored here.
		/// </summary>
		public Range Range
		{
			get
			{
				Range[] res = Ranges;
				if(res==null)
					return null;

				return res[0];
			}
		}

        /// <summary>
        /// The formula's references as RangeReference items, whose ExternalSheet decides between a
        /// local sheet, an out-of-range sheet index and a linked book. Nothing is cached, so each
        /// reader below rebuilds them.
        /// </summary>
        internal RangeReference[] ReferenceRanges
        {
            get
            {
                if (ByteValues == null)
                {
                    return null;
                }
                Worksheet currentSheet = this.Chart.Worksheet;
                return FormulaRangeHelper.CreateFormulaNodeReferences(FormulaOwnerType.Chart, this, true, ByteValues, 0, -1, 0, 0, currentSheet.Sheets, currentSheet.Index);
            }
        }

		/// <summary>
		/// Evaluates the formula directly, for use when it does not resolve to references, and
		/// appends one ChartDataValue per element of the result. Booleans, numbers and strings
		/// carry their value and m_FormatCode. An element that evaluates to an error clears the
		/// whole list and stops, so the caller sees an empty list.
		/// </summary>
		internal void BinToDataList(System.Collections.ArrayList dataList, bool isValue)
		{
            if (ByteValues == null)
            {
                return;
            }
            Worksheet currentSheet = this.Chart.Worksheet;
            FormulaCalcRelInfo calcRelinfo = FormulaRangeHelper.CreateFormulaCalcRelInfo(FormulaOwnerType.Chart, this, currentSheet.Sheets, currentSheet.Index, 0, 0);
            IFormulaCalcNode node = FormulaTokenBinToValue.Convert(calcRelinfo, ByteValues, 0, -1);
			// An expression that cannot be converted also clears the list, including items the
			// caller added before.
			if(node == null) 
			{
                dataList.Clear();
				return;
			}
            IRangeDataWrapperFormulaNode rdw = RangeDataWrapperDefaultNull.ToDefaultNull(
                node.GetRangeDataWrapper(calcRelinfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)), calcRelinfo);
            // The wrapper is built in value mode and walked from its start; each element's single
            // value decides the item type.
            rdw.ResetIterator();
            while (rdw.MoveNext())
            {
                ChartDataValue chartData = new ChartDataValue();
                // The item is added before its type is known, so it stays in the list with only
                // its format set when its node type matches no case.
                dataList.Add(chartData);
                chartData.NumberFormat = m_FormatCode;
                node = rdw.Current.GetSingleValue(calcRelinfo);
                switch (node.NodeType)
                {
                    case FormulaNodeType.Boolean:
                        chartData.CellValueType = CellValueType.IsBool;
                        chartData.DataValue = node.NodeValue;
                        break;
                    case FormulaNodeType.Double:
                        chartData.CellValueType = CellValueType.IsNumeric;
                        chartData.DataValue = node.NodeValue;
                        break;
                    case FormulaNodeType.Error:
                        dataList.Clear();
                        return;
                    case FormulaNodeType.String:
                        chartData.CellValueType = CellValueType.IsString;
                        chartData.DataValue = node.NodeValue;
                        break;
                }
            }
		}

        /// <summary>
        /// Checks only that the formula resolves to ranges; cached values are ignored.
        /// </summary>
        public bool IsValidLocalRef
        {
            get { return Ranges != null; }
        }

		/// <summary>
		/// Tells whether at least one referenced cell lies in a row and a column that are both
		/// shown. Data without a formula, with cached values or with references that cannot be
		/// built counts as visible, as does any reference into another book. For a single-row
		/// reference the row height is checked once and then each column width; any other reference
		/// checks only its first column's width and then each row height.
		/// </summary>
		public bool IsVisible 
		{
			get
			{
				if (ByteValues == null) {
					return true;
				}
				if (this.NumberList != null && NumberList.Count > 0) {
					return true;
				}
				RangeReference[] refs = ReferenceRanges;
				if (refs == null) {
					return true;
				}
				for (int i = 0; i < refs.Length; i++) {
					RangeReference r = refs[i];
					ExternalSheet book = refs[i].ExternalSheet;
					Cells cs = null;
					if(book != null)
					{
						if (book.SupbookIndex != Sheets.InternalSupbook) {
							return true;
						}
						// A sheet index outside the workbook is skipped rather than counted as
						// visible.
						if (book.FirstSheet < 0 || book.FirstSheet >= Sheets.Count) {
							continue;
						}
						cs = Sheets[book.FirstSheet].Cells;
					}
					// A reference without an ExternalSheet is read from the chart's own sheet.
					if (cs == null) {
						cs = CurrentSheet.Cells;
					}
					int startrow = r.StartRow;
					int endrow = r.EndRow;
					int startcol = r.StartColumn;
					int endcol = r.EndColumn;

					// For B2:D2 with row 2 shown and columns B and C hidden, a visible column D
					// still returns true.
					if (startrow == endrow) {
						if (cs.GetRowHeight(startrow) != 0.0) {
							for (; startcol <= endcol; startcol++) {
								if (cs.GetColumnWidth(startcol) != 0.0) {
									return true;
								}
							}
						}
					} else {
						if (cs.GetColumnWidth(startcol) != 0.0) {
							for (; startrow <= endrow; startrow++) {
								if (cs.GetRowHeight(startrow) != 0.0) {
									return true;
								}
							}
						}
					}
				}
				return false;
			}
		}
		/// <summary>
		/// Only formula data can be vertical. One reference is vertical when it spans more than one
		/// row, so A1:A5 is vertical and A1:E1 is not; several references go to
		/// GetVerticalForMultiRangeReference, and references that cannot be built count as
		/// horizontal.
		/// </summary>
		public bool IsVertical
		{
			get{
				if (ByteValues != null) {
					RangeReference[] refs = ReferenceRanges;
					if (refs == null) {
						return false;
					}
					if(refs.Length > 1) {
						return GetVerticalForMultiRangeReference(refs);
					} else {
						return refs[0].EndRow > refs[0].StartRow;
					}
				}
				return false; 
			}
		}

		/// <summary>
		/// Decides the orientation of a multi-area reference. The first area that is not a single
		/// cell settles it by whether that area spans rows. Otherwise neighbouring single cells
		/// decide: the same row and one column apart means horizontal, the same column and one row
		/// apart means vertical. If nothing decides, the first area's shape is used, and a single
		/// cell then counts as horizontal. For example (A1,B1,C1) is horizontal and (A1,A2) is
		/// vertical.
		/// </summary>
		private bool GetVerticalForMultiRangeReference(RangeReference[] res)
		{
			CellArea ca = CellArea.CreateCellArea(res[0].StartRow, res[0].StartColumn, res[0].EndRow, res[0].EndColumn);
			for (int c = 0; c < res.Length; c++) {
				RangeReference a = res[c];
				int startRow = a.StartRow;
				int startCol = a.StartColumn;
				int endRow = a.EndRow;
				int endCol = a.EndColumn;
				
				if (startRow != endRow || startCol != endCol) {
					return endRow > startRow;
				}
				if (c > 0) {
					if (startRow == res[c - 1].StartRow && Math.Abs(startCol - res[c-1].StartColumn) == 1) {
						return false;
					}
					if (startCol == res[c - 1].StartColumn && Math.Abs(startRow - res[c-1].StartRow) == 1) {
						return true;
					}
				}
			}
            return !(ca.StartRow == ca.EndRow);
		}

		/// <summary>
		/// Tells whether the token at StartPos is one of a fixed set of token bytes;
		/// ToDataValuesList uses it to set fail when the references cannot be built.
		/// </summary>
		public bool IsErrorRef
		{
			get{
				if (ByteValues != null) {
					int p = StartPos;
					switch (ByteValues[p]) {
						case (byte)0x2a:
						case (byte)0x2b:
						case (byte)0x3c:
						case (byte)0x3d:
						case (byte)0x4a:
						case (byte)0x4b:
						case (byte)0x5c:
						case (byte)0x5d:
						case (byte)0x6a:
						case (byte)0x6b:
						case (byte)0x7c:
						case (byte)0x7d:
							return true;
					}
				}
				return false;
			}
		}
		/// <summary>
		/// True when the first token is one of the three byte values that ExToNor and
		/// GetDisplayValues read as a direct index into m_Names.
		/// </summary>
		internal bool IsLocalName
		{
			get
			{
				if (ByteValues != null) {
					int p = StartPos;
					switch (ByteValues[p]) {
						case (byte)0x23: /* NAME */
						case (byte)0x43:
						case (byte)0x63:
							return true;
					}
				}
				return false;
			}
		}
		internal WorksheetCollection Sheets
		{
			get{
				return this.Chart.Sheets;
			}
		}
		/// <summary>
		/// The supplied build info turns the formula into text, and ChartDataHelper turns cached
		/// values into a list string; empty data gives an empty string, not null.
		/// </summary>
		internal string GetExpression(FormulaBuildRelInfo relInfo)
		{
			if (ByteValues != null) {
				return relInfo.Convert(ByteValues, 0 , -1);
			}
			if (NumberList != null && NumberList.Count > 0) {
                return ChartDataHelper.GetStrListValues(NumberList);
			}
			return "";
		}
		/// <summary>
		/// Same as GetExpression, but the formula text is always built against the chart's
		/// worksheet with no processing flags.
		/// </summary>
		public string Values
		{
			get{
				if (ByteValues != null) {
                    FormulaBuildRelInfo relInfo = new FormulaBuildRelInfo(Chart.Worksheet,  CellsProcessType.None, false);
                    return relInfo.Convert(ByteValues, 0, -1);
				}

				if (NumberList != null && NumberList.Count > 0) {
					return ChartDataHelper.GetStrListValues(NumberList);
				}
				return "";
			}
		}
		/// <summary>
		/// Offset of the first token inside ByteValues and ByteValuesForFullRef: 4 when the
		/// workbook's Is2007Process is set, otherwise 2. Every reader of the first token byte goes
		/// through this value.
		/// </summary>
		private int StartPos
		{
			get
			{
				return Sheets.Workbook.Is2007Process ? 4 : 2;
			}
		}
		/// <summary>
		/// For the chart types that IsChartEx2014 accepts, and only when the first token points at
		/// a defined name, returns that name's RefersTo text. The name lookup follows the same
		/// token rules as ExToNor. Every other case returns Values. GetTextValues calls this only
		/// when ByteValues is set.
		/// </summary>
		public string GetDisplayValues (ChartType type)
		{
			if(ExpChartEx.IsChartEx2014(null,type)){
				Name name = null;
				int startPos = StartPos;
				switch (ByteValues[startPos])
				{
					case (byte)0x23:
					case (byte)0x43:
					case (byte)0x63:
						name = this.Sheets.m_Names[BitConverter.ToInt16(ByteValues, startPos + 1) - 1];
						break;

					case (byte)0x39:
					case (byte)0x59:
					case (byte)0x79:
						int externIndex = BitConverter.ToInt16(ByteValues, startPos + 1);
						ExternalSheet sheetB = this.Sheets.ExternSheets[externIndex];
						if (sheetB.SupbookIndex == this.Sheets.InternalSupbook
							&& sheetB.FirstSheet == sheetB.LastSheet
							&& sheetB.FirstSheet != 65535)
						{
							name = this.Sheets.m_Names[BitConverter.ToInt16(ByteValues, startPos + 3) - 1];
						}
						break;
				}
				if (name != null) {
					return name.RefersTo;
				}
			}
			return Values;
		}
		/// <summary>
		/// Overload without a values list, so no category item is marked IsDropped.
		/// </summary>
		internal ArrayList ToCategoryDataValuesList(bool isVertical, bool isPivotChart, bool plotVisOnly, ref int category, ref bool fail)
		{
			return ToCategoryDataValuesList(null, isVertical, isPivotChart, plotVisOnly, ref category, ref fail);
		}
		/// <summary>
		/// Builds category labels. A pivot chart with cached values uses those. A formula with
		/// several label levels goes through ToMulti and can return a list of lists, one per level.
		/// Everything else returns a flat list from ToDataValuesList with category set to 1. On
		/// return, category holds the number of levels actually produced; valuesData lets ToMulti
		/// mark categories that have no value.
		/// </summary>
		public ArrayList ToCategoryDataValuesList(ArrayList valuesData, bool isVertical, bool isPivotChart, bool plotVisOnly, ref int category, ref bool fail)
		{
            if (isPivotChart && this.NumberList != null && NumberList.Count > 0)
            {
                return ChartDataHelper.ToPivotCategoryDataValuesList(this.NumberList, FormatCode, isVertical, isPivotChart, ref category);
            }

			if (ByteValues != null) {
				// GetMultiLevel gives an upper bound; ToMulti lowers it when some levels turn out
				// to be entirely empty.
				category = GetMultiLevel(isVertical);
				if (category > 1) {
					return ToMulti(valuesData, isVertical, plotVisOnly, ref category);
				}
			} 

			category = 1;
			ArrayList tmp = ToDataValuesList(false, isPivotChart, ref fail, false);
			return tmp;
		}

		/// <summary>
		/// Counts label levels from the reference shape: the column count for vertical data, the
		/// row count for horizontal data. A single reference that is one row (vertical) or one
		/// column (horizontal) gives 1, and several references give the largest count among them.
		/// For example a vertical B2:C10 yields 2 and A1:A10 yields 1.
		/// </summary>
		private int GetMultiLevel(bool isVertical)
		{
			RangeReference[] referces = ReferenceRanges;
			if (referces == null) {
				return 1;
			}
			if (referces.Length == 1) {
				RangeReference r = referces[0];
				return isVertical ? (r.IsSingleRow? 1 : r.Width) : (r.IsSingleColumn ? 1 : r.Height);
			}
			int maxValue = 1;
			for (int i = 0; i < referces.Length; i++) {
				RangeReference r = referces[i];
				maxValue = Math.Max(maxValue, isVertical ? (r.IsSingleColumn ? 1 : r.Width) : (r.IsSingleRow ? 1 : r.Height));
			}
			return maxValue;
		}

		/// <summary>
		/// Reads a multi-level label block into one list per level. Vertical blocks that span
		/// columns are read row by row, with column startCol + j going into level j; other blocks
		/// that span rows are read column by column, with row startRow + j going into level j.
		/// Afterwards, levels without a single non-empty cell are removed and category shrinks to
		/// match. When one level remains, or no cell had a value, category becomes 1 and the first
		/// level's list is returned on its own.
		/// </summary>
		internal ArrayList ToMulti(ArrayList valuesData, bool isVertical, bool plotVisOnly, ref int category)
		{
			ArrayList tmparr = new ArrayList();
			bool validCell = false;
			// emptyIndex[j] is set to true once level j has a non-empty cell; entries still false
			// mark the levels to drop.
			bool[] emptyIndex = new bool[category];
			for (int i = 0; i < category; i++) {
				tmparr.Add(new ArrayList());
			}
			RangeReference[] references = ReferenceRanges;
			if (references == null) {
				category = 1;
				return (ArrayList) tmparr[0];
			}
			for (int index = 0; index < references.Length; index++) {
				RangeReference res = references[index];
				int startRow = res.StartRow;
				int endRow = res.EndRow;
				int startCol = res.StartColumn;
				int endCol = res.EndColumn;
				ExternalSheet book = res.ExternalSheet;
				// A reference into another book ends the method with a single flat level: the
				// cached values when there are any, otherwise the linked cells read by
				// InitExternalRange.
				if(book.SupbookIndex != Sheets.InternalSupbook)
				{
					if (NumberList != null && NumberList.Count > 0) {
						ArrayList temp = new ArrayList();
						foreach (object numS in NumberList) {
                            // For two-level labels, a cached value whose text begins with a
                            // newline loses that newline, so "\nEast" becomes "East".
                            if (category == 2 && numS != null)
                            {
								string numStr = numS.ToString();
								if (numStr.StartsWith("\n")) {
									string val = numStr.Substring(1);
									temp.Add(new ChartDataValue(val, 0, null));
								} else {
									temp.Add(new ChartDataValue(numS, 0, null));
								}
                            }
                            else
                            {
                                temp.Add(new ChartDataValue(numS, 0, null));
                            }
						}
						category = 1;
						return temp;
					} else {
						category = 1;
						ArrayList temp = new ArrayList();
						InitExternalRange(temp, false ,startRow, startCol, endRow, endCol, book.SupbookIndex, book.FirstSheet);
						return temp;
					}
				} else if (book.FirstSheet < 0 || book.FirstSheet >= Sheets.Count) {
					category = 1;
					if (NumberList != null && NumberList.Count > 0) {
						ArrayList temp = new ArrayList();
						foreach (object numS in NumberList) {
							temp.Add(new ChartDataValue(numS, 0, null));
						}
						return temp;
					}
					return null;
				}
				if (isVertical && startCol != endCol) {
					Cells cs = Sheets[book.FirstSheet].Cells;
					// The end row is clamped to GetInternalMaxRow(0), which bounds the loop for
					// tall references.
					if (endRow > cs.GetInternalMaxRow(0)) {
						endRow = cs.GetInternalMaxRow(0);
					}
					ChartDataValue cdv = null;
					CellArea ca = new CellArea();
					ca.StartRow = startRow;
					ca.EndRow = endRow;
					ca.StartColumn = startCol;
					ca.EndColumn = endCol;
					for (int i = startRow; i <= endRow; i++) {
						for (int j = 0; j < category; j++) {
							cdv = CellToChartDataValue(ca, (ArrayList) tmparr[j], cs, i, startCol + j, false, false, 1, plotVisOnly);
							// When a values list is supplied, a label whose row (vertical) or
							// column (horizontal) has no value in that list is marked IsDropped
							// but kept.
							if(valuesData != null) {
								 bool fi = FindFromValues(valuesData, isVertical, i, startCol+j);
								 if(!fi) {
									 cdv.IsDropped = true;
								 }
							}
							if (!cdv.IsNull) {
								emptyIndex[j] = true;
								validCell = true;
							}
						}
					}
				} else if (startRow != endRow) {
					Cells cs = Sheets[book.FirstSheet].Cells;
					if (endRow > cs.GetInternalMaxRow(0)) {
						endRow = cs.GetInternalMaxRow(0);
					}
					ChartDataValue cdv = null;
					CellArea ca = new CellArea();
					ca.StartRow = startRow;
					ca.EndRow = endRow;
					ca.StartColumn = startCol;
					ca.EndColumn = endCol;
					for (int i = startCol; i <= endCol; i++) {
						for (int j = 0; j < category; j++) {
							cdv = CellToChartDataValue(ca, (ArrayList) tmparr[j], cs, startRow + j, i, false, false, 1, plotVisOnly);
							if(valuesData != null) {
								 bool fi = FindFromValues(valuesData, isVertical, startRow + j, i);
								 if(!fi) {
									 cdv.IsDropped = true;
								 }
							}
							if (!cdv.IsNull) {
								emptyIndex[j] = true;
								validCell = true;
							}
						}
					}
				}
			}
			if (validCell) {
				// i tracks the position in the shrinking tmparr while j walks emptyIndex, and the
				// i-- after RemoveAt keeps the two aligned. For levels {true, false, true} the
				// middle list is removed and category drops from 3 to 2.
				for (int i=0, j=0; j < emptyIndex.Length; j ++,i++) {
					if (!emptyIndex[j])	{
						tmparr.RemoveAt(i--);
						category = --category;
					}
				}
				if (tmparr.Count == 1) {
					category = 1;
					return (ArrayList)tmparr[0];
				}
				return tmparr;
			}
			category = 1;
			return (ArrayList)tmparr[0];

		}

		/// <summary>
		/// Linear search in which vertical data matches on row and horizontal data on column; the
		/// first match returns true.
		/// </summary>
		private bool FindFromValues(ArrayList valuesData, bool isVertical, int row, int col)
		{
			for (int i = 0; i < valuesData.Count; i++) {
				ChartDataValue v = (ChartDataValue)valuesData[i];
				if (isVertical) {
					if (v.Row == row) {
						return true;
					}
				} else {
					if (v.Column == col) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Splits the inside of a constant array. The list is stored as values when every item is
		/// an invariant-culture number, a built-in error text, TRUE or FALSE, with TRUE and FALSE
		/// stored as 1.0 and 0.0. The first item that is none of these switches the whole list to
		/// text: it is cleared and refilled with every item as a string. For items 1, #N/A and TRUE
		/// the result is {1.0, "#N/A", 1.0}; for items 1 and "a" it is {"1", "a"}.
		/// </summary>
		internal void ParseList(string refValues)
		{
			ArrayList list = ChartDataHelper.SplitStringToList(refValues);
			NumberList = new ArrayList();
			bool isNumberList = false;
			for (int i = 0; i < list.Count; i++) {
				string val = (string)list[i];
				if (NumberHelper.IsInvariantCultureNumber(val)) {
					NumberList.Add(OpenXMLUtil.ParseDouble(val));
				}
				else if (EnumHelper.IsBuiltInError(val)) {
					NumberList.Add(val);
				}
				else if (val != null && PalString.EqualsIgnoreCase(val, "TRUE")) {
					NumberList.Add(Constants.DoubleOne);
				}
				else if (val != null && PalString.EqualsIgnoreCase(val, "FALSE")) {
					NumberList.Add(Constants.DoubleZero);
				}
				else {
					isNumberList = true;
					break;
				}
			}
			if (isNumberList) {
				NumberList.Clear();
				for (int i = 0; i < list.Count; i++) {
					string value = (string)list[i];
					// An item starting with a double quote loses its first and its last character,
					// whatever that last character is, and the rest is trimmed.
					if (!string.IsNullOrEmpty(value) && value[0] == '"') {
						value = value.Substring(1, value.Length - 2).Trim();
					}
					NumberList.Add(value);
				}
			}
		}

		/// <summary>
		/// Turns user text into data. Null or empty text clears only the formula and leaves
		/// NumberList as it was. Text in braces is a constant array handed to ParseList; a missing
		/// closing brace, empty contents or any exception from ParseList raises a CellsException of
		/// type InvalidData. Anything else is parsed as a formula owned by this object against the
		/// given sheet, and ByteValues receives the tokens.
		/// </summary>
		internal void InnerParseValue(string refString_cxx, Worksheet sheet)
		{
			string refString = refString_cxx;
			if (string.IsNullOrEmpty(refString)) {
				ByteValues = null;
				return;
			}
			if (refString[0] == '{') {
				if (refString[refString.Length - 1] != '}') {
					throw new CellsException(ExceptionType.InvalidData, "Invalide Chart data format.");
				}
				string values = refString.Substring(1, refString.Length - 2).Trim();
				if (values == "") {
					throw new CellsException(ExceptionType.InvalidData, "Invalid Chart data.");
				}
				try 
				{
					ParseList(values);
				}
				catch (Exception) {
					throw new CellsException(ExceptionType.InvalidData, "Invalid Chart data.");
				}
				
			} else {
				// Text that holds a comma, as FormulaHelper.IndexOf0 finds it, is rewritten into a
				// parenthesised list: "=A1:A3,C1:C3" becomes "(A1:A3,C1:C3)", and "(=A1,B1)"
				// becomes "=(A1,B1)".
				if (FormulaHelper.IndexOf0(refString, ',') != -1) {
					if (refString.StartsWith("=")) {
						refString = refString.Substring(1).Trim();
					}
					if (refString[0] != '(') {
						refString = "(" + refString + ")";
					}
					if (refString.StartsWith("(=")) {
						refString = refString.Replace("(=", "=(");
					}
				}
				FormulaParseRelInfo relInfo = new FormulaParseRelInfo(sheet,  CellsProcessType.None, false);
				relInfo.SetOwner(this);
				ByteValues = relInfo.Parse(refString, false);
			}
		}

		/// <summary>
		/// Appends one item per cell of a local range. A single-row range is read left to right.
		/// Any other range is read top to bottom down its first column only, one item per row. In
		/// that case rows past GetInternalMaxRow(0) get a null placeholder carrying the cell
		/// style's format and visibility, except that value reads on a date category axis stop
		/// there instead.
		/// </summary>
		private void ToDataValuesList(Range range, bool isValue, bool isToText, ArrayList dataList, bool plotVisOnly)
		{
			CellArea area = range.Area;
			int startRow = area.StartRow;
			int endRow = area.EndRow;
			int startColumn = area.StartColumn;
			int endColumn = area.EndColumn;
			Cells cells = range.cells;
			if (startRow == endRow)
			{
				CellArea ca = new CellArea();
				ca.StartRow = startRow;
				ca.EndRow = endRow;
				ca.StartColumn = startColumn;
				ca.EndColumn = endColumn;
				while (startColumn <= endColumn)
				{
					CellToChartDataValue(ca, dataList, cells, startRow, startColumn, isValue, isToText, 1, plotVisOnly);
					startColumn ++;
				}
			} else {
				int m = cells.GetInternalMaxRow(0);
				if (startRow == 0 && endRow == 0xFFFFF) {
					//整列
					endRow = m;
				}
				// An end row still above 1000000 is cut down to MaxDataRow.
				if (endRow > 1000000) {
					endRow = cells.MaxDataRow;
				}
				CellArea ca = new CellArea();
				ca.StartRow = startRow;
				ca.EndRow = endRow;
				ca.StartColumn = startColumn;
				ca.EndColumn = endColumn;
				// viewAsDate compares the category axis name with "dateAx"; when it matches, value
				// series stop at the last stored row instead of padding with placeholders.
				bool viewAsDate = this.Chart.CategoryAxis.AxisName == "dateAx";
				while (startRow <= endRow)
				{
					if (startRow > m) {
						if (isValue && viewAsDate)  {
							break;
						}
						Style emptyStyle = null;
						ChartDataValue emptyCdv = new ChartDataValue();
						dataList.Add(emptyCdv);
						if (cells.GetRowHeight(startRow) == 0 || cells.GetColumnWidth(startColumn) == 0)
						{
							emptyCdv.IsVisible = false;
						}
						emptyCdv.IsNull = true;
						emptyCdv.CellValueType = CellValueType.IsNull;
						emptyStyle = cells.Sheets.StylePool.GetRefStyle(cells.GetCellXFIndex(startRow, startColumn));
						if (isValue) {
							emptyCdv.DataValue = 0.0;
						} else {
							emptyCdv.DataValue = "";
						}
						if (emptyStyle != null) {
							emptyCdv.Number = emptyStyle.Number;
							emptyCdv.NumberFormat = emptyStyle.InnerCustom;
							emptyCdv.IsDate = emptyStyle.IsDateTime;
						}
					} else {
						// totalRowCount is the number of rows left from this row to the end, not
						// the height of the range.
						CellToChartDataValue(ca, dataList, cells, startRow, startColumn, isValue, isToText, endRow - startRow + 1, plotVisOnly);
					}
					startRow ++;
				}
			}
		}

		/// <summary>
		/// Main conversion to ChartDataValue items, with fail telling whether some references could
		/// not be read. Pivot charts with cached values, and data without a formula, convert
		/// NumberList directly. A formula whose references cannot be built is evaluated by
		/// BinToDataList, with cached values as the fallback when that gives nothing. Otherwise
		/// each reference is read: linked books through InitExternalRange and local sheets cell by
		/// cell. Any failure while a cached list exists replaces everything read with the cached
		/// values.
		/// </summary>
		public ArrayList ToDataValuesList(bool isValue, bool isPivotChart, ref bool fail, bool isToText)
		{
			fail = false;
			bool hasNumberList = this.NumberList != null && this.NumberList.Count != 0;
			ArrayList dataList = new ArrayList();
			// DisplayNaAsBlank is passed to each NumberList conversion as its ignore flag.
			bool ignoreNA = this.Chart.DisplayNaAsBlank;
			if (isPivotChart && hasNumberList) {
				ChartDataHelper.NumberListToDataValuesList(this.NumberList, FormatCode, dataList, isValue, ignoreNA);
				return dataList;
			}

			// Without a formula, a null NumberList gives an empty list, and fail stays false.
			if (ByteValues == null) {
				if (this.NumberList != null) {
					ChartDataHelper.NumberListToDataValuesList(NumberList, FormatCode, dataList, isValue, ignoreNA);
				} 
				return dataList;
			}
			RangeReference[] resList = ReferenceRanges;
			if(resList == null)
			{
				// fail follows IsErrorRef, but the evaluated list is still built and returned.
				fail = IsErrorRef;
				BinToDataList(dataList, isValue);
				if (dataList.Count == 0 && NumberList != null) {
					ChartDataHelper.NumberListToDataValuesList(NumberList, FormatCode, dataList, isValue, ignoreNA);
				}
				return dataList;
			}
			FormulaCalcRelInfo cr = FormulaCalcRelInfo;
			for (int a = 0; a < resList.Length; a++) {
				RangeReference refs = resList[a];
				ExternalSheet ec = refs.ExternalSheet;
				int startRow = refs.StartRow;
				int endRow = refs.EndRow;
				int startColumn = refs.StartColumn;
				int endColumn = refs.EndColumn;
				if (ec != null && ec.SupbookIndex != Sheets.InternalSupbook) {
					// A linked book with no non-blank cells in the area, while cached values
					// exist, is skipped with fail set, which later swaps in NumberList.
					if (hasNumberList && (!HasExternalData(ec.SupbookIndex, ec.FirstSheet, startRow, startColumn, endRow, endColumn))) {
						fail = true;
						continue;
					}

					InitExternalRange(dataList, isValue ,startRow, startColumn, endRow, endColumn, ec.SupbookIndex, ec.FirstSheet);
					continue;
				} else if (ec != null && ec.FirstSheet >= 0 && ec.FirstSheet < Sheets.Count) {
					// plotVisOnly is passed as true here, so cells in hidden rows or columns come
					// out with IsVisible false.
					ToDataValuesList(refs.ToRange(cr), isValue, isToText, dataList, true);
					continue;
				}
				// References without an ExternalSheet, or with a sheet index outside the workbook,
				// get a 0.0 placeholder so the item count still lines up.
				fail = true;
				dataList.Add(new ChartDataValue(0.0, 0, null));
			}
			if (fail && NumberList != null) {
				dataList = new ArrayList();
				ChartDataHelper.NumberListToDataValuesList(NumberList, FormatCode, dataList, isValue, ignoreNA);
				return dataList;
			}
			return dataList;
		}

		/// <summary>
		/// Trims a data list against the first ranges of ByteValues and ByteValuesForFullRef, along
		/// rows for vertical data and along columns otherwise. When the full reference ends after
		/// Range, items from index Range-length onward are removed. Then as many leading items are
		/// removed as Range starts after the full reference. For example, with Range on the first
		/// three rows of a ten-row full reference, items 3 to 9 are removed and three remain.
		/// Nothing happens unless both ranges resolve.
		/// </summary>
		internal void RemoveHiddernValues(ArrayList dataList)
		{
			Range range = Range;
			Range fullRefRange = FullRefRanges == null ? null : FullRefRanges[0];
			if (range != null && fullRefRange != null) {
				if (IsVertical) {
					int left = range.FirstRow + range.RowCount;
					int right = fullRefRange.FirstRow + fullRefRange.RowCount;
					int index = left - range.FirstRow;
					if (right > left) {
						if (index > 0 && index < dataList.Count) {
							dataList.RemoveRange(index, dataList.Count - index);
						}
					}
					int startIndex = range.FirstRow - fullRefRange.FirstRow;
					if (startIndex > 0) {
						dataList.RemoveRange(0, Math.Min(dataList.Count, startIndex));
					}
				} else {
					int left = range.FirstColumn + range.ColumnCount;
					int right = fullRefRange.FirstColumn + fullRefRange.ColumnCount;
					int index = left - range.FirstColumn;
					if (right > left) {
						if (index > 0 && index < dataList.Count) {
							dataList.RemoveRange(index, dataList.Count - index);
						}
					}
					int startIndex = range.FirstColumn - fullRefRange.FirstColumn;
					if (startIndex > 0) {
						dataList.RemoveRange(0, Math.Min(dataList.Count, startIndex));
					}
				}
			}
		}

		/// <summary>
		/// True once the linked book holds any non-blank cell in the area; an invalid sheet index,
		/// a missing sheet name list or no enumerator all give false.
		/// </summary>
		private bool HasExternalData(int supbookIndex, int sheetIndex, int startRow, int startColumn, int endRow, int endColumn)
		{
			SupbookData s = Sheets.SupbookList[supbookIndex];
			if (sheetIndex >= 0 && s.SheetNamesList != null && sheetIndex < s.SheetNamesList.Length) {
				CellDataEnumerator en = s.GetCellDataEnumerator(sheetIndex, startRow, startColumn, endRow, endColumn);
				if (en == null) {
					return false;
				}
				while (en.MoveNext()) {
					if (en.CurrentCellData.RawType != RawCellValueType.Blank) {
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Appends values from a linked book, always with the General format. A single cell adds
		/// exactly one item, with a null value when the book has no data there. An area first gets
		/// one null item per cell in row-major order, and then the slot of each enumerated cell is
		/// overwritten, so the list always grows by the area size and absent cells stay null.
		/// </summary>
		private void InitExternalRange(ArrayList dataList, bool isValue, int startRow, int startColumn, int endRow, int endColumn, int supbookIndex, int sheetIndex)
		{
			string numberFormat="General";
            CellDataEnumerator en;
            int offset, columnWidth;
            if (startRow == endRow && startColumn == endColumn)
            {
                CellData cellData = Sheets.SupbookList[supbookIndex].GetCellData(sheetIndex, startRow, startColumn);
                if (cellData == null)
                {
                    dataList.Add(new ChartDataValue(null, 0, numberFormat));
                }
                else
                {
                    ChartDataValue cdv1 = BuildDataValue(cellData, isValue);
                    cdv1.NumberFormat = numberFormat;
                    dataList.Add(cdv1);
                }
                return;
            }

			en = Sheets.SupbookList[supbookIndex].GetCellDataEnumerator(sheetIndex, startRow, startColumn, endRow, endColumn);
			if (en == null) {
                for (int i = startRow; i <= endRow; i++)
                {
                    for (int j = startColumn; j <= endColumn; j++)
                    {
                        dataList.Add(new ChartDataValue(null, 0, numberFormat));
                    }
                }
				return;
			}
            // offset turns a sheet column into a list index: slot = (row - startRow) * columnWidth
            // + column + offset. With 4 items already present and a 0-based area of rows 1-2 and
            // columns 1-2, offset is 3, and the cell at row 2, column 2 lands at 1 * 2 + 2 + 3 =
            // 7, the last of the four new slots.
            offset = dataList.Count - startColumn;
            for (int i = startRow; i <= endRow; i++)
            {
                for (int j = startColumn; j <= endColumn; j++)
                {
                    dataList.Add(new ChartDataValue(null, 0, numberFormat));
                }
            }
            columnWidth = endColumn - startColumn + 1;
            while (en.MoveNext())
            {
                CellData cellData = en.CurrentCellData;
                int index = (en.CurrentRowIndex - startRow) * columnWidth + cellData.Column + offset;
                ChartDataValue cdv1 = BuildDataValue(cellData, isValue);
                cdv1.NumberFormat = numberFormat;
                // A slot is filled only while its value is still null, so the first enumerated
                // value for a cell is kept.
                if (index >= 0 && ((ChartDataValue)dataList[index]).DataValue == null)
                {
                    dataList[index] = cdv1;
                }
            }
		}
		/// <summary>
		/// Converts one cell of a linked book. Doubles keep their value, and RK values are read as
		/// an int and stored as a double. Errors and strings become numeric 0.0 for value series
		/// and keep their text for label series. Any other raw type, such as blank, gives an item
		/// with the default type and value.
		/// </summary>
		private ChartDataValue BuildDataValue(CellData data, bool isValue)
		{
            ChartDataValue dataValue = new ChartDataValue(); 
            switch (data.RawType)
            {
                case RawCellValueType.Double:
                    dataValue.CellValueType = CellValueType.IsNumeric;
                    dataValue.DataValue = data.Value;
                    break;
                case RawCellValueType.RK:
                    dataValue.CellValueType = CellValueType.IsNumeric;
                    int value = (int)data.Value;
                    dataValue.DataValue = (double)value;
                    break;
                case RawCellValueType.Error:
                    if (isValue)
                    {
                        dataValue.CellValueType = CellValueType.IsNumeric;
                        dataValue.DataValue = 0.0;
                    }
                    else
                    {
                        dataValue.CellValueType = CellValueType.IsError;
                        dataValue.DataValue = FormulaNodeError.GetErrorString((byte)data.Value);
                    }
                    break;
                case RawCellValueType.String:
                    if (isValue)
                    {
                        dataValue.CellValueType = CellValueType.IsNumeric;
                        dataValue.DataValue = 0.0;
                    }
                    else
                    {
                        dataValue.CellValueType = CellValueType.IsString;
                        dataValue.DataValue = (string)data.Value;
                    }
                    break;
            }
            return dataValue;
		}

		/// <summary>
		/// Returns the top-left cell of a merged area only when the position lies in that area's
		/// first column (for a one-row data area) or its first row (for a one-column data area);
		/// otherwise, and for a data area spanning rows and columns, it returns null.
		/// </summary>
		private Cell GetMergedCellForDataValue(CellArea ca, Range mergedCell, int row, int column)
		{
			if (ca.StartRow == ca.EndRow) {
				if (mergedCell.FirstColumn == column) {
					return mergedCell.GetCellOrNull(0, 0);
				}
			} else if (ca.StartColumn == ca.EndColumn) {
				if (mergedCell.FirstRow == row) {
					return mergedCell.GetCellOrNull(0, 0);
				}
			}
			return null;
		}
		/// <summary>
		/// Builds the item for one worksheet cell and appends it to dataList, except for the
		/// header-row cell of an auto-filtered table when the chart is a pie. A hidden row or
		/// column makes the item invisible only when plotVisOnly is true. A missing cell gives a
		/// null item valued 0.0 or "" with its style's format. An existing cell gets its value from
		/// GetCellValue and its style's custom or built-in format. The item is returned even when
		/// it is not appended, so ToMulti can still mark it.
		/// </summary>
		public ChartDataValue CellToChartDataValue(CellArea ca, ArrayList dataList, Cells cells, int row, int column, bool isValue, bool isToText, int totalRowCount, bool plotVisOnly)
		{
			Style emptyStyle = null;
			Cell defCell = null;
			ChartDataValue cdv = new ChartDataValue();
			cdv.Row = row;
			cdv.Column = column;
			if (cells.GetRowHeight(row) == 0 || cells.GetColumnWidth(column) == 0)
			{
                cdv.IsVisible = !plotVisOnly;
			}
			// With isToText, a missing cell inside a merged area, other than its top-left cell,
			// can take the top-left cell's value through GetMergedCellForDataValue.
			defCell = cells.CheckCell(row, column);
			if (defCell == null) {
				if (isToText) {
					Range mergeCell = cells.mergeAreaList.GetMergedRange(cells, row, column);
					if (mergeCell != null && (column != mergeCell.FirstColumn || row != mergeCell.FirstRow)) {
						defCell = GetMergedCellForDataValue(ca, mergeCell, row, column);
					}
				}
			}
			if ((defCell) == null) {
				cdv.IsNull = true;
				cdv.CellValueType = CellValueType.IsNull;
				emptyStyle = cells.Sheets.StylePool.GetRefStyle(cells.GetCellXFIndex(row, column));
				if (isValue) {
					cdv.DataValue = 0.0;
				} else {
					cdv.DataValue = "";
				}
				if (emptyStyle != null) {
					cdv.Number = emptyStyle.Number;
					cdv.NumberFormat = emptyStyle.InnerCustom;
					cdv.IsDate = emptyStyle.IsDateTime;
				}
			} else {
				CellValueType cat = defCell.Type;
				// The same substitution applies to a cell that exists but is empty.
				if (isToText && cat == CellValueType.IsNull) {
					Range mergeCell = defCell.GetMergedRange();
					if (mergeCell != null && (defCell.Column != mergeCell.FirstColumn || defCell.Row != mergeCell.FirstRow)) {
						Cell mergedCell = GetMergedCellForDataValue(ca, mergeCell, defCell.Row, defCell.Column);
						if (mergedCell != null) {
							defCell = mergedCell;
							cat = defCell.Type;
						}
					}
				}
				cdv.IsNull = false;
				cdv.CellValueType = cat;
				switch (cat) 
                    {
						case CellValueType.IsBool:
						case CellValueType.IsDateTime:
						case CellValueType.IsNumeric:
						case CellValueType.IsString:
						default:
							cdv.DataValue = GetCellValue(defCell);
							break;
						case CellValueType.IsError:
                            cdv.DataValue = GetCellValue(defCell);
                            // With DisplayNaAsBlank, an #N/A error becomes a null item valued 0.0
                            // or "", like an empty cell; other errors keep their text.
                            if (this.Chart.DisplayNaAsBlank)
                            {
                                if (cat == CellValueType.IsError)
                                {
                                    if (cdv.DataValue is string && (string)cdv.DataValue == "#N/A")
                                    {
                                        cdv.IsNull = true;
                                        cdv.DataValue = isValue ? (object)0.0 : string.Empty;
                                    }
                                }
                            }
                            break;
						case CellValueType.IsNull:
							cdv.IsNull = true;
							cdv.DataValue = isValue ? (object) 0.0: string.Empty;
							break;
					}
				emptyStyle = defCell.GetRefStyle();
				if (emptyStyle != null) {
					// An empty custom format falls back to the built-in format for the style's
					// number.
					if (emptyStyle.InnerCustom == null || emptyStyle.InnerCustom == "") {
						cdv.NumberFormat = Sheets.Workbook.Settings.FormatRelInfo.GetBuiltInFormat(emptyStyle.Number);
					} else {
						cdv.NumberFormat = emptyStyle.InnerCustom;
					}
					cdv.Number = emptyStyle.Number;
					cdv.IsDate = emptyStyle.IsDateTime;
				} else {
					cdv.NumberFormat = "";
					cdv.Number = 0;
				}
			}
            bool flag = true;
            // flag stays true unless the chart is a pie and the cell is in the header row of a
            // table that has an auto filter and a shown header row.
            if (defCell != null && this.Chart.Type == ChartType.Pie && defCell.Worksheet.HasListObject)
            {
                Aspose.Cells.Tables.ListObject lo = defCell.Worksheet.m_ListObjects.GetTableByCell(defCell.Row, defCell.Column);
                if (lo != null  && lo.HasAutoFilter && lo.ShowHeaderRow)
                {
                    if (lo.StartRow == defCell.Row) 
                    {
                        flag = false;
                    }
                }
            }
            if (flag) dataList.Add(cdv);
			return cdv;
		}
		
		/// <summary>
		/// Booleans come from the cell's Value, numbers and dates as the double, and strings,
		/// errors, empty and unknown cells as the inner string value. Any other type, or any
		/// exception while reading, gives the int 0.
		/// </summary>
		private object GetCellValue(Cell cell )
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
						return cell.InnerGetStringValue;
					default:
						return 0;
				}
			}
			catch  
			{
				return 0;
			}
		}
		public string ToAStringValue()
		{
			// Text of the first data item.
			return ToAStringValue(0);
		}
		/// <summary>
		/// Formats one item from the text conversion. An index past the end reads the first item
		/// instead, and a failure or empty data gives an empty string; for example index 5 on a
		/// three-item list returns the first item's text.
		/// </summary>
		internal string ToAStringValue(int index)
		{
            bool fail = false;
			ArrayList textList = ToDataValuesList(false, false, ref fail, true);
            if (fail || textList == null || textList.Count == 0)
            {
                return string.Empty;
            }
            ChartDataValue cdv = (ChartDataValue)textList[index < textList.Count ? index : 0];
            string val = ChartDataValueToString(cdv);
			return val;
		}

        /// <summary>
        /// Formats one item with the workbook's format engine. The format is the item's
        /// NumberFormat, else the built-in format for a non-zero Number, else null for the default.
        /// Dates convert their double to a DateTime using the workbook's 1904 setting before
        /// formatting, and other types format DataValue as it is. A null value or an empty
        /// StringValue returns StringValue unchanged.
        /// </summary>
        internal string ChartDataValueToString(ChartDataValue dataValue)
        {
            switch (dataValue.CellValueType)
            {
                case CellValueType.IsDateTime:
                    if (dataValue.DataValue != null && dataValue.StringValue != "")
                    {

                        double value = 0;
                        try
                        {
                            // The cast succeeds only for a boxed double; any other value returns
                            // StringValue as it is.
                            value = (double)dataValue.DataValue;
                        }
                        catch
                        {
                            return dataValue.StringValue;
                        }
                        string customValue = null;
                        customValue = dataValue.NumberFormat;
                        if ((customValue == null || customValue == "") && dataValue.Number != 0)
                        {
                            customValue = CurrentSheet.InnerWorkbook.Settings.FormatRelInfo.GetBuiltInFormat(dataValue.Number);
                        }

                        DateTime dtime = CellsHelper.GetDateTimeFromDouble(value, CurrentSheet.InnerWorkbook.Settings.Date1904);
                        if (customValue != null && customValue == "")
                        {
                            customValue = null;
                        }
                        FormattedInfo fi = CurrentSheet.InnerWorkbook.Settings.FormatRelInfo.Format(customValue, dtime, false);
                        string va = fi.StringValue;
                        return va;
                    }
                    return dataValue.StringValue;
                default:
                    if (dataValue.DataValue != null && dataValue.StringValue != "")
                    {
                        string customValue = null;
                        customValue = dataValue.NumberFormat;
                        if ((customValue == null || customValue == "") && dataValue.Number != 0)
                        {
                            customValue = CurrentSheet.InnerWorkbook.Settings.FormatRelInfo.GetBuiltInFormat(dataValue.Number);
                        }
                        if (customValue != null && customValue == "")
                        {
                            customValue = null;
                        }
                        var fi = CurrentSheet.InnerWorkbook.Settings.FormatRelInfo.Format(customValue, dataValue.DataValue, false);
                        string va = fi.StringValue;
                        return va;
                    }
                    else return dataValue.StringValue;
            }

        }

		/// <summary>
		/// Built fresh on each access for the chart's sheet, with zero row and column offsets.
		/// </summary>
		private FormulaCalcRelInfo FormulaCalcRelInfo {
			get {
				return FormulaRangeHelper.CreateFormulaCalcRelInfo(FormulaOwnerType.Chart, this, Sheets, Chart.Worksheet.Index, 0, 0);
			}
		}
        /// <summary>
        /// Gets the number of the cell references
        /// </summary>
        public int CountOfData
        {
            // A cached list wins only when the formula does not resolve to ranges. Otherwise each
            // reference adds its column count when it is a single row and its row count in every
            // other case, so B2:C10 counts 9, not 18. When references cannot be built either, the
            // cached count or 0 is returned.
            get
            {
                if (NumberList != null)
                {
                    if (!IsValidLocalRef) 
                        return NumberList.Count;
                }
                RangeReference[] refs = ReferenceRanges;
                if (refs != null)
                {
                    int count = 0;
                    for (int i = 0; i < refs.Length; i++)
                    {
                        RangeReference r = refs[i];
                        ExternalSheet book = r.ExternalSheet;
                        int startrow = r.StartRow;
                        int endrow = r.EndRow;
                        int startcol = r.StartColumn;
                        int endcol = r.EndColumn;
                        if (startrow == endrow) {
                            count += endcol - startcol + 1;
                        } else {
                            count += endrow - startrow + 1;
                        }
                    }
                    return count;
                }
                return NumberList == null ? 0 : NumberList.Count;
            }
        }

    
        /// <summary>
        /// Gets the start row of the chart's data used.
        /// </summary>
        public int StartRow
        {
            // Taken from the first reference only; 0 when there is no formula or its references
            // cannot be built, which looks the same as a real row 0.
            get
            {
                RangeReference[] refs = ReferenceRanges;
                if (refs != null)
                {
                    if (refs[0] != null)
                        return refs[0].StartRow;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets the start column of the chart's data used.
        /// </summary>
        public int StartColumn
        {
            // First reference only, with the same 0 fallback as StartRow.
            get
            {
                RangeReference[] refs = ReferenceRanges;
                if (refs != null)
                {
                    if (refs[0] != null)
                        return refs[0].StartColumn;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets the end row of the chart's data used.
        /// </summary>
        public int EndRow
        {
            // First reference only, with the same 0 fallback as StartRow.
            get
            {
                RangeReference[] refs = ReferenceRanges;
                if (refs != null)
                {
                    if (refs[0] != null)
                        return refs[0].EndRow;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets the end column of the chart's data used.
        /// </summary>
        public int EndColumn
        {
            // First reference only, with the same 0 fallback as StartRow.
            get
            {
                RangeReference[] refs = ReferenceRanges;
                if (refs != null)
                {
                    if (refs[0] != null)
                        return refs[0].EndColumn;
                }
                return 0;
            }
        }

		/// <summary>
		/// Copies another data source into this one. Cached values go into a new list, but the item
		/// objects in it are shared. Formula tokens are copied through FormulaCopy with copyOption,
		/// and ByteValues becomes null when the copy reports an invalid formula. For IsChartEx2014
		/// types whose first token is an extern name reference to one internal sheet, a name with
		/// SheetIndex above 0 replaces the tokens with its own formula. The format code and both
		/// data lists are taken from source, the lists by reference.
		/// </summary>
		public void Copy(ChartData source, int currrentSheetIndex, CopyOptions copyOption, ChartType type)
		{
		    // A source without cached values or without tokens leaves this object's current ones
		    // in place; nothing is cleared.
		    if (source.NumberList != null) {
		        NumberList = new ArrayList(source.NumberList.Count);
		        NumberList.AddRange(source.NumberList);
		    }
		    if (source.ByteValues != null)
		    {
		        // IsValidFormula is set to true first, so that afterwards it reflects only this
		        // copy.
		        copyOption.IsValidFormula = true;
		        ByteValues = FormulaCopy.Copy(source.ByteValues, -1, copyOption);
		        if (!copyOption.IsValidFormula)
		        {
		            ByteValues = null;
		        }
		        else //使有效
		        {
					if(ExpChartEx.IsChartEx2014(null,type)){
						//第一个是自定义的name
						int startPos = StartPos;
						switch (ByteValues[startPos])
						{
							case (byte)0x39:
							case (byte)0x59:
							case (byte)0x79:
								int externIndex = BitConverter.ToInt16(ByteValues, startPos + 1);
								ExternalSheet sheetB = this.Sheets.ExternSheets[externIndex];
								if (sheetB.SupbookIndex == this.Sheets.InternalSupbook
									&& sheetB.FirstSheet == sheetB.LastSheet
									&& sheetB.FirstSheet != 65535)
								{
									Name name = this.Sheets.m_Names[BitConverter.ToInt16(ByteValues, startPos + 3) - 1];
									if (name.SheetIndex > 0)
									{
										ByteValues = name.BinaryFormula;
									}
								}
								break;
						}
					}
		        }
		    }
			if(source.ByteValuesForFullRef != null){
		        // ByteValuesForFullRef goes through the same copy and the same name replacement as
		        // ByteValues.
		        ByteValuesForFullRef = FormulaCopy.Copy(source.ByteValuesForFullRef, -1, copyOption);
				if(ExpChartEx.IsChartEx2014(null,type)){
					//第一个是自定义的name
					int startPos = StartPos;
					switch (ByteValuesForFullRef[startPos])
					{
						case (byte)0x39:
						case (byte)0x59:
						case (byte)0x79:
							int externIndex = BitConverter.ToInt16(ByteValuesForFullRef, startPos + 1);
							ExternalSheet sheetB = this.Sheets.ExternSheets[externIndex];
							if (sheetB.SupbookIndex == this.Sheets.InternalSupbook
								&& sheetB.FirstSheet == sheetB.LastSheet
								&& sheetB.FirstSheet != 65535)
							{
								Name name = this.Sheets.m_Names[BitConverter.ToInt16(ByteValuesForFullRef, startPos + 3) - 1];
								if (name.SheetIndex > 0)
								{
									ByteValuesForFullRef = name.BinaryFormula;
								}
							}
							break;
					}
				}
			}
			this.m_FormatCode = source.FormatCode;
			this.m_dataList = source.DataList;
			this.m_dataListHistory = source.DataListHistory;
		}
		
		/// <summary>
		/// Copies ChartData
		/// </summary>
		/// <param name="source">the source chart data</param>
		internal void Copy(ChartData source) 
		{
			// Token arrays are cloned with Array.Copy, so later edits to either array do not
			// affect the other, and references are not adjusted as FormulaCopy does in the other
			// overload. Null source parts leave this object's current parts in place, and the data
			// lists are shared by reference.
			if (source.NumberList != null) {
				NumberList = new ArrayList(source.NumberList.Count);
				NumberList.AddRange(source.NumberList);
			}
			if (source.ByteValues != null) {
				ByteValues = new byte[source.ByteValues.Length];
				Array.Copy(source.ByteValues, 0, ByteValues, 0, ByteValues.Length);
			}
			if(source.ByteValuesForFullRef != null){
				ByteValuesForFullRef = new byte[source.ByteValuesForFullRef.Length];
				Array.Copy(source.ByteValuesForFullRef, 0, ByteValuesForFullRef, 0, ByteValuesForFullRef.Length);
			}
			this.m_FormatCode = source.FormatCode;
			this.m_dataList = source.DataList;
			this.m_dataListHistory = source.DataListHistory;
		}
		/// <summary>
		/// Stores the list by reference; BackupDataList later makes the history point at it.
		/// </summary>
		public void SaveDataList(ArrayList dataList)
		{
			m_dataList = dataList;
		}
		/// <summary>
		/// Compares the current list with the history element by element. Two null or empty lists
		/// are equal, and one empty with one non-empty are different. Each position must hold
		/// ChartDataValue items that match with Equals, or ArrayList levels of the same length
		/// whose ChartDataValue items match; any other mix of types counts as different.
		/// </summary>
		public bool  IsDataListEqual()
		{
            bool emptyList = m_dataList == null || m_dataList.Count == 0;
            bool emptyHistory = m_dataListHistory == null || m_dataListHistory.Count == 0;
            if (emptyList && emptyHistory)
            {
                return true;
            }
            else if (emptyList || emptyHistory)
            {
                return false;
            }
            if (m_dataList.Count != m_dataListHistory.Count)
                return false;
            for (int i = 0; i < m_dataList.Count; i++)
            {
                if (m_dataList[i] is ChartDataValue && m_dataListHistory[i] is ChartDataValue)
                {
                    ChartDataValue cData = (ChartDataValue)m_dataList[i];
                    ChartDataValue hisData = (ChartDataValue)m_dataListHistory[i];
                    if (!cData.Equals(hisData))
                        return false;
                }
                else if (m_dataList[i] is ArrayList && m_dataListHistory[i] is ArrayList)
                {
                    ArrayList cList = (ArrayList)m_dataList[i];
                    ArrayList hisList = (ArrayList)m_dataListHistory[i];
                    if (cList.Count != hisList.Count)
                        return false;
                    for (int j = 0; j < cList.Count; j++)
                    {
                        if (cList[j] is ChartDataValue && hisList[j] is ChartDataValue)
                        {
                            ChartDataValue cData = (ChartDataValue)cList[j];
                            ChartDataValue hisData = (ChartDataValue)hisList[j];
                            if (!cData.Equals(hisData))
                                return false;
                        }
                        else
                            return false;
                    }
                }
                else return false;
            }
            return true;
		}
		public void BackupDataList()
		{
			// The history becomes the same instance as the current list, so until SaveDataList
			// installs another list, IsDataListEqual compares a list with itself, and in-place
			// changes reach both.
			m_dataListHistory = m_dataList;
		}
	}
}
