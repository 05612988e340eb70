/*
 * Represents an array formula that is anchored at one cell (avdb, avdc) and covers a rectangular
 * area (bmuz). It keeps its token bytes and a flags byte whose low two bits hold an array type.
 * Copy, clone, relocate, row and column shifts and range deletion move the anchor and area
 * together, and rewrite references in the tokens where needed. Calculate evaluates the tokens and
 * returns either a result cursor or a packed size, the same two forms ApplyResult accepts.
 * ApplyResult then grows or shrinks the area and writes values through StoreResult.
 * ExtendToNeighbors merges adjacent array formulas that have identical tokens into one calculation
 * range, registered in the shared calculation state.
 */
using System;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed class ArrayFormula : ArrayFormulaTarget
{
	/// <summary>
	/// Matcher handed to the worksheet cell walk in StoreResult; it captures the context, the
	/// anchor's key and the entry registered under that key, plus the filter's row and column
	/// counts read once at construction.
	/// </summary>
	private sealed class ArrayEvaluationTask : IMatcher
	{
		private readonly EvalContext3 context;

		private readonly RangeEntry entry;

		private readonly int rowCount;

		private readonly int columnCount;

		private readonly CellRecord4 record = new CellRecord4();

		private readonly long key;

		private readonly bool trackDependencies;

		private readonly bool exclusive;

		internal ArrayEvaluationTask(EvalContext3 context, long key, RangeEntry entry)
			: base()
		{
			this.context = context;
			this.key = key;
			this.entry = entry;
			this.rowCount = entry.Filter.mob();
			this.columnCount = entry.Filter.moc();
			this.trackDependencies = context.alwv.aazg && context.alwv.aazh.uxu.abos();
			this.exclusive = this.entry.IsExclusive && context.alwv.abbb();
		}
	}

	/// <summary>
	/// Token bytes of the formula; GetData and SetData share the array by reference, while Clone
	/// makes its own copy.
	/// </summary>
	private byte[] formulaData;

	/// <summary>
	/// Bits 0-1 hold the array type read by GetArrayType; SetArrayType leaves the other bits alone,
	/// and CopyFlags, Clone and CopyTo copy the whole byte.
	/// </summary>
	private byte flags;

	internal ArrayFormula(int row, int column, CellArea area, byte[] data)
		: base(row, column, area)
	{
		this.formulaData = data;
	}

	/// <summary>
	/// Returns the stored array itself, so changes a caller makes to it also change this formula's
	/// tokens.
	/// </summary>
	internal byte[] GetData()
	{
		return this.formulaData;
	}

	internal void SetData(byte[] data)
	{
		this.formulaData = data;
	}

	internal void CopyFlags(ArrayFormula source)
	{
		this.flags = source.flags;
	}

	/// <summary>
	/// A raw value of 3 is not a valid type and reads back as 0; for example flags 0x07 gives 0,
	/// and flags 0x06 gives 2.
	/// </summary>
	internal int GetArrayType()
	{
		int type = this.flags & 3;
		if (type >= 3)
		{
			return 0;
		}
		return type;
	}

	/// <summary>
	/// Clears bits 0-1 (252 is 0xFC) and ORs in the new type, so type is expected to be 0 to 2;
	/// larger values would also set higher flag bits. Callers in this class pass 1 or 2.
	/// </summary>
	internal void SetArrayType(int type)
	{
		this.flags &= 252;
		this.flags |= (byte)type;
	}

	internal override bool IsArrayFormula()
	{
		return true;
	}

	/// <summary>
	/// Primary and secondary are exact complements, both read from avdj; CanSpill gives the same
	/// answer as IsSecondary and ignores its argument.
	/// </summary>
	internal override bool IsPrimary()
	{
		return this.avdj();
	}

	internal override bool IsSecondary()
	{
		return !this.avdj();
	}

	internal override bool CanSpill(bool value)
	{
		return !this.avdj();
	}

	internal override bool IsVolatile(bool value)
	{
		return false;
	}

	/// <summary>
	/// Copies the formula so its anchor lands on (row, column), keeping the area's offset from the
	/// anchor and rewriting both token arrays with the copy options.
	/// </summary>
	internal override FormulaCell CopyTo(int row, int column, WorksheetCollection source, WorksheetCollection destination, CopyOptions options)
	{
		bool contextSet;
		// For a secondary formula whose options carry a copy context reporting lrv(), that context
		// points at this formula's anchor and has adrs raised only while the tokens are copied;
		// adrs is lowered again right after the copy.
		if (this.IsSecondary() && options != null && !options.cdai() && options.cdae() != null && options.cdae().lrv())
		{
			contextSet = true;
			EvalContext2 copyContext = options.cdae().lrw();
			copyContext.adrq = this.avdb;
			copyContext.adrr = this.avdc;
			copyContext.adro = this;
			copyContext.adrs = true;
		}
		else
		{
			contextSet = false;
		}
		// In range mode with a source range cczp, the area end is clamped to that range's last row
		// and column before shifting. Example: anchor (5,2), area rows 5-9, copied to row 20 gives
		// rows 20-24, but a source range ending at row 7 gives rows 20-22.
		CellArea area = ((options.ccyy != CopyMode.Range || options.cczp == null) ? CellArea.CreateCellArea(row + base.bmuz.StartRow - this.avdb, column + base.bmuz.StartColumn - this.avdc, row + base.bmuz.EndRow - this.avdb, column + base.bmuz.EndColumn - this.avdc) : CellArea.CreateCellArea(row + base.bmuz.StartRow - this.avdb, column + base.bmuz.StartColumn - this.avdc, row - this.avdb + Math.Min(base.bmuz.EndRow, options.cczp.FirstRow + options.cczp.RowCount - 1), column - this.avdc + Math.Min(base.bmuz.EndColumn, options.cczp.FirstColumn + options.cczp.ColumnCount - 1)));
		ArrayFormula copy = new ArrayFormula(row, column, area, FormulaRecordCopier.CopyFormulas(this.formulaData, -1, options));
		if (contextSet)
		{
			options.cdae().lrw().adrs = false;
		}
		copy.avds(this);
		copy.avde((byte)0);
		// The inherited avcy tokens are rewritten with the same options as formulaData, so the
		// copy carries both arrays.
		copy.avcy = FormulaRecordCopier.CopyFormulas(this.avcy, -1, options);
		copy.flags = this.flags;
		if (this.GetArrayType() != 0)
		{
			destination.cjgo().btbr(true);
		}
		return copy;
	}

	/// <summary>
	/// Unlike CopyTo, keeps the same anchor and area and makes an independent copy of the token
	/// bytes.
	/// </summary>
	internal override FormulaCell Clone()
	{
		byte[] data = new byte[this.formulaData.Length];
		Array.Copy(this.formulaData, 0, data, 0, this.formulaData.Length);
		ArrayFormula copy = new ArrayFormula(this.avdb, this.avdc, CellArea.cblr(base.bmuz), data);
		copy.avdg(this);
		copy.flags = this.flags;
		return copy;
	}

	/// <summary>
	/// Moves the area so it starts at (row, column) with the size of source, clamped in range mode
	/// as in CopyTo, then shifts the token references by the offset from source's top-left corner.
	/// Only the area moves here; the anchor fields are not changed.
	/// </summary>
	internal void Relocate(Worksheet sheet, bool value, CellArea source, int row, int column, CopyOptions options)
	{
		base.bmuz.StartRow = row;
		base.bmuz.StartColumn = column;
		if (options.ccyy == CopyMode.Range && options.cczp != null)
		{
			base.bmuz.EndRow = row - source.StartRow + Math.Min(source.EndRow, options.cczp.FirstRow + options.cczp.RowCount - 1);
			base.bmuz.EndColumn = column - source.StartColumn + Math.Min(source.EndColumn, options.cczp.FirstColumn + options.cczp.ColumnCount - 1);
		}
		else
		{
			base.bmuz.EndRow = row + source.EndRow - source.StartRow;
			base.bmuz.EndColumn = column + source.EndColumn - source.StartColumn;
		}
		RefFlags.bcpu(sheet.cixw, row, row - source.StartRow, source.StartRow, column, column - source.StartColumn, source.StartColumn, this.formulaData, -1, -1, options);
	}

	/// <summary>
	/// Moves the anchor when it is at or below startRow and, if a column band is given (firstColumn
	/// &gt;= 0), inside that band. The area moves only when no band is given or the whole area lies
	/// inside it. Its start moves only if it is at or below startRow, so an area that spans
	/// startRow changes size at its end. Example: area rows 3-8 with 2 rows inserted at 5 becomes
	/// rows 3-10.
	/// </summary>
	internal override void ShiftRows(int startRow, int count, int firstColumn, int lastColumn)
	{
		if (this.avdb >= startRow && (firstColumn < 0 || (this.avdc >= firstColumn && this.avdc <= lastColumn)))
		{
			this.avdb += count;
		}
		if ((firstColumn <= -1 || (firstColumn <= base.bmuz.StartColumn && base.bmuz.EndColumn <= lastColumn)) && base.bmuz.EndRow >= startRow)
		{
			if (base.bmuz.StartRow >= startRow)
			{
				base.bmuz.StartRow += count;
			}
			base.bmuz.EndRow += count;
			// Only the end row is capped at 1048575; the start row is not capped.
			if (base.bmuz.EndRow > 1048575)
			{
				base.bmuz.EndRow = 1048575;
			}
		}
	}

	/// <summary>
	/// Column counterpart of ShiftRows; the anchor column is moved through a short cast, and the
	/// end column is capped at 16383.
	/// </summary>
	internal override void ShiftColumns(int startColumn, int count, int firstRow, int lastRow)
	{
		if (this.avdc >= startColumn && (firstRow < 0 || (this.avdb >= firstRow && this.avdb <= lastRow)))
		{
			this.avdc += (short)count;
		}
		if ((firstRow <= -1 || (firstRow <= base.bmuz.StartRow && base.bmuz.EndRow <= lastRow)) && base.bmuz.EndColumn >= startColumn)
		{
			if (base.bmuz.StartColumn >= startColumn)
			{
				base.bmuz.StartColumn += count;
			}
			base.bmuz.EndColumn += count;
			if (base.bmuz.EndColumn > 16383)
			{
				base.bmuz.EndColumn = 16383;
			}
		}
	}

	/// <summary>
	/// Handles deleting range with cells shifted up (shiftUp) or left. Returns true when the base
	/// class handles it or when the array lies wholly inside the deleted rows or columns. Otherwise
	/// it adjusts the area and returns false.
	/// </summary>
	internal override bool AdjustForRange(CellArea range, bool shiftUp)
	{
		if (base.AdjustForRange(range, shiftUp))
		{
			return true;
		}
		if (shiftUp)
		{
			// An area that ends above the deleted rows, or lies outside their column span, is left
			// alone.
			if (base.bmuz.EndRow < range.StartRow || base.bmuz.EndColumn < range.StartColumn || base.bmuz.StartColumn > range.EndColumn)
			{
				return false;
			}
			int rowCount = range.cblr();
			// An area wholly below the deleted rows slides up by their count. Example: deleting
			// rows 4-6 (count 3) turns area rows 10-12 into 7-9.
			if (base.bmuz.StartRow > range.EndRow)
			{
				base.bmuz.StartRow -= rowCount;
				base.bmuz.EndRow -= rowCount;
			}
			else if (base.bmuz.StartRow >= range.StartRow)
			{
				if (base.bmuz.EndRow <= range.EndRow)
				{
					return true;
				}
				base.bmuz.StartRow = range.StartRow;
				base.bmuz.EndRow -= rowCount;
			}
		}
		else
		{
			// Same rules as the shift-up branch, applied to columns.
			if (base.bmuz.EndColumn < range.StartColumn || base.bmuz.EndRow < range.StartRow || base.bmuz.StartRow > range.EndRow)
			{
				return false;
			}
			int columnCount = range.cbls();
			if (base.bmuz.StartColumn > range.EndColumn)
			{
				base.bmuz.StartColumn -= columnCount;
				base.bmuz.EndColumn -= columnCount;
			}
			else if (base.bmuz.StartColumn >= range.StartColumn)
			{
				if (base.bmuz.EndColumn <= range.EndColumn)
				{
					return true;
				}
				base.bmuz.StartColumn = range.StartColumn;
				base.bmuz.EndColumn -= columnCount;
			}
		}
		return false;
	}

	/// <summary>
	/// Runs context.alww on value with alwn raised for the call. avde(1) marks the formula around
	/// the call and is cleared afterwards, unless avdh() holds.
	/// </summary>
	internal Cursor2 Evaluate(EvalContext3 context, FormulaValue2 value, bool option)
	{
		if (!this.avdh())
		{
			this.avde((byte)1);
		}
		context.alwn = true;
		Cursor2 result = context.alww(this, value, option);
		context.alwn = false;
		if (result == null)
		{
			return null;
		}
		result.loz(true);
		if (!this.avdh())
		{
			this.avde((byte)0);
		}
		// When the context's area alwr is a single cell (cblm), the cursor is returned as is.
		// Otherwise, depending on the result kind (moe, mof, mog) and the area's cbln and cblq
		// checks, it is turned into a context-bound array range view through pcu.
		if (context.alwr.cblm())
		{
			return result;
		}
		if (result.moe())
		{
			return ((ArrayRangeView2)result).pcu(context);
		}
		if (result.mof())
		{
			if (!context.alwr.cbln())
			{
				return ((ArrayRangeView2)result).pcu(context);
			}
		}
		else if (result.mog() && !context.alwr.cblq())
		{
			return ((ArrayRangeView2)result).pcu(context);
		}
		return result;
	}

	/// <summary>
	/// Writes an array result into the cells. Type 2 skips storing entirely. Otherwise an entry is
	/// registered under the anchor's cell key, and the worksheet walk visits the area with an
	/// ArrayEvaluationTask. The key is then released with abaj, and the anchor takes the element at
	/// its offset in the area. With an explicit target, only that cell gets its element.
	/// </summary>
	internal void StoreResult(EvalContext3 context, Cursor2 result, FormulaCell target)
	{
		if (this.GetArrayType() == 2)
		{
			return;
		}
		long key = Cell.cbjy(context.alwt, this.avdb, this.avdc);
		RangeEntry entry = new RangeEntry(base.bmuz, result, this.GetArrayType() != 0);
		CalcState state = context.alwv;
		state.abai((object)key, entry);
		if (target == null)
		{
			// aazr is switched to aazk for the walk and restored in finally even on failure; aazl
			// is restored only when the walk throws, before the exception is rethrown.
			int savedMode = state.aazr;
			state.aazr = state.aazk;
			int savedLevel = state.aazl;
			try
			{
				context.alwh.cbmz(base.bmuz, context.adrq, context.adrr, new ArrayEvaluationTask(context, key, entry), false, false);
				((ArgumentBase)entry.Filter).moa(true);
				state.abaj((object)key);
			}
			catch
			{
				state.aazl = savedLevel;
				throw;
			}
			finally
			{
				entry.Reset();
				state.aazr = savedMode;
			}
			if (this.avdi() != 2)
			{
				// The element index is the anchor's offset inside the area; for example, anchor
				// (6,2) in an area starting at (5,2) reads element (1,0).
				this.avds(ArrayFormulaHelpers.bqoc(result, this.avdb - base.bmuz.StartRow, this.avdc - base.bmuz.StartColumn), context);
			}
		}
		else
		{
			target.avds(ArrayFormulaHelpers.bqoc(result, target.avdb - base.bmuz.StartRow, target.avdc - base.bmuz.StartColumn), context);
		}
	}

	/// <summary>
	/// Grows this formula's area by taking in adjacent secondary array formulas that have the same
	/// column span (vertical) or row span (horizontal) and byte-identical tokens, so they are
	/// calculated as one range. The anchor key of each neighbor taken in is collected in keys.
	/// </summary>
	internal ArrayCalcRange ExtendToNeighbors(EvalContext3 context)
	{
		CellArea area = base.bmuz;
		BitFlagSet keys = null;
		CalcState state = context.alwv;
		CellRecord4 probe = new CellRecord4();
		probe.bwab = (short)area.StartColumn;
		ArrayCalcRange existing = null;
		// Walks upward from the cell above the area's first column: its avcy tokens must begin
		// with token kind 1, read as a range, and avde resolves that range's position to the cell
		// that is then checked.
		while (area.StartRow > 0)
		{
			CellRecord4 above = context.alwh.Rows.chom.vyf(area.StartRow - 1, probe, 4);
			if (above != null && above.bwad == ValueKind5.Formula)
			{
				FormulaCell cell = (FormulaCell)above.bwae;
				FormulaTokenReader reader = context.alxc();
				reader.WriteBytes(cell.avcy, 0, -1);
				if (reader.PeekToken() == 1)
				{
					CellRange range = reader.ReadRange();
					cell = cell.avde(context.alwh, range.wtb(), range.wtc());
					if (cell != null && cell.IsSecondary())
					{
						ArrayFormula neighbor = (ArrayFormula)cell;
						if (neighbor.bmuz.StartColumn == base.bmuz.StartColumn && neighbor.bmuz.EndColumn == base.bmuz.EndColumn && ArrayUtil.BytesEqual(this.formulaData, neighbor.GetData()))
						{
							long key = Cell.cbjy(context.alwt, neighbor.avdb, neighbor.avdc);
							if (keys == null)
							{
								keys = new BitFlagSet(4);
								area = CellArea.cblr(area);
							}
							keys.bgfz(key);
							bool extended = false;
							// abai with only a key looks up a range already registered for that
							// neighbor; when one is found, the area also takes in that range's
							// rows.
							AreaContext found = state.abai((object)key);
							if (found != null)
							{
								existing = (ArrayCalcRange)found;
								if (area.StartRow > found.Area.StartRow)
								{
									area.StartRow = found.Area.StartRow;
									extended = true;
								}
								if (area.EndRow < found.Area.EndRow)
								{
									area.EndRow = found.Area.EndRow;
								}
							}
							if (area.StartRow > neighbor.bmuz.StartRow)
							{
								area.StartRow = neighbor.bmuz.StartRow;
								extended = true;
							}
							if (area.EndRow < neighbor.bmuz.EndRow)
							{
								area.EndRow = neighbor.bmuz.EndRow;
							}
							// The upward walk goes on only while the start row keeps moving up;
							// otherwise nothing new lies above and the loop stops.
							if (extended)
							{
								continue;
							}
						}
					}
				}
			}
			break;
		}
		CellRecord4 below;
		// The downward walk mirrors the upward one at the end row and stops at abay(). Here the
		// cell below is cast directly, without resolving a range token.
		while (area.EndRow < state.abay() && (below = context.alwh.Rows.chom.vyf(area.EndRow + 1, probe, 4)) != null && below.bwad == ValueKind5.Formula && ((FormulaCell)below.bwae).IsSecondary())
		{
			ArrayFormula neighbor = (ArrayFormula)below.bwae;
			if (neighbor.bmuz.StartColumn != base.bmuz.StartColumn || neighbor.bmuz.EndColumn != base.bmuz.EndColumn || !ArrayUtil.BytesEqual(this.formulaData, neighbor.GetData()))
			{
				break;
			}
			long key = Cell.cbjy(context.alwt, neighbor.avdb, neighbor.avdc);
			if (keys == null)
			{
				keys = new BitFlagSet(4);
				area = CellArea.cblr(area);
			}
			keys.bgfz(key);
			bool extended = false;
			AreaContext found = state.abai((object)key);
			if (found != null)
			{
				existing = (ArrayCalcRange)found;
				if (area.StartRow > found.Area.StartRow)
				{
					area.StartRow = found.Area.StartRow;
				}
				if (area.EndRow < found.Area.EndRow)
				{
					area.EndRow = found.Area.EndRow;
					extended = true;
				}
			}
			if (area.StartRow > neighbor.bmuz.StartRow)
			{
				area.StartRow = neighbor.bmuz.StartRow;
			}
			if (area.EndRow < neighbor.bmuz.EndRow)
			{
				area.EndRow = neighbor.bmuz.EndRow;
				extended = true;
			}
			if (!extended)
			{
				break;
			}
		}
		// The row direction is tried only when no vertical neighbor was found, so one call grows
		// the area in one direction only.
		if (keys == null)
		{
			TreeNode row = context.alwh.Rows.chom.vyf(this.avdb);
			if (row != null)
			{
				while (area.StartColumn > 0)
				{
					int index = row.oni(area.StartColumn - 1);
					if (index < 0 || row.GetColumn(index) != ValueKind5.Formula)
					{
						break;
					}
					FormulaCell cell = (FormulaCell)row.GetItem(index);
					FormulaTokenReader reader = context.alxc();
					reader.WriteBytes(cell.avcy, 0, -1);
					if (reader.PeekToken() != 1)
					{
						break;
					}
					CellRange range = reader.ReadRange();
					cell = cell.avde(context.alwh, range.wtb(), range.wtc());
					if (cell == null || !cell.IsSecondary())
					{
						break;
					}
					ArrayFormula neighbor = (ArrayFormula)cell;
					if (neighbor.bmuz.StartRow != base.bmuz.StartRow || neighbor.bmuz.EndRow != base.bmuz.EndRow || !ArrayUtil.BytesEqual(this.formulaData, neighbor.GetData()))
					{
						break;
					}
					long key = Cell.cbjy(context.alwt, neighbor.avdb, neighbor.avdc);
					if (keys == null)
					{
						keys = new BitFlagSet(4);
						area = CellArea.cblr(area);
					}
					keys.bgfz(key);
					bool extended = false;
					AreaContext found = state.abai((object)key);
					if (found != null)
					{
						existing = (ArrayCalcRange)found;
						if (area.StartColumn > found.Area.StartColumn)
						{
							area.StartColumn = found.Area.StartColumn;
							extended = true;
						}
						if (area.EndColumn < found.Area.EndColumn)
						{
							area.EndColumn = found.Area.EndColumn;
						}
					}
					if (area.StartColumn > neighbor.bmuz.StartColumn)
					{
						area.StartColumn = neighbor.bmuz.StartColumn;
						extended = true;
					}
					if (area.EndColumn < neighbor.bmuz.EndColumn)
					{
						area.EndColumn = neighbor.bmuz.EndColumn;
					}
					if (!extended)
					{
						break;
					}
				}
				int next;
				// Rightward walk, mirroring the leftward one at the end column.
				while (area.EndColumn < state.abay() && (next = row.oni(area.EndColumn + 1)) >= 0 && row.GetColumn(next) == ValueKind5.Formula)
				{
					FormulaCell cell = (FormulaCell)row.GetItem(next);
					if (!cell.IsSecondary())
					{
						break;
					}
					ArrayFormula neighbor = (ArrayFormula)cell;
					if (neighbor.bmuz.StartRow != base.bmuz.StartRow || neighbor.bmuz.EndRow != base.bmuz.EndRow || !ArrayUtil.BytesEqual(this.formulaData, neighbor.GetData()))
					{
						break;
					}
					long key = Cell.cbjy(context.alwt, neighbor.avdb, neighbor.avdc);
					if (keys == null)
					{
						keys = new BitFlagSet(4);
						area = CellArea.cblr(area);
					}
					keys.bgfz(key);
					bool extended = false;
					AreaContext found = state.abai((object)key);
					if (found != null)
					{
						existing = (ArrayCalcRange)found;
						if (area.StartColumn > found.Area.StartColumn)
						{
							area.StartColumn = found.Area.StartColumn;
						}
						if (area.EndColumn < found.Area.EndColumn)
						{
							area.EndColumn = found.Area.EndColumn;
							extended = true;
						}
					}
					if (area.StartColumn > neighbor.bmuz.StartColumn)
					{
						area.StartColumn = neighbor.bmuz.StartColumn;
					}
					if (area.EndColumn < neighbor.bmuz.EndColumn)
					{
						area.EndColumn = neighbor.bmuz.EndColumn;
						extended = true;
					}
					if (!extended)
					{
						break;
					}
				}
			}
		}
		// The grown area becomes the context's target area before alww() runs.
		context.alwr = area;
		context.alww();
		// existing is set only after keys was created, so keys is never null here. The merged
		// range is stored under the anchor key and under every collected key.
		if (existing != null)
		{
			ArrayCalcRange merged = new ArrayCalcRange(context, area, existing);
			state.abaj((object)Cell.cbjy(context.alwt, this.avdb, this.avdc), merged);
			for (int i = keys.bgfz() - 1; i > -1; i--)
			{
				state.abaj((object)keys[i], merged);
			}
			return merged;
		}
		// A fresh range parses the tokens once, falls back to the error value agrx on a null
		// parse, and records the anchor row and column in befw and befx.
		FormulaValue2 value = FormulaParser.tqz((EvalContext2)context, this.formulaData, 0, -1, false);
		if (value == null)
		{
			value = ErrorValue.agrx;
		}
		ArrayCalcRange created = new ArrayCalcRange(context, area, value);
		created.befw = context.adrq;
		created.befx = context.adrr;
		state.abai((object)Cell.cbjy(context.alwt, this.avdb, this.avdc), created);
		if (keys != null)
		{
			for (int i = keys.bgfz() - 1; i > -1; i--)
			{
				state.abai((object)keys[i], created);
			}
		}
		return created;
	}

	/// <summary>
	/// First pass of an array calculation: it marks the formula with avde(2), binds the context to
	/// this formula and its anchor, and evaluates the tokens. It returns a Cursor2 when the state's
	/// abbb() holds, and otherwise a long packed by ExpressionBase2 and read back by ajor and ajos.
	/// A null return means nothing is left to resize, for example when the result matched the
	/// current area and was written here.
	/// </summary>
	internal object Calculate(EvalContext3 context, FormulaTokenReader reader)
	{
		this.avde((byte)2);
		context.adro = this;
		context.adrq = this.avdb;
		context.adrr = this.avdc;
		reader.WriteBytes(this.formulaData, 0, -1);
		bool traceStarted = false;
		CalcState state = context.alwv;
		var trace = state.aazm.cbjm;
		// traceStarted records whether this call switched tracing on, so only then does the method
		// switch it off again.
		if (trace.bjrv() && context.alwz())
		{
			trace.bjrt(true);
			traceStarted = true;
		}
		StringBuilder log = null;
		if (traceStarted || trace.bjrx())
		{
			log = context.alxd(this);
			context.alww(log.ToString());
		}
		FormulaValue2 value = context.alww(reader, false, false);
		// Empty or nqk() value: a single-cell area returns null, and stores a numeric zero when
		// abbb holds. A larger area logs a mismatch as if the result were 1x1 and returns either
		// an error reference or a fixed long value.
		if (value == null || value.nqk())
		{
			if (base.bmuz.cblm())
			{
				if (state.abbb())
				{
					this.avcz = ValueKind5.Numeric;
					this.avda = WorkbookConstants.BoxedZeroDouble;
				}
				if (traceStarted)
				{
					trace.bjrt(false);
				}
				return null;
			}
			if (traceStarted || trace.bjrx())
			{
				this.AppendSpillMismatch(context, 1, 1, log);
				if (traceStarted)
				{
					trace.bjrt(false);
				}
			}
			if (state.abbb())
			{
				return new ArrayReference(ErrorValue.agsc, ValueKind6.Array, ValueKind4.Function, false);
			}
			return 4294967297L;
		}
		context.alwn = true;
		context.alwk = true;
		context.alwr = (base.bmuz.cblm() ? base.bmuz : CellArea.cblm(this.avdb, this.avdc));
		Cursor2 result = null;
		int rows;
		int columns;
		if (state.abbb())
		{
			result = this.Evaluate(context, value, false);
			if (result == null)
			{
				return null;
			}
			rows = result.mob();
			columns = result.moc();
			// A result that would run past row 1048575 or column 16383 from the anchor collapses
			// to a 1x1 agsd error, and the type becomes 2. Example: anchor row 1048570 with 10
			// result rows would end at 1048579.
			if (this.avdb + rows - 1 > 1048575 || this.avdc + columns - 1 > 16383)
			{
				this.SetArrayType(2);
				rows = 1;
				columns = 1;
				result = new ArrayReference(ErrorValue.agsd, result.lpg(), result.loz(), false);
			}
		}
		else
		{
			// Without abbb only the result size is computed; a size of zero visits the area with a
			// CellStyleModifier(2) and returns null.
			long size = context.alww(value, ArrayFormulaHelpers.bqoc(ValueKind6.Array) | ValueKind6.Scalar);
			if (size == 0)
			{
				context.alwh.cbmz(base.bmuz, base.bmuz.StartRow, base.bmuz.StartColumn, new CellStyleModifier(2), false, false);
				return null;
			}
			rows = ExpressionBase2.ajor(size);
			columns = ExpressionBase2.ajos(size);
			if (this.avdb + rows - 1 > 1048575 || this.avdc + columns - 1 > 16383)
			{
				this.SetArrayType(2);
				this.avdk(ErrorValue.agsd, context);
				rows = 1;
				columns = 1;
			}
		}
		context.alwn = false;
		if (traceStarted || trace.bjrx())
		{
			this.AppendSpillMismatch(context, columns, rows, log);
		}
		// When the result has the same size as the current area, no resize is needed. If abbb
		// holds, the value is written now: through avds for one cell, or through StoreResult for a
		// larger area.
		if (base.bmuz.cblr() == rows && base.bmuz.cbls() == columns)
		{
			context.alwr = base.bmuz;
			if (state.abbb())
			{
				if (rows == 1 && columns == 1)
				{
					if (traceStarted || trace.bjrx())
					{
						log.Append(StringTable.xjd(-301440321));
						if (trace.bjrq != null)
						{
							this.avds(context.alww(result.loz(0, 0), false), context);
							this.avde(context, log);
						}
						else
						{
							// Without a comparison workbook (bjrq), the previous type and value
							// are captured before assignment so that avde can log them next to the
							// new value.
							ValueKind5 previousType = this.avcz;
							object previousValue = this.avda;
							this.avds(context.alww(result.loz(0, 0), false), context);
							this.avde(context, previousType, previousValue, log);
						}
					}
					else
					{
						this.avds(context.alww(result.loz(0, 0), false), context);
					}
				}
				else
				{
					this.StoreResult(context, result, null);
				}
			}
			if (traceStarted)
			{
				trace.bjrt(false);
			}
			return null;
		}
		// A multi-cell result from a cell for which abak holds is checked against each table. If
		// any table's cidk rejects the result's bottom-right cell, the result collapses to a 1x1
		// agsd error with type 2.
		if ((rows > 1 || columns > 1) && state.abak(context.alwt, this.avdb, this.avdc))
		{
			foreach (ListObject listObject in context.adrp.ListObjects)
			{
				if (!listObject.cidk(this.avdb + rows - 1, this.avdc + columns - 1, true))
				{
					this.SetArrayType(2);
					this.avdk(ErrorValue.agsd, context);
					rows = 1;
					columns = 1;
					if (state.abbb())
					{
						result = new ArrayReference(ErrorValue.agsd, result.lpg(), result.loz(), false);
					}
					break;
				}
			}
		}
		if (traceStarted)
		{
			trace.bjrt(false);
		}
		if (state.abbb())
		{
			return result;
		}
		return ExpressionBase2.ajor(rows, columns);
	}

	/// <summary>
	/// Logs the area against the result size, only when they differ. Columns come before rows here,
	/// and both callers pass them in that order. With a comparison workbook bjrq, the area of the
	/// primary array formula at the same cell there is used. If there is none, a different message
	/// is logged instead.
	/// </summary>
	private void AppendSpillMismatch(EvalContext3 context, int columns, int rows, StringBuilder log)
	{
		CellArea area = base.bmuz;
		if (context.alwv.aazm.cbjm.bjrq != null)
		{
			CellRecord4 record = new CellRecord4((int)this.avdc);
			record = context.alwv.aazm.cbjm.bjrq.Worksheets[context.alwt].Cells.Rows.chom.vyf(this.avdb, record, 4);
			if (record != null && record.bwad == ValueKind5.Formula && ((FormulaCell)record.bwae).IsPrimary())
			{
				area = ((ArrayFormula)record.bwae).bmuz;
			}
			else
			{
				log.Append(StringTable.xjd(-301440340));
				context.alww(log.ToString());
				return;
			}
		}
		// Example: an area of two rows and two columns at the top-left corner with a 3-row,
		// 1-column result names A1:B2, then A1:A3.
		if (area.cblr() != rows || area.cbls() != columns)
		{
			log.Append(StringTable.xjd(-301440288));
			string startName = CellsHelper.CellIndexToName(area.StartRow, area.StartColumn);
			log.Append(startName);
			if (!area.cblm())
			{
				log.Append(':');
				CellsHelper.cbpb(log, area.EndRow, area.EndColumn);
			}
			log.Append(StringTable.xjd(-301440309));
			log.Append(startName);
			if (columns != 1 || rows != 1)
			{
				log.Append(':');
				CellsHelper.cbpb(log, area.StartRow + rows - 1, area.StartColumn + columns - 1);
			}
			log.Append(']');
			context.alww(log.ToString());
		}
	}

	/// <summary>
	/// Second pass: resizes the area to the result size at the anchor. If the strips beyond the
	/// current area hold any value under CellValueFilter, the target shrinks to the anchor cell and
	/// the type becomes 2 with an agsd error; otherwise the type becomes 1. Added cells receive the
	/// avcy tokens through cbjy, and cells dropping out are set to Null.
	/// </summary>
	internal void ApplyResult(EvalContext3 context, object result)
	{
		int rows;
		int columns;
		if (context.alwv.abbb())
		{
			Cursor2 cursor = (Cursor2)result;
			rows = cursor.mob();
			columns = cursor.moc();
		}
		else
		{
			long size = (long)result;
			rows = ExpressionBase2.ajor(size);
			columns = ExpressionBase2.ajos(size);
		}
		CellArea target = CellArea.CreateCellArea(this.avdb, this.avdc, this.avdb + rows - 1, this.avdc + columns - 1);
		bool cellFlag = this.avdl();
		bool fits = true;
		CellValueFilter filter = new CellValueFilter(false);
		// Extra rows are checked first, from the anchor column to the target's end column, then
		// the columns to the right of the current rows. Example: area (2,1)-(3,1) with a 3x2
		// result checks row 4 in columns 1-2, then rows 2-3 in column 2.
		if (base.bmuz.EndRow < target.EndRow)
		{
			if (context.alwh.cbmz(CellArea.CreateCellArea(base.bmuz.EndRow + 1, this.avdc, target.EndRow, target.EndColumn), filter, false, true) != null)
			{
				fits = false;
				target = CellArea.cblm(this.avdb, this.avdc);
			}
			else if (base.bmuz.EndColumn < target.EndColumn && context.alwh.cbmz(CellArea.CreateCellArea(this.avdb, base.bmuz.EndColumn + 1, base.bmuz.EndRow, target.EndColumn), filter, false, true) != null)
			{
				fits = false;
				target = CellArea.cblm(this.avdb, this.avdc);
			}
		}
		else if (base.bmuz.EndColumn < target.EndColumn && context.alwh.cbmz(CellArea.CreateCellArea(this.avdb, base.bmuz.EndColumn + 1, target.EndRow, target.EndColumn), filter, false, true) != null)
		{
			fits = false;
			target = CellArea.cblm(this.avdb, this.avdc);
		}
		// New rows are filled across every target column, with a fast path when the target has one
		// column (cblq). When shrinking, the rows past the target are cleared and EndRow is
		// lowered at once.
		if (base.bmuz.EndRow < target.EndRow)
		{
			RowCollection rowCollection = context.alwh.Rows;
			if (target.cblq())
			{
				for (int rowIndex = base.bmuz.EndRow + 1; rowIndex <= target.EndRow; rowIndex++)
				{
					rowCollection.chos(rowIndex, false, true, false).chnw(this.avdc, false, true).cbjy(this.avcy, true, cellFlag, (object)null);
				}
			}
			else
			{
				for (int rowIndex = base.bmuz.EndRow + 1; rowIndex <= target.EndRow; rowIndex++)
				{
					Row row = rowCollection.chos(rowIndex, false, true, false);
					for (int columnIndex = this.avdc; columnIndex <= target.EndColumn; columnIndex++)
					{
						row.chnw(columnIndex, false, true).cbjy(this.avcy, true, cellFlag, (object)null);
					}
				}
			}
		}
		else if (base.bmuz.EndRow > target.EndRow)
		{
			RowCollection rowCollection = context.alwh.Rows;
			if (base.bmuz.cblq())
			{
				for (int rowIndex = target.EndRow + 1; rowIndex <= base.bmuz.EndRow; rowIndex++)
				{
					rowCollection.chos(rowIndex, false, true, false).chnw(this.avdc, false, true).sne(ValueKind5.Null, (object)null, true);
				}
			}
			else
			{
				for (int rowIndex = target.EndRow + 1; rowIndex <= base.bmuz.EndRow; rowIndex++)
				{
					Row row = rowCollection.chos(rowIndex, false, true, false);
					for (int columnIndex = this.avdc; columnIndex <= base.bmuz.EndColumn; columnIndex++)
					{
						row.chnw(columnIndex, false, true).sne(ValueKind5.Null, (object)null, true);
					}
				}
			}
			base.bmuz.EndRow = target.EndRow;
		}
		// The column pass covers only rows from the anchor to the current EndRow, which excludes
		// rows added above, so no cell is written twice. A difference of exactly one column
		// touches just that column.
		if (base.bmuz.EndColumn < target.EndColumn)
		{
			RowCollection rowCollection = context.alwh.Rows;
			if (base.bmuz.EndColumn + 1 == target.EndColumn)
			{
				for (int rowIndex = this.avdb; rowIndex <= base.bmuz.EndRow; rowIndex++)
				{
					rowCollection.chos(rowIndex, false, true, false).chnw(target.EndColumn, false, true).cbjy(this.avcy, true, cellFlag, (object)null);
				}
			}
			else
			{
				for (int rowIndex = this.avdb; rowIndex <= base.bmuz.EndRow; rowIndex++)
				{
					Row row = rowCollection.chos(rowIndex, false, true, false);
					for (int columnIndex = base.bmuz.EndColumn + 1; columnIndex <= target.EndColumn; columnIndex++)
					{
						row.chnw(columnIndex, false, true).cbjy(this.avcy, true, cellFlag, (object)null);
					}
				}
			}
		}
		else if (base.bmuz.EndColumn > target.EndColumn)
		{
			RowCollection rowCollection = context.alwh.Rows;
			if (base.bmuz.EndColumn == target.EndColumn + 1)
			{
				for (int rowIndex = this.avdb; rowIndex <= base.bmuz.EndRow; rowIndex++)
				{
					rowCollection.chos(rowIndex, false, true, false).chnw(base.bmuz.EndColumn, false, true).sne(ValueKind5.Null, (object)null, true);
				}
			}
			else
			{
				for (int rowIndex = this.avdb; rowIndex <= base.bmuz.EndRow; rowIndex++)
				{
					Row row = rowCollection.chos(rowIndex, false, true, false);
					for (int columnIndex = target.EndColumn + 1; columnIndex <= base.bmuz.EndColumn; columnIndex++)
					{
						row.chnw(columnIndex, false, true).sne(ValueKind5.Null, (object)null, true);
					}
				}
			}
		}
		// A failed spill has already cleared the cells beyond the anchor above, so the area
		// becomes the single anchor cell.
		if (!fits)
		{
			this.SetArrayType(2);
			this.avdk(ErrorValue.agsd, context);
			base.bmuz = target;
		}
		else
		{
			this.SetArrayType(1);
			if (context.alwv.abbb())
			{
				base.bmuz = target;
				context.adro = this;
				context.adrq = this.avdb;
				context.adrr = this.avdc;
				context.alwr = target;
				Cursor2 arrayResult = (Cursor2)result;
				if (target.cblm())
				{
					this.avds(context.alww(arrayResult.loz(0, 0), false), context);
				}
				else
				{
					this.StoreResult(context, arrayResult, null);
				}
			}
			else if (context.alwv.aayr && this.avdi() == 2 && (base.bmuz.EndRow != target.EndRow || base.bmuz.EndColumn != target.EndColumn))
			{
				base.bmuz = target;
				this.avde((byte)0);
				if (context.alwp && context.alwh.cbmg.beez != null)
				{
					context.alwh.cbmg.beez.bbmp(target, (BitFlagSet)null);
				}
			}
			else
			{
				base.bmuz = target;
			}
		}
	}

	/// <summary>
	/// Resets the area to the anchor cell. Every formula cell in the area except the first one
	/// found is overwritten with an empty record, and its level is passed to befj. When the area
	/// has no rows, or befb is below 1, only the area bounds are reset.
	/// </summary>
	internal void TrimEmptyCells(Cells cells)
	{
		CellCollection collection = cells.cbnh();
		IPositionCursor rowCursor = collection.oni(base.bmuz.StartRow, base.bmuz.EndRow, false);
		if (rowCursor == null)
		{
			base.bmuz.EndRow = this.avdb;
			base.bmuz.EndColumn = this.avdc;
			return;
		}
		BlockRange blocks = cells.cbmg;
		if (blocks.befb < 1)
		{
			base.bmuz.EndRow = this.avdb;
			base.bmuz.EndColumn = this.avdc;
			return;
		}
		bool first = true;
		CellRecord4 empty = new CellRecord4();
		int index;
		while ((index = rowCursor.Position()) >= 0)
		{
			TreeNode row = collection.ong(index, true);
			IPositionCursor columnCursor = row.oni(base.bmuz.StartColumn, base.bmuz.EndColumn, false);
			if (columnCursor == null)
			{
				continue;
			}
			while ((index = columnCursor.Position()) >= 0)
			{
				if (row.GetColumn(index) != ValueKind5.Formula)
				{
					continue;
				}
				if (first)
				{
					first = false;
					continue;
				}
				// The level is read before SetValue replaces the cell.
				blocks.befj(row.GetLevel(index));
				row.SetValue(index, empty);
			}
			// Called once for each row visited, after its cells are processed.
			row.Matches(-1, -1, 0);
		}
		base.bmuz.EndRow = this.avdb;
		base.bmuz.EndColumn = this.avdc;
	}
}
