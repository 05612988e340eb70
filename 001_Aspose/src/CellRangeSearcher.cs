/*
 * Walks the tokens of one formula and reports whether any token refers to one target cell on one
 * target worksheet. Each callback either tests its reference against row and column, setting
 * matched and returning true on a hit, or hands the token back to the reader so it is consumed
 * without a test. References without a sheet of their own count only while SetSheet says the
 * formula sits on the target sheet. 3-D references are checked through the external sheet table,
 * and names are followed by walking their own formula in a nested searcher. Per-sheet-entry and
 * per-name answers are kept in two bit sets that nested searchers share.
 */
using System;
using Aspose.Cells;
internal sealed class CellRangeSearcher:FormulaTokenVisitor {
	private readonly SheetNameList scanner;
	private readonly int sheetIndex;
	private readonly int row;
	private readonly int column;
	private readonly BitSet externSheetCache;
	private readonly BitSet nameCache;
	/// <summary>
	/// Set when a token hits the target cell; only ResetMatch clears it.
	/// </summary>
	private bool matched;
	/// <summary>
	/// Set when a relative reference resolves to a range whose IsShifted is true; MatchName reads
	/// it to keep such a name's answer out of the cache, because that answer depends on the current
	/// cell.
	/// </summary>
	private bool touched;
	/// <summary>
	/// Starts true; SetSheet sets it by comparing the given sheet index with the target sheet's
	/// index.
	/// </summary>
	private bool onSheet = true;
	internal CellRangeSearcher(Cells cells, int row, int column, FormulaTokenReader reader):base(reader) {
		scanner = new SheetNameList(cells.GetWorksheets());
		scanner.Init();
		sheetIndex = cells.Sheet.Index;
		this.row = row;
		this.column = column;
		// One slot per external sheet entry and one per defined name; indexes read from tokens are
		// used directly as slot positions.
		externSheetCache = BitSet.Create(scanner.Worksheets.GetExternSheets().Count);
		nameCache = BitSet.Create(scanner.Worksheets.NameList.Count);
	}
	/// <summary>
	/// Nested searcher for a name's formula: it gets a copy of the reader and its own sheet list,
	/// but shares both caches, so answers found inside are visible to the outer search.
	/// </summary>
	private CellRangeSearcher(CellRangeSearcher other):base(other.inner.Copy()) {
		scanner = new SheetNameList(other.scanner.Worksheets);
		sheetIndex = other.sheetIndex;
		row = other.row;
		column = other.column;
		externSheetCache = other.externSheetCache;
		nameCache = other.nameCache;
	}
	internal EvalContext2 GetScanner() {
		return scanner;
	}
	internal void SetSheet(int index) {
		onSheet = index == sheetIndex;
	}
	internal void ResetMatch() {
		matched = false;
		touched = false;
	}
	internal bool IsMatched() {
		return matched;
	}
	internal bool IsTouched() {
		return touched;
	}
	public override bool OnExtended() {
		// Only an extended token whose following byte is 25 is resolved; any other one is skipped
		// as six bytes and cannot match.
		if (inner.GetBuffer()[inner.GetTokenPos() + 1] != 25) {
			inner.SkipSixBytes();
			return false;
		}
		BitFieldHelper helper = new BitFieldHelper(inner.GetBuffer(), inner.GetTokenPos(), inner.GetDataPos());
		FormulaValue2 value = helper.ResolveReference(scanner);
		// A hit needs the resolved value to be a cell reference whose area contains the target
		// cell.
		if (value.IsCellReference() && (value as ReferenceExpression).GetArea().Contains(row, column)) {
			matched = true;
			return true;
		}
		inner.SkipExtendedAttr();
		return false;
	}
	public override bool OnRef() {
		// A plain reference names no sheet, so it can only hit when the formula lives on the
		// target sheet.
		if (onSheet) {
			inner.AdvanceToken();
			return MatchCell();
		}
		// Off the target sheet the reader consumes the token, so the walk stays aligned for the
		// next one.
		inner.OnRef();
		return false;
	}
	public override bool OnArea() {
		if (onSheet) {
			if (inner.ReadArea3D().Contains(row, column)) {
				matched = true;
				return true;
			}
			return false;
		}
		inner.OnArea();
		return false;
	}
	public override bool OnRefN() {
		if (onSheet) {
			// Relative references are resolved against the current row and column of the formula
			// being walked.
			CellRange range = inner.CreateRange(scanner.CurrentRow, (int)scanner.CurrentColumn);
			if (!touched && range.IsShifted()) {
				touched = true;
			}
			if (range.FirstRow() == row && range.FirstColumn() == column) {
				matched = true;
				return true;
			}
			return false;
		}
		inner.OnRefN();
		return false;
	}
	public override bool OnAreaN() {
		if (onSheet) {
			CellRange range = inner.SetRange(scanner.CurrentRow, (int)scanner.CurrentColumn);
			if (!touched && range.IsShifted()) {
				touched = true;
			}
			if (range.ContainsRow(row) && range.ContainsColumn(column)) {
				matched = true;
				return true;
			}
			return false;
		}
		inner.OnAreaN();
		return false;
	}
	public override bool On3dRef() {
		// RefersToOwnSheet reads the token byte and the two-byte sheet index before anything else
		// here runs.
		if (RefersToOwnSheet()) {
			if (scanner.IsRelativeMode) {
				inner.AdvanceTokenBy(-1);
				CellRange range = inner.CreateRange(scanner.CurrentRow, (int)scanner.CurrentColumn);
				if (!touched && range.IsShifted()) {
					touched = true;
				}
				if (range.FirstRow() == row && range.FirstColumn() == column) {
					matched = true;
					return true;
				}
				return false;
			}
			return MatchCell();
		}
		// Stepping back three bytes, the token byte and the two-byte index just read, lets the
		// reader skip the whole token from its start.
		inner.AdvanceTokenBy(-3);
		inner.On3dRef();
		return false;
	}
	public override bool OnArea3d() {
		if (RefersToOwnSheet()) {
			inner.AdvanceTokenBy(-1);
			if (scanner.IsRelativeMode) {
				CellRange range = inner.SetRange(scanner.CurrentRow, (int)scanner.CurrentColumn);
				if (!touched && range.IsShifted()) {
					touched = true;
				}
				if (range.ContainsRow(row) && range.ContainsColumn(column)) {
					matched = true;
					return true;
				}
				return false;
			}
			if (inner.ReadArea3D().Contains(row, column)) {
				matched = true;
				return true;
			}
			return false;
		}
		inner.AdvanceTokenBy(-3);
		inner.OnArea3d();
		return false;
	}
	public override bool OnName() {
		inner.AdvanceToken();
		if (MatchName()) {
			matched = true;
			return true;
		}
		return false;
	}
	public override bool OnNameX() {
		inner.AdvanceToken();
		// The two-byte index picks an external sheet entry whose book index tells which workbook
		// the name belongs to; only names of this workbook are followed.
		int book = scanner.Worksheets.GetExternSheets()[inner.ReadUInt16()].BookIndex;
		if (scanner.Worksheets.GetExternalLinks()[book].IsSelf()) {
			if (MatchName()) {
				matched = true;
				return true;
			}
			return false;
		}
		// Names from another workbook are skipped by their remaining four bytes.
		inner.AdvanceTokenBy(4);
		return false;
	}
	/// <summary>
	/// Reads row then column. Example: target row 4, column 2; a token with row 4, column 3 reads
	/// both and returns false, while a token with row 5 returns early after skipping the unread
	/// two-byte column, so the reader ends at the same place either way.
	/// </summary>
	private bool MatchCell() {
		if (inner.ReadCount() != row) {
			inner.AdvanceTokenBy(2);
			return false;
		}
		if (inner.ReadFlags() == column) {
			matched = true;
			return true;
		}
		return false;
	}
	/// <summary>
	/// True when the token's external sheet entry is in this workbook and its sheet span includes
	/// the target sheet. Example: span 1..3 with target sheet 2 is a hit, span 4..6 a miss. A slot
	/// where IsBitSet holds returns a cached hit, one where only GetBit holds returns a cached
	/// miss, and otherwise the entry is checked once and the answer stored with SetBit.
	/// </summary>
	private bool RefersToOwnSheet() {
		inner.AdvanceToken();
		int index = inner.ReadUInt16();
		if (externSheetCache.IsBitSet(index)) {
			return true;
		}
		if (externSheetCache.GetBit(index)) {
			return false;
		}
		ArrayCellInfo sheetRef = scanner.Worksheets.GetExternSheets()[index];
		if (scanner.Worksheets.GetExternalLinks()[sheetRef.BookIndex].IsSelf() && sheetRef.FirstSheet <= sheetIndex && sheetRef.LastSheet >= sheetIndex) {
			externSheetCache.SetBit(index, true);
			return true;
		}
		externSheetCache.SetBit(index, false);
		return false;
	}
	/// <summary>
	/// Uses the same cache scheme as RefersToOwnSheet, but a name matches only if its own formula,
	/// walked by a nested searcher, hits the target cell.
	/// </summary>
	private bool MatchName() {
		int index = inner.ReadIndex();
		if (nameCache.IsBitSet(index)) {
			return true;
		}
		if (nameCache.GetBit(index)) {
			return false;
		}
		Name name = scanner.Worksheets.NameList[index];
		// Recording a miss before walking the formula means a name reached again inside its own
		// formula is answered as a miss by the checks above instead of being walked again.
		nameCache.SetBit(index, false);
		if (name.FormulaData.Tokens != null) {
			CellRangeSearcher nested = new CellRangeSearcher(this);
			nested.scanner.LoadFrom(name.FormulaData);
			// The nested walk resolves relative references against the same current cell as the
			// outer formula.
			nested.scanner.CurrentRow = scanner.CurrentRow;
			nested.scanner.CurrentColumn = scanner.CurrentColumn;
			nested.inner.WriteBytes(name.FormulaData.Tokens, 0, -1);
			// The nested flags are read only when VisitTokens returns false; otherwise the name
			// counts as a miss.
			if (!nested.inner.VisitTokens(nested)) {
				if (nested.touched) {
					// A result that depended on relative positions is removed from the cache, so
					// the slot is checked again on the next lookup.
					nameCache.ClearRange(index, index + 1);
					return nested.matched;
				}
				if (nested.matched) {
					nameCache.SetBit(index, true);
					return true;
				}
			}
		}
		return false;
	}
}
