/*
 * Decides, one cell at a time, whether a worksheet cell satisfies a find request. The constructor
 * turns the searched-for object and the FindOptions into an optional typed matcher (numeric,
 * date-time, boolean, error or string) and an optional text matcher. Visit is then called for each
 * cell with its row data and position. It loads the cell into the shared m_Cache/m_Buffer pair
 * according to LookInType, can filter by style through a cache keyed by XF index, and passes the
 * cell to CompareCell, which tries the typed matcher before the text matcher. The nested matchers
 * read the parent's m_Cache, m_Buffer and m_StringMatcher, so they only give meaningful results
 * inside a Visit call, after the cache has been filled.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells.FormulaModel;

namespace Aspose.Cells.CellsSs
{
	class CellVisitorMatchByFindOptions : ICellVisitor
	{
		#region IMatchObject
		/// <summary>
		/// Typed comparison against the cell currently loaded into the parent's m_Cache; rowData is
		/// only used to resolve the cell's style index when a matcher needs it.
		/// </summary>
		interface IMatchObject
		{
			bool Match(AbstractRow rowData);
		}

		/// <summary>
		/// Matches numeric cells whose double value differs from the target by at most
		/// double.Epsilon, which in practice means exact equality: a target of 2.5 matches 2.5 but
		/// not 2.5000000001.
		/// </summary>
		class MatchNumeric : IMatchObject
		{
			readonly CellVisitorMatchByFindOptions m_Parent;
			readonly double m_Value;

			public MatchNumeric(CellVisitorMatchByFindOptions p, double dv) { m_Parent = p; m_Value = dv; }
			#region IMatchObject
			public bool Match(AbstractRow rowData)
			{ return m_Parent.m_Cache.IsNumericValue() && Math.Abs(m_Parent.m_Cache.GetDoubleValue() - m_Value) <= double.Epsilon; }
			#endregion
		}

		class MatchDatetime : IMatchObject
		{
			readonly CellVisitorMatchByFindOptions m_Parent;
			readonly double m_Value;
			readonly bool m_1904;

			public MatchDatetime(CellVisitorMatchByFindOptions p, double dv, bool is1904)
			{
				m_Parent = p;
				m_Value = dv;
				m_1904 = is1904;
			}
			#region IMatchObject

			/// <summary>
			/// Only numeric cells whose resolved style is a date-time format are considered, and
			/// the style index is built on demand because Visit resets it for every cell. A cell
			/// equal to the target serial matches at once. Otherwise the serial is converted to a
			/// DateTime using the workbook's 1904 setting, written with DateTimeToTZSeparator, and
			/// that text is tested with the parent's string matcher.
			/// </summary>
			public bool Match(AbstractRow rowData)
			{
				if (m_Parent.m_Cache.IsNumericValue())
				{
					if (m_Parent.m_Buffer.XfIndex < 0) m_Parent.BuildCellXF(rowData);
					if (m_Parent.m_StylePool.GetRefStyle(m_Parent.m_Buffer.XfIndex).IsDateTime)
					{
						double dv = m_Parent.m_Cache.GetDoubleValue();
						if (Math.Abs(dv - m_Value) <= double.Epsilon) return true;

						StringBuilder sb = new StringBuilder();
						FormattingHelper.DateTimeToTZSeparator(TransformHelper.GetDateTimeFromDouble(dv, m_1904), sb);
						return m_Parent.m_StringMatcher.Match(sb.ToString());
					}
				}
	
				return false;
			}
			#endregion
		}

		class MatchBoolean : IMatchObject
		{
			readonly CellVisitorMatchByFindOptions m_Parent;
			readonly bool m_Value;

			public MatchBoolean(CellVisitorMatchByFindOptions p, bool bv) { m_Parent = p; m_Value = bv; }
			#region IMatchObject
			/// <summary>
			/// Accepts a literal boolean cell, or a formula cell whose cached result is boolean,
			/// when the stored value equals the target; any other cell type returns false.
			/// </summary>
			public bool Match(AbstractRow rowData)
			{
				if (m_Parent.m_Cache.RawType == RawCellValueType.Bool) return (bool)m_Parent.m_Cache.Value == m_Value;
				if (m_Parent.m_Cache.RawType == RawCellValueType.Formula)
				{
                    Aspose.Cells.FormulaModel.FormulaCell fc = (FormulaCell)m_Parent.m_Cache.Value;
					if (fc.RawType == RawCellValueType.Bool) return (bool)fc.Value == m_Value;
				}
				return false;
			}
			#endregion
		}

		class MatchError : IMatchObject
		{
			readonly CellVisitorMatchByFindOptions m_Parent;
			readonly byte m_Value;

			public MatchError(CellVisitorMatchByFindOptions p, byte bv) { m_Parent = p; m_Value = bv; }

			#region IMatchObject
			/// <summary>
			/// Same shape as MatchBoolean but for error codes held as a byte, either stored
			/// directly or as a formula's cached result.
			/// </summary>
			public bool Match(AbstractRow rowData)
			{
				if (m_Parent.m_Cache.RawType == RawCellValueType.Error) return (byte)m_Parent.m_Cache.Value == m_Value;
				if (m_Parent.m_Cache.RawType == RawCellValueType.Formula)
				{
                    Aspose.Cells.FormulaModel.FormulaCell fc = (FormulaCell)m_Parent.m_Cache.Value;
					if (fc.RawType == RawCellValueType.Error) return (byte)fc.Value == m_Value;
				}
				return false;
			}
			#endregion
		}

		class MatchString : IMatchObject
		{
			readonly CellVisitorMatchByFindOptions m_Parent;

			public MatchString(CellVisitorMatchByFindOptions p) { m_Parent = p; }

			#region IMatchObject
			/// <summary>
			/// With OriginalValues only raw text is tested: a string cell's RefString value or a
			/// formula's string result. In other look-in modes the cell must export as a string,
			/// and its display text, produced with the cell's style, is tested instead.
			/// </summary>
			public bool Match(AbstractRow rowData)
			{
				if (m_Parent.m_Options.LookInType == LookInType.OriginalValues)
				{
					if (m_Parent.m_Cache.RawType == RawCellValueType.String) return m_Parent.m_StringMatcher.Match(((RefString)m_Parent.m_Cache.Value).Value);
					if (m_Parent.m_Cache.RawType == RawCellValueType.Formula)
					{
						Aspose.Cells.FormulaModel.FormulaCell fc = (FormulaCell)m_Parent.m_Cache.Value;
						if (fc.RawType == RawCellValueType.String) return m_Parent.m_StringMatcher.Match((string)fc.Value);
					}
				}
				else
				{
					if (m_Parent.m_Cache.GetExportValueType() == CellValueType.IsString)
					{
						return m_Parent.m_StringMatcher.Match(Cell.GetStringValue(m_Parent.m_Cells, m_Parent.m_StylePool.GetRefStyle(m_Parent.m_Buffer.XfIndex), m_Parent.m_Cache));
					}
				}
				return false;
			}
			#endregion
		}
		#endregion

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		readonly Cells m_Cells;

		/// <summary>
		/// The cell being tested; either m_Buffer itself or whatever CellData the row's
		/// ToCellData/ValueToCellData returns, so it is reassigned on every Visit.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		CellData m_Cache;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		readonly RowCollection m_Rows;
		/// <summary>
		/// Scratch CellData owned by this visitor. During construction it parses the search value;
		/// afterwards it receives each cell's data and holds the cell's resolved XF index, where -1
		/// means not yet resolved.
		/// </summary>
		readonly CellData m_Buffer;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		readonly FindOptions m_Options;
		readonly IStringMatcher m_StringMatcher;
		/// <summary>
		/// Typed matcher chosen from the search value's type; null when the value is matched only
		/// as text.
		/// </summary>
		readonly IMatchObject m_MatchObject;
		/// <summary>
		/// Set when a Style filter is given and the search is not over comments. m_MatchedXF then
		/// maps an XF index to the boolean result of comparing that style, so each distinct style
		/// is compared only once.
		/// </summary>
		readonly bool m_CheckStyle;
		readonly Hashtable m_MatchedXF;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		readonly IStylePool m_StylePool;

		/// <summary>
		/// m_PrevRow and m_RowXF remember the row-level XF index of the last row seen, so
		/// consecutive cells in the same row skip Row.GetRowXfIndex.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		AbstractRow m_PrevRow;
		int m_RowXF;
		/// <summary>
		/// Formula text builder; InitFormulaBuilder creates it on first need and it is reused for
		/// every later formula cell.
		/// </summary>
		Aspose.Cells.FormulaModel.FormulaBuildRelInfo m_Builder;

		internal CellVisitorMatchByFindOptions(Cells cells, object what, FindOptions options)
		{
			m_Cells = cells;
			m_Rows = cells.Rows;
			m_Options = options;
			m_Buffer = new CellData();
			m_Cache = m_Buffer;

			IStringMatcher sm = null;
			IMatchObject mo = null;

			// A null search value leaves both matchers null, so CompareCell accepts any cell that
			// the look-in mode loads and the style filter lets through.
			if (what != null)
			{
				// Comment and formatted-value searches compare only text, so the value is
				// converted with ToString and no typed matcher is made.
				if (options.LookInType == LookInType.Comments 
					|| options.LookInType == LookInType.FormattedValues) sm = BuildStringMatcher(what.ToString());
				else if (m_Buffer.ParseValue(Type.GetTypeCode(what.GetType()), what, false))
				{
					// A text matcher is also built unless the search is type-sensitive with a
					// LookInType other than the zero value. OnlyFormulas always gets one. For
					// example, ValueTypeSensitive with Values leaves sm null, so only the typed
					// matcher decides.
					if (!(options.ValueTypeSensitive && options.LookInType != 0) 
						|| options.LookInType == LookInType.OnlyFormulas) sm = BuildStringMatcher(what.ToString());
					switch (m_Buffer.RawType)
					{
						case RawCellValueType.Double:
							mo = new MatchNumeric(this, (double)m_Buffer.Value);
							break;
						case RawCellValueType.RK:
							// RK-encoded values are decoded to a double so they compare like any
							// other number.
							mo = new MatchNumeric(this, RKHelper.ToDouble((int)m_Buffer.Value));
							break;
						case RawCellValueType.Bool:
							mo = new MatchBoolean(this, (bool)m_Buffer.Value);
							break;
						case RawCellValueType.Error:
							mo = new MatchError(this, (byte)m_Buffer.Value);
							break;
					}
				}
				else if (m_Buffer.RawType == RawCellValueType.String)
				{
					sm = BuildStringMatcher(what.ToString());
					if (options.ValueTypeSensitive) mo = new MatchString(this);
					else
					{
						Aspose.Cells.Format.ParsedInfo fr = FormattingHelper.Parse((string)what, cells.Sheets.Workbook.Settings.FormatRelInfo);
                        if (fr != null)
                        {
                            if (fr.ValueType == CellValueType.IsNumeric) mo = new MatchNumeric(this, (double)fr.Value);
                            else if (fr.ValueType == CellValueType.IsDateTime)
                            {
                                bool is1904 = cells.Sheets.Workbook.Settings.Date1904;
                                mo = new MatchDatetime(this, CellsHelper.GetDoubleFromDateTime((DateTime)fr.Value, is1904), is1904);
                            }
                        }
						
					}
				}
				else if (m_Buffer.RawType == RawCellValueType.Double)
				{
					sm = BuildStringMatcher(what.ToString());
					{
						bool is1904 = cells.Sheets.Workbook.Settings.Date1904;
						mo = new MatchDatetime(this, CellsHelper.GetDoubleFromDateTime((DateTime)m_Buffer.Value, is1904), is1904);
					}
				}
				else sm = BuildStringMatcher(what.ToString());
				// Resets the scratch buffer after parsing so the first Visit starts from a clean
				// state.
				m_Buffer.ToDefault(0);
			}


			m_StringMatcher = sm;
			m_MatchObject = mo;

			m_StylePool = cells.Sheets.StylePool;
			// Style filtering is skipped for comment searches. A search style with no Sheets is
			// bound to this workbook's sheets before CompareStyle reads its properties.
			if (options.LookInType != LookInType.Comments && options.Style != null)
			{
				m_CheckStyle = true;
				if (options.Style.Sheets == null) options.Style.Sheets = cells.Sheets;
				m_MatchedXF = new Hashtable();
			}
			else
			{
				m_CheckStyle = false;
				m_MatchedXF = null;
			}
		}

		/// <summary>
		/// Wraps the row data in a temporary Row view and returns the Cell at the given position;
		/// the second overload also passes a CellData and a sync flag through to the Cell.
		/// </summary>
		Cell GetCellInstance(AbstractRow rowData, int position)
		{
			return new Cell(new Row(m_Cells, m_Rows, rowData, false), position);
		}

		Cell GetCellInstance(AbstractRow rowData, int position, CellData celldata, bool needSyncData)
		{
            return new Cell(new Row(m_Cells, m_Rows, rowData, false), position, celldata, needSyncData);
		}

		void InitFormulaBuilder()
		{
			// The builder is set not to throw on invalid references and is reset for a cell before
			// the first GetFormula call.
			m_Builder = new Aspose.Cells.FormulaModel.FormulaBuildRelInfo(m_Cells.sheet, CellsProcessType.None, false);
			m_Builder.ExceptionForInvalid = false;
			m_Builder.ResetForCell();
		}

		public bool Visit(AbstractRow rowData, int position)
		{
			// Clears the style index left by the previous cell; BuildCellXF and the matchers treat
			// a negative value as unresolved.
			m_Buffer.XfIndex = -1;
			if (m_CheckStyle)
			{
				// With a style filter the cell is first loaded with its XF index and rejected if
				// its style differs. If there is no value to search for, passing the style test is
				// enough.
				m_Cache = rowData.ToCellData(position, m_Buffer, CellDataModifyMask.XfIndex);
				if (!CompareStyle(rowData)) return false;
				if (m_MatchObject == null && m_StringMatcher == null) return true;
			}

			switch (m_Options.LookInType)
			{
				case LookInType.Comments:
                    {
                        // Comments are looked up by row index and column id. A cell without a
                        // comment never matches, and with no search text any comment matches.
                        Comment comment = m_Cells.sheet.m_Comments[rowData.RowIndex, rowData.GetIdByPosition(position)];
                        if (comment == null) return false;
                        if (m_StringMatcher == null) return true;
                        // When threaded comments exist they are searched instead of the note: any
                        // reply whose text matches makes the cell match, and the note itself is
                        // not checked.
                        if (comment._threadedComments != null && comment._threadedComments.Count > 0)
                        {
                            foreach (ThreadedComment tc in comment._threadedComments)
                            {
                                if (m_StringMatcher.Match(tc._Text)) return true;
                            }
                            return false;
                        }
                        return m_StringMatcher.Match(comment.Note);
                    }
				case LookInType.Formulas:
					// Formula cells are matched by their formula text, rendered through the shared
					// builder; non-formula cells fall through to the value comparison.
					m_Cache = rowData.ValueToCellData(position, m_Buffer);
					if (m_Cache.RawType == RawCellValueType.Null) return false;
					if (m_Cache.RawType == RawCellValueType.Formula)
					{
						if (m_StringMatcher == null) return true;
						if (m_Builder == null) InitFormulaBuilder();
						Aspose.Cells.FormulaModel.FormulaCell fc = (Aspose.Cells.FormulaModel.FormulaCell)m_Cache.Value;
						return m_StringMatcher.Match(fc.GetFormula(m_Builder, true));
					}
					// When the value landed in the scratch buffer and the style pass has not
					// already filled it, the cell is reloaded with its XF index so that formatted
					// text can be produced later.
					if (m_Cache == m_Buffer && !m_CheckStyle) m_Cache = rowData.ToCellData(position, m_Buffer, CellDataModifyMask.XfIndex);
					return CompareCell(rowData);
				case LookInType.Values:
					m_Cache = rowData.ValueToCellData(position, m_Buffer);
					if (m_Cache.RawType == RawCellValueType.Null) return false;
					if (m_Cache == m_Buffer && !m_CheckStyle) m_Cache = rowData.ToCellData(position, m_Buffer, CellDataModifyMask.XfIndex);
					return CompareCell(rowData);
				case LookInType.ValuesExcludeFormulaCell:
					// Formula and empty cells are rejected from their type alone, before any cell
					// data is loaded.
					RawCellValueType type = rowData.GetTypeByPosition(position);
					if (type == RawCellValueType.Formula || type == RawCellValueType.Null) return false;
					m_Cache = rowData.ToCellData(position, m_Buffer);
					return CompareCell(rowData);
				case LookInType.OriginalValues:
					// The cell is loaded with its formula object so that MatchString and
					// CompareCell can inspect a formula's raw result.
					m_Cache = rowData.ToCellData(position, m_Buffer, CellDataModifyMask.Formula);
					return CompareCell(rowData); //生成Formula对象，
				case LookInType.FormattedValues:
					m_Cache = rowData.ToCellData(position, m_Buffer);
					return CompareCell(rowData);
				case LookInType.OnlyFormulas:
					// The formula is read straight from the row without filling the cache, so a
					// non-formula cell costs only a type check.
					if (rowData.GetTypeByPosition(position) == RawCellValueType.Formula)
					{
						if (m_StringMatcher == null) return true;

						if (m_Builder == null) InitFormulaBuilder();
						Aspose.Cells.FormulaModel.FormulaCell fc = (Aspose.Cells.FormulaModel.FormulaCell)rowData.GetValueByPosition(position);
						return m_StringMatcher.Match(fc.GetFormula(m_Builder, true));
					}
					return false;
			}
			return false;
		}

		/// <summary>
		/// Resolves the XF index of m_Cache into m_Buffer.XfIndex. An index already resolved
		/// returns at once, and an explicit cell XF is copied. Otherwise the index is inherited
		/// through Cell.GetInheritedXFIndex from the row's XF, remembered per row, and the cell's
		/// column.
		/// </summary>
		internal void BuildCellXF(AbstractRow rowData)
		{
			if(m_Buffer.XfIndex > -1) return; 
			if (m_Cache.XfIndex > -1)
			{
				m_Buffer.XfIndex = m_Cache.XfIndex; 
				return;
			}

			if (rowData != m_PrevRow)
			{
				m_RowXF = Row.GetRowXfIndex(rowData);
				m_PrevRow = rowData;
			}

			m_Buffer.XfIndex = Cell.GetInheritedXFIndex(m_Cells, m_RowXF, m_Cache.Column);
		}

		/// <summary>
		/// Type-sensitive searches rely only on the typed matcher and accept every loaded cell when
		/// there is none. Otherwise a typed match wins first, a missing text matcher accepts the
		/// cell, and the text compared is the raw export string for OriginalValues and Formulas or
		/// the style-formatted display text for the other modes.
		/// </summary>
		bool CompareCell(AbstractRow rowData)
		{
			if (m_Options.ValueTypeSensitive) return m_MatchObject == null || m_MatchObject.Match(rowData);
			else
			{
				if (m_MatchObject != null && m_MatchObject.Match(rowData)) return true;
				if (m_StringMatcher == null) return true;

				if (m_Options.LookInType == LookInType.OriginalValues || m_Options.LookInType == LookInType.Formulas)
					return m_StringMatcher.Match(m_Cache.GetExportString(true, m_Cells.Sheets.Workbook.Settings));
				else
				{
					if (m_Buffer.XfIndex < 0) BuildCellXF(rowData);

					return m_StringMatcher.Match(Cell.GetStringValue(m_Cells, m_StylePool.GetRefStyle(m_Buffer.XfIndex), m_Cache));
				}
			}
		}

		/// <summary>
		/// Compares the cell's style with the search style once per distinct XF index and stores
		/// the boxed result in m_MatchedXF, so a sheet where many cells share a few styles performs
		/// only a few full comparisons.
		/// </summary>
		bool CompareStyle(AbstractRow rowData)
		{
			if (m_Buffer.XfIndex < 0) BuildCellXF(rowData);
			object o = m_MatchedXF[m_Buffer.XfIndex];
			if (o != null) return (bool)o;
			bool b = CompareStyle(m_StylePool.GetRefStyle(m_Buffer.XfIndex), m_Options.Style);
			m_MatchedXF.Add(m_Buffer.XfIndex, b);
			return b;
		}

		/// <summary>
		/// Only properties flagged as modified on the search style are compared, group by group:
		/// font, borders, shading, alignment, rotation, indent, number format and wrapping. The
		/// first difference returns false, and a search style with no flags set and no gradient
		/// matches every cell.
		/// </summary>
		bool CompareStyle(Style cellStyle, Style conditionalStyle)
		{
			if (conditionalStyle.IsModified(StyleModifyFlag.Font))
			{
				if (conditionalStyle.IsModified(StyleModifyFlag.FontName))
				{
					if (cellStyle.Font.Name != conditionalStyle.Font.Name) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.FontSize))
				{
					if (cellStyle.Font.Size != conditionalStyle.Font.Size) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.FontColor))
				{
					if (cellStyle.Font.InternalColor.IsNotEqual(conditionalStyle.Font.InternalColor)) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.FontItalic))
				{
					if (cellStyle.Font.IsItalic != conditionalStyle.Font.IsItalic) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.FontWeight))
				{
					if (cellStyle.Font.Weight != conditionalStyle.Font.Weight) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.FontUnderline))
				{
					if (cellStyle.Font.Underline != conditionalStyle.Font.Underline) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.FontScript))
				{
					if (cellStyle.Font.BaseLine != conditionalStyle.Font.BaseLine) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.FontStrike))
				{
					if (cellStyle.Font.IsStrikeout != conditionalStyle.Font.IsStrikeout) return false;
				}
			}
			if (conditionalStyle.IsModified(StyleModifyFlag.Borders))
			{
				if (conditionalStyle.IsModified(StyleModifyFlag.LeftBorder))
				{
					if (!cellStyle.Borders[BorderType.LeftBorder].IsEqual(conditionalStyle.Borders[BorderType.LeftBorder])) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.RightBorder))
				{
					if (!cellStyle.Borders[BorderType.RightBorder].IsEqual(conditionalStyle.Borders[BorderType.RightBorder])) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.TopBorder))
				{
					if (!cellStyle.Borders[BorderType.TopBorder].IsEqual(conditionalStyle.Borders[BorderType.TopBorder])) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.BottomBorder))
				{
					if (!cellStyle.Borders[BorderType.BottomBorder].IsEqual(conditionalStyle.Borders[BorderType.BottomBorder])) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.DiagonalUpBorder))
				{
					if (!cellStyle.Borders[BorderType.DiagonalUp].IsEqual(conditionalStyle.Borders[BorderType.DiagonalUp])) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.DiagonalDownBorder))
				{
					if (!cellStyle.Borders[BorderType.DiagonalDown].IsEqual(conditionalStyle.Borders[BorderType.DiagonalDown])) return false;
				}
			}
			if (conditionalStyle.IsModified(StyleModifyFlag.CellShading))
			{
				if (conditionalStyle.IsModified(StyleModifyFlag.Pattern))
				{
					if (cellStyle.Pattern != conditionalStyle.Pattern) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.ForegroundColor))
				{
					if (cellStyle.ForeInternalColor.IsNotEqual(conditionalStyle.ForeInternalColor)) return false;
				}
				if (conditionalStyle.IsModified(StyleModifyFlag.BackgroundColor))
				{
					if (cellStyle.BackgroundInternalColor.IsNotEqual(conditionalStyle.BackgroundInternalColor)) return false;
				}
			}
			if (conditionalStyle.IsGradient)
			{
				if (cellStyle.ForeInternalColor.IsNotEqual(conditionalStyle.ForeInternalColor)) return false;
			}
			if (conditionalStyle.IsModified(StyleModifyFlag.HorizontalAlignment))
			{
				if (cellStyle.m_gradient != conditionalStyle.m_gradient) return false;
				if (cellStyle.ForeInternalColor.IsNotEqual(conditionalStyle.ForeInternalColor)) return false;
				if (cellStyle.BackgroundInternalColor.IsNotEqual(conditionalStyle.BackgroundInternalColor)) return false;
			}
			if (conditionalStyle.IsModified(StyleModifyFlag.VerticalAlignment))
			{
				if (cellStyle.VerticalAlignment != conditionalStyle.VerticalAlignment) return false;
			}
			if (conditionalStyle.IsModified(StyleModifyFlag.Rotation))
			{
				if (cellStyle.RotationAngle != conditionalStyle.RotationAngle) return false;
			}
			if (conditionalStyle.IsModified(StyleModifyFlag.Indent))
			{
				if (cellStyle.IndentLevel != conditionalStyle.IndentLevel) return false;
			}
			if (conditionalStyle.IsModified(StyleModifyFlag.NumberFormat))
			{
				if (cellStyle.Number != conditionalStyle.Number) return false;
				if (cellStyle.InnerCustom != conditionalStyle.InnerCustom) return false;
			}
			if (conditionalStyle.IsModified(StyleModifyFlag.WrapText))
			{
				if (cellStyle.IsTextWrapped != conditionalStyle.IsTextWrapped) return false;
			}
			return true;
		}

		/// <summary>
		/// Turns the search text into a matcher. Regex keys are wrapped with .* on the sides that
		/// LookAtType leaves open and used directly. Otherwise the key is read as a pattern in
		/// which * and ? are wildcards and ~ escapes. A lone ? matches loosely except in
		/// whole-content mode, where it needs length 1, and text without * or ? goes to
		/// CreateSimpleStringMatcher.
		/// </summary>
		IStringMatcher BuildStringMatcher(string key)
		{
			switch (m_Options.LookAtType)
			{
				case LookAtType.StartWith:
					if (m_Options.RegexKey) return new StringMatcherRegex(key + ".*", m_Options.CaseSensitive);
					break;
				case LookAtType.Contains:
					if (m_Options.RegexKey) return new StringMatcherRegex(".*" + key + ".*", m_Options.CaseSensitive);
					break;
				case LookAtType.EndWith:
					if (m_Options.RegexKey) return new StringMatcherRegex(".*" + key, m_Options.CaseSensitive);
					break;
				default:
					if (m_Options.RegexKey) return new StringMatcherRegex(key, m_Options.CaseSensitive);
					break;
			}


			int idx;

			if (key.Length < 1) return new StringMatcherCriteriaNone(false);
			if (key.Length == 1)
			{
				switch (key[0])
				{
					case '*': return new StringMatcherCriteriaNone(true);
					case '?': return m_Options.LookAtType != LookAtType.EntireContent 
						? (IStringMatcher)new StringMatcherCriteriaNone(true) : new StringMatcherCriteriaLength(1);
					case '~': return new StringMatcherCriteriaNone(false);
					default: return CreateSimpleStringMatcher(key);
				}
			}
			else if (key.IndexOf('*') < 0 && key.IndexOf('?') < 0)
			{
				// The key has no wildcards but ends in ~. The loop finds the last non-~ character
				// and halves the run of trailing tildes. For "ab~~", idx stops at 1 and (4-1)>>1 =
				// 1 character is dropped, giving "ab~"; "ab~" becomes "ab". A key made only of
				// tildes drops (length+1)>>1 characters, so "~~~" becomes "~".
				switch (key[key.Length - 1])
				{
					case '~':
						for(idx = key.Length - 2; idx > -1; --idx)
						{
							if (key[idx] != '~') return CreateSimpleStringMatcher(key.Substring(0, key.Length - ((key.Length - idx) >> 1)));
						}
						return CreateSimpleStringMatcher(key.Substring(0, key.Length - ((key.Length + 1) >> 1)));
					default:
						// A key with a ~ elsewhere takes the general wildcard path below.
						if (key.IndexOf('~') < 0)  return CreateSimpleStringMatcher(key);
						break;
				}
			}
			else if (key[key.Length -1] == '~')
			{
				// For a wildcard key ending in ~, tildes are scanned backward in pairs, and an odd
				// trailing count removes the final ~. For "a*~", idx 1 is '*', so the key becomes
				// "a*". For "a*~~" the pair is consumed and the key is unchanged. For "a*~~~" the
				// key becomes "a*~~".
				for (idx = key.Length - 2; idx > -1; --idx)
				{
					if (key[idx] != '~')
					{
						key = key.Substring(0, key.Length - 1);
						break;
					}
					--idx;
					if (idx < 0 || key[idx--] != '~') break;
				}
			}

			
			
			// A * is added on the sides that LookAtType leaves open, so "a?c" with Contains
			// becomes "*a?c*", and CriteriaString then parses the result with the workbook's
			// globalization settings.
			switch (m_Options.LookAtType)
			{
				case LookAtType.StartWith:
					key += "*";
					break;
				case LookAtType.Contains:
					key = '*' + key + '*';
					break;
				case LookAtType.EndWith:
					key = '*' + key;
					break;
			}

			return CriteriaString.BuildStringMatcher(key, m_Options.CaseSensitive, 
				2, m_Cells.sheet.Workbook.m_settings.GlobalizationSettings);
		}

		/// <summary>
		/// Chooses a matcher for plain text with no wildcards: starts, contains or ends per
		/// LookAtType, and StringMatcherCriteriaCollation for any other LookAtType, all using case
		/// sensitivity and the workbook's globalization settings.
		/// </summary>
		IStringMatcher CreateSimpleStringMatcher(string key)
		{
			switch (m_Options.LookAtType)
			{
				case LookAtType.StartWith:
					return new StringMatcherCriteriaStarts(key, m_Options.CaseSensitive, m_Cells.sheet.Workbook.m_settings.GlobalizationSettings);
				case LookAtType.Contains:
					return new StringMatcherCriteriaContains(key, m_Options.CaseSensitive, m_Cells.sheet.Workbook.m_settings.GlobalizationSettings);
				case LookAtType.EndWith:
					return new StringMatcherCriteriaEnds(key, m_Options.CaseSensitive, m_Cells.sheet.Workbook.m_settings.GlobalizationSettings);
				default:
					return new StringMatcherCriteriaCollation(key, m_Options.CaseSensitive, m_Cells.sheet.Workbook.m_settings.GlobalizationSettings);
			}
		}

	}
}
