/*
 * Loads cell values into a worksheet's Cells row by row, applying a load data filter and an
 * optional LightCellsDataHandler that can reject whole sheets, rows or single cells. After
 * AttachCells, each row opens with MoveToRow, each cell with StartCell followed by one Set* method
 * that ends in CommitCell, and MoveToRow first writes back the previous row through CommitRow. A
 * row is assembled in RowBlock, taken from rowBuffer and seeded from any row already stored in
 * cellCollection. NeedsRowFlush marks whether an open row still has to be written, and maxColumn
 * records the widest kept column for EndRow.
 */
using System;

namespace Aspose.Cells
{
	internal abstract class CellReader
	{
		/// <summary>
		/// Reused for every row not yet stored; MoveToRow assigns it to CurrentRow, and AttachCells
		/// resets it with yyk(0, cells).
		/// </summary>
		internal readonly BorderStyles rowTemplate = new BorderStyles();

		internal readonly bool UseLightCells;

		[FieldFlag]
		internal readonly LightCellsDataHandler LightCellsHandler;

		/// <summary>
		/// When set and no handler is used, CommitCell drops cells whose style matches the row or
		/// column default, and CommitRow skips inserting empty rows that pass CurrentRow.yyk.
		/// </summary>
		private readonly bool dropDefaultCells;

		/// <summary>
		/// Same list as worksheets.cjbz, either reused or newly created and stored there by the
		/// constructor.
		/// </summary>
		private readonly IItemCollection sharedStrings;

		[FieldFlag]
		private readonly WorksheetCollection worksheets;

		/// <summary>
		/// Scratch record whose bwab is set to a column before each lookup; the copying constructor
		/// shares this instance.
		/// </summary>
		protected readonly CellRecord4 cellKey;

		[FieldFlag]
		internal Cells TargetCells;

		internal bool AllowBlank;

		internal bool AllowString;

		internal bool AllowNumeric;

		internal bool AllowBool;

		internal bool AllowError;

		internal bool AllowValue;

		internal bool AllowFormula;

		internal bool SheetSkipped;

		/// <summary>
		/// False only while a row is open and unwritten; CommitRow writes the row only then.
		/// </summary>
		internal bool NeedsRowFlush;

		internal BorderStyles CurrentRow;

		internal TreeNode RowBlock;

		[FieldFlag]
		internal CellRecord4 CurrentCell;

		[FieldFlag]
		private CellCollection cellCollection;

		private RowBuffer rowBuffer;

		private TreeNode storedRow;

		private Row lightRow;

		/// <summary>
		/// Negative when the row was not found, encoding the insert position as -rowIndex-1, so -3
		/// means insert at 2; also passed back as a search hint.
		/// </summary>
		private int rowIndex = -1;

		/// <summary>
		/// Slot of the current cell in RowBlock; reset to -1 for each row and reused as a search
		/// hint.
		/// </summary>
		private int cellIndex = -1;

		private int maxColumn = -1;

		[FieldFlag]
		private RowCollection rows;

		/// <summary>
		/// Called by CloneDrawing and ReplaceDrawing twice: once at the target cell's position,
		/// then again at the restored position.
		/// </summary>
		protected abstract void ProcessBytes(byte[] data, int row, int column);

		/// <summary>
		/// Existing shared strings are reused unless a handler is supplied; default cells are kept.
		/// </summary>
		protected CellReader(WorksheetCollection worksheets, LoadOptions options)
			: this(worksheets, options, options == null || options.LightCellsDataHandler == null, false)
		{
		}

		/// <summary>
		/// Filter flags and per-sheet state stay at their defaults until AttachCells sets them.
		/// </summary>
		protected CellReader(CellReader source)
		{
			UseLightCells = source.UseLightCells;
			LightCellsHandler = source.LightCellsHandler;
			sharedStrings = source.sharedStrings;
			worksheets = source.worksheets;
			cellKey = source.cellKey;
			dropDefaultCells = source.dropDefaultCells;
		}

		protected CellReader(WorksheetCollection worksheets, LoadOptions options, bool useExistingStrings, bool dropDefaultCells)
		{
			this.dropDefaultCells = dropDefaultCells;
			cellKey = new CellRecord4();
			this.worksheets = worksheets;
			// With no options, every filter flag except AllowValue is set to true.
			if (options == null)
			{
				LightCellsHandler = null;
				UseLightCells = false;
				AllowBlank = (AllowString = (AllowNumeric = (AllowBool = (AllowError = (AllowFormula = true)))));
				sharedStrings = worksheets.cjbz;
				return;
			}
			LightCellsHandler = options.LightCellsDataHandler;
			UseLightCells = LightCellsHandler != null;
			if (useExistingStrings)
			{
				sharedStrings = worksheets.cjbz;
			}
			else
			{
				// The new list replaces worksheets.cjbz, so FlushToCollection and later readers
				// see it.
				sharedStrings = new RecordList2();
				worksheets.cjbz = sharedStrings;
			}
			LoadDataFilterOptions loadDataFilterOptions = options.LoadFilter.LoadDataFilterOptions;
			AllowFormula = ((loadDataFilterOptions & LoadDataFilterOptions.Formula) != 0);
			AllowBlank = ((loadDataFilterOptions & LoadDataFilterOptions.CellBlank) != 0);
			AllowString = ((loadDataFilterOptions & LoadDataFilterOptions.CellString) != 0);
			AllowNumeric = ((loadDataFilterOptions & LoadDataFilterOptions.CellNumeric) != 0);
			AllowBool = ((loadDataFilterOptions & LoadDataFilterOptions.CellBool) != 0);
			AllowError = ((loadDataFilterOptions & LoadDataFilterOptions.CellError) != 0);
			AllowValue = ((loadDataFilterOptions & LoadDataFilterOptions.CellValue) != 0);
		}

		/// <summary>
		/// Does nothing when the list is empty; otherwise builds its index and hands it to
		/// worksheets.cjef.
		/// </summary>
		internal void FlushToCollection()
		{
			if (!sharedStrings.IsEmpty())
			{
				worksheets.cjef(((RecordList2)sharedStrings).BuildIndex());
			}
		}

		/// <summary>
		/// Merges the built row block into the stored row node; overridable by subclasses.
		/// </summary>
		protected virtual void CopyBlock(TreeNode source, TreeNode target)
		{
			target.Attach(source, 2);
		}

		/// <summary>
		/// Resets all per-sheet state. AllowFormula is not touched here, and NeedsRowFlush is set
		/// so the first MoveToRow writes no row.
		/// </summary>
		internal virtual void AttachCells(Cells cells, LoadDataFilterOptions filter)
		{
			TargetCells = cells;
			rows = cells.Rows;
			cellCollection = cells.cbnh();
			rowBuffer = new RowBuffer(1, 32, sharedStrings, cells.cbmg);
			RowBlock = null;
			lightRow = null;
			rowTemplate.yyk(0, cells);
			rowIndex = (cellIndex = (maxColumn = -1));
			AllowBlank = (filter & LoadDataFilterOptions.CellBlank) != 0;
			AllowString = (filter & LoadDataFilterOptions.CellString) != 0;
			AllowNumeric = (filter & LoadDataFilterOptions.CellNumeric) != 0;
			AllowBool = (filter & LoadDataFilterOptions.CellBool) != 0;
			AllowError = (filter & LoadDataFilterOptions.CellError) != 0;
			AllowValue = (filter & LoadDataFilterOptions.CellValue) != 0;
			SheetSkipped = false;
			NeedsRowFlush = true;
		}

		internal void EndRow()
		{
			cellCollection.ong(-10, 0, 0, 0);
			TargetCells.cbna();
			TargetCells.cbmz((short)maxColumn);
		}

		/// <summary>
		/// A row rejected by the handler leaves NeedsRowFlush true, so the next CommitRow writes
		/// nothing for it.
		/// </summary>
		internal virtual bool MoveToRow(int row)
		{
			CommitRow();
			if (UseLightCells && !LightCellsHandler.StartRow(row))
			{
				NeedsRowFlush = true;
				return false;
			}
			CurrentRow = rowTemplate;
			// yyf holds the row number that PrepareRow searches for.
			CurrentRow.yyf = row;
			return PrepareRow();
		}

		protected bool PrepareRow()
		{
			if (storedRow != null)
			{
				storedRow.Matches(0, 0, CurrentRow.yyf);
			}
			rowBuffer.InsertAt(-1);
			rowIndex = cellCollection.FindPositionInRange(CurrentRow.yyf, rowIndex);
			if (rowIndex > -1)
			{
				// An existing row supplies its own key, and its cells are gathered into a block
				// with room for at least 32 cells, so 50 cells give 50 and 10 give 32.
				storedRow = cellCollection.ong(rowIndex, true);
				CurrentRow = storedRow.ResolveKey(new BorderStyles(), 31);
				int count = storedRow.GetSize();
				if (count > 0)
				{
					RowBlock = rowBuffer.ong(rowBuffer.ong(-1, CurrentRow, Math.Max(32, count)), true);
					RowBlock.Gather(-1, storedRow, -1, count, 2);
				}
				else
				{
					RowBlock = rowBuffer.ong(rowBuffer.ong(-1, CurrentRow, 32), true);
				}
			}
			else
			{
				RowBlock = rowBuffer.ong(rowBuffer.ong(-1, CurrentRow, 32), true);
			}
			cellIndex = -1;
			if (UseLightCells)
			{
				lightRow = new Row(TargetCells, rows, RowBlock, inserted: false);
				if (!LightCellsHandler.ProcessRow(lightRow))
				{
					// A rejected row that was already stored is removed from the collection.
					if (rowIndex > -1)
					{
						cellCollection.RemoveRange(rowIndex, 1);
					}
					return false;
				}
			}
			NeedsRowFlush = false;
			return true;
		}

		/// <summary>
		/// A new row is inserted at -rowIndex-1 and becomes storedRow; an existing row takes the
		/// new key and the copied block.
		/// </summary>
		internal void CommitRow()
		{
			if (!NeedsRowFlush)
			{
				NeedsRowFlush = true;
				if (rowIndex < 0)
				{
					if (!dropDefaultCells || RowBlock.GetSize() > 0 || !CurrentRow.yyk(TargetCells))
					{
						rowIndex = cellCollection.ong(-rowIndex - 1, RowBlock, 2);
						storedRow = cellCollection.ong(rowIndex, true);
					}
				}
				else
				{
					storedRow.SetKey(CurrentRow, 30);
					CopyBlock(RowBlock, storedRow);
				}
			}
		}

		/// <summary>
		/// Returns false without touching RowBlock when the handler rejects the column; otherwise
		/// finds or inserts the slot and loads CurrentCell from it.
		/// </summary>
		internal bool StartCell(int column)
		{
			cellKey.bwab = (short)column;
			if (UseLightCells && !LightCellsHandler.StartCell(column))
			{
				return false;
			}
			cellIndex = RowBlock.FindPositionInRange(column, cellIndex);
			if (cellIndex < 0)
			{
				cellIndex = RowBlock.AppendValue(-cellIndex - 1, cellKey);
			}
			CurrentCell = RowBlock.ReadValueAt(cellIndex, cellKey, 6);
			return true;
		}

		/// <summary>
		/// Writes CurrentCell into its slot, then removes it again if the handler rejects it or a
		/// default-cell rule matches. Returns false whenever the cell was removed, and only kept
		/// cells raise maxColumn.
		/// </summary>
		internal bool CommitCell()
		{
			RowBlock.WriteValueAt(cellIndex, CurrentCell, 6);
			if (UseLightCells)
			{
				if (!LightCellsHandler.ProcessCell(new Cell(lightRow, cellIndex, CurrentCell, inserted: false)))
				{
					RowBlock.RemoveRange(cellIndex, 1);
					return false;
				}
			}
			else if (dropDefaultCells && CurrentCell.bwag())
			{
				if (CurrentCell.bwac < 0)
				{
					RowBlock.RemoveRange(cellIndex, 1);
					return false;
				}
				// A negative row yyi means the row gives no style to compare with, so the column
				// default from cbnl is used instead.
				if (CurrentRow.yyi < 0)
				{
					if (CurrentCell.bwac == TargetCells.cbnl(CurrentCell.bwab))
					{
						RowBlock.RemoveRange(cellIndex, 1);
						return false;
					}
				}
				else if (CurrentRow.yyi == CurrentCell.bwac)
				{
					RowBlock.RemoveRange(cellIndex, 1);
					return false;
				}
			}
			if (CurrentCell.bwab > maxColumn)
			{
				maxColumn = CurrentCell.bwab;
			}
			return true;
		}

		/// <summary>
		/// Sets the style with an empty value and does not commit.
		/// </summary>
		internal void ResetCellValue(int styleIndex)
		{
			CurrentCell.bwac = styleIndex;
			CurrentCell.bwad = ValueKind5.faq;
			CurrentCell.bwae = null;
		}

		internal virtual void SetCellValue(int styleIndex, ValueKind5 kind, object value)
		{
			CurrentCell.bwac = styleIndex;
			CurrentCell.bwad = kind;
			CurrentCell.bwae = value;
			CommitCell();
		}

		/// <summary>
		/// An index outside 0..Index()-1, such as -1, stores an empty value instead of a string.
		/// </summary>
		internal void SetSharedValue(int styleIndex, int stringIndex)
		{
			CurrentCell.bwac = styleIndex;
			if (stringIndex >= 0 && stringIndex < sharedStrings.Index())
			{
				CurrentCell.bwad = ValueKind5.fax;
				CellText text = sharedStrings.GetItem(stringIndex);
				text.Position++;
				CurrentCell.bwae = text;
			}
			else
			{
				CurrentCell.bwad = ValueKind5.faq;
				CurrentCell.bwae = null;
			}
			CommitCell();
		}

		internal virtual void SetCellString(int styleIndex, string value)
		{
			CurrentCell.bwac = styleIndex;
			CurrentCell.bwad = ValueKind5.fax;
			// If the cell is rejected, the entry returned by Convert is removed again.
			CellText text = sharedStrings.Convert(value);
			CurrentCell.bwae = text;
			if (!CommitCell())
			{
				sharedStrings.Remove(text);
			}
		}

		/// <summary>
		/// Keeps the cell's current style.
		/// </summary>
		internal virtual void SetStringValue(string value)
		{
			CurrentCell.bwad = ValueKind5.fax;
			CellText text = sharedStrings.Convert(value);
			CurrentCell.bwae = text;
			if (!CommitCell())
			{
				sharedStrings.Remove(text);
			}
		}

		/// <summary>
		/// An entry found by Describe has its Position incremented; otherwise Find supplies it.
		/// </summary>
		internal void SetSharedString(int styleIndex, CellText value)
		{
			CurrentCell.bwac = styleIndex;
			CurrentCell.bwad = ValueKind5.fax;
			CellText text = sharedStrings.Describe(value);
			if (text != null)
			{
				text.Position++;
			}
			else
			{
				text = sharedStrings.Find(value);
			}
			CurrentCell.bwae = text;
			if (!CommitCell())
			{
				// This releases the entry found in the shared list, not the passed value.
				sharedStrings.Remove(text);
			}
		}

		/// <summary>
		/// The formula is registered with cbmg.befe before commit, and befj is called on its avcx
		/// if the cell is rejected.
		/// </summary>
		internal void SetCellDrawing(int styleIndex, FormulaCell formula)
		{
			CurrentCell.bwac = styleIndex;
			CurrentCell.bwad = ValueKind5.fay;
			CurrentCell.bwae = formula;
			TargetCells.cbmg.befe(formula);
			if (!CommitCell())
			{
				TargetCells.cbmg.befj(formula.avcx);
			}
		}

		internal void SetDrawing(FormulaCell formula)
		{
			CurrentCell.bwad = ValueKind5.fay;
			CurrentCell.bwae = formula;
			TargetCells.cbmg.befe(formula);
			if (!CommitCell())
			{
				TargetCells.cbmg.befj(formula.avcx);
			}
		}

		/// <summary>
		/// Builds a FormulaCell at the current cell with a copied byte array. With a handler, the
		/// source briefly takes the clone's position and result so ProcessBytes and the handler see
		/// it at this cell. Afterwards its fields are restored and ProcessBytes runs again at its
		/// own position.
		/// </summary>
		internal void CloneDrawing(FormulaCell source, int styleIndex, ValueKind5 kind, object value)
		{
			CurrentCell.bwac = styleIndex;
			FormulaCell clone = new FormulaCell(CurrentRow.yyf, CurrentCell.bwab);
			clone.avcz = kind;
			clone.avda = value;
			CurrentCell.bwad = ValueKind5.fay;
			CurrentCell.bwae = clone;
			TargetCells.cbmg.befe(clone);
			clone.avdd = source.avdd;
			byte[] data = source.avcy;
			byte[] copy = new byte[data.Length];
			Array.Copy(data, copy, data.Length);
			clone.avcy = copy;
			if (UseLightCells)
			{
				int savedRow = source.avdb;
				short savedColumn = source.avdc;
				kind = source.avcz;
				value = source.avda;
				source.avdb = clone.avdb;
				source.avdc = clone.avdc;
				source.avcz = clone.avcz;
				source.avda = clone.avda;
				ProcessBytes(data, clone.avdb, clone.avdc);
				CurrentCell.bwae = source;
				if (CommitCell())
				{
					CurrentCell.bwae = clone;
					// On success the slot is pointed at the clone instead of the source.
					RowBlock.SetValue(cellIndex, CurrentCell);
				}
				else
				{
					TargetCells.cbmg.befj(clone.avcx);
				}
				source.avdb = savedRow;
				source.avdc = savedColumn;
				source.avcz = kind;
				source.avda = value;
				ProcessBytes(data, savedRow, savedColumn);
			}
			else
			{
				CommitCell();
			}
		}

		/// <summary>
		/// Checks RowBlock for the current row, falling back to the stored rows when the column is
		/// absent or another row is asked for. Returns a value only for a fay cell whose formula
		/// reports srt().
		/// </summary>
		internal ArrayFormulaTarget FindDrawing(int row, int column)
		{
			if (row == CurrentRow.yyf)
			{
				int position = RowBlock.LocateIndex(column);
				if (position > -1)
				{
					cellKey.bwab = (short)column;
					CellRecord4 cell = RowBlock.ExchangeValue(position, cellKey);
					if (cell.bwad == ValueKind5.fay && ((FormulaCell)cell.bwae).srt())
					{
						return (ArrayFormulaTarget)cell.bwae;
					}
					return null;
				}
			}
			cellKey.bwab = (short)column;
			CellRecord4 stored = rows.chom.vyf(row, cellKey, 4);
			if (stored != null && stored.bwad == ValueKind5.fay && ((FormulaCell)stored.bwae).srt())
			{
				return (ArrayFormulaTarget)stored.bwae;
			}
			return null;
		}

		protected ArrayFormulaTarget CopyDrawing(ArrayFormulaTarget source)
		{
			if (source.IsArrayFormula())
			{
				ArrayFormula sourceArray = (ArrayFormula)source;
				ArrayFormula arrayCopy = new ArrayFormula(source.avdb, source.avdc, source.bmva(), sourceArray.GetData());
				arrayCopy.avde(source);
				arrayCopy.CopyFlags(sourceArray);
				return arrayCopy;
			}
			// avcy is assigned, not copied the way CloneDrawing copies it.
			AnchoredArea areaCopy = new AnchoredArea(source.avdb, source.avdc, source.bmva());
			areaCopy.avde(source);
			areaCopy.CopyAnchorFrom((AnchoredArea)source);
			areaCopy.avcy = source.avcy;
			return areaCopy;
		}

		/// <summary>
		/// Temporarily moves the target to the formula's position so ProcessBytes runs there, then
		/// restores it and reruns ProcessBytes at the saved position.
		/// </summary>
		protected void ReplaceDrawing(int styleIndex, ArrayFormulaTarget target, FormulaCell formula)
		{
			CurrentCell.bwac = styleIndex;
			CurrentCell.bwad = ValueKind5.fay;
			CurrentCell.bwae = target;
			target.avds(formula);
			int savedRow = target.avdb;
			short savedColumn = target.avdc;
			target.avdb = formula.avdb;
			target.avdc = formula.avdc;
			ProcessBytes(formula.avcy, formula.avdb, formula.avdc);
			TargetCells.cbmg.befe(target);
			if (CommitCell())
			{
				TargetCells.cbmg.befe(target.avcx, formula);
				CurrentCell.bwae = formula;
				RowBlock.SetValue(cellIndex, CurrentCell);
			}
			else
			{
				TargetCells.cbmg.befj(target.avcx);
			}
			target.avdb = savedRow;
			target.avdc = savedColumn;
			ProcessBytes(formula.avcy, savedRow, savedColumn);
		}

		/// <summary>
		/// Requires a handler; a rejected cell is removed, and an accepted one raises maxColumn.
		/// </summary>
		internal void ProcessCellOutput()
		{
			if (LightCellsHandler.ProcessCell(new Cell(lightRow, cellIndex, CurrentCell, inserted: false)))
			{
				if (CurrentCell.bwab > maxColumn)
				{
					maxColumn = CurrentCell.bwab;
				}
			}
			else
			{
				RowBlock.RemoveRange(cellIndex, 1);
			}
		}

		internal void UpdateLastColumn(int column)
		{
			if (column > maxColumn)
			{
				maxColumn = column;
			}
		}

		internal void SkipCell()
		{
			RowBlock.RemoveRange(cellIndex, 1);
		}

		/// <summary>
		/// A rejected sheet clears every filter flag except AllowFormula and is marked as skipped.
		/// </summary>
		internal bool StartSheet(Worksheet sheet)
		{
			if (UseLightCells && !LightCellsHandler.StartSheet(sheet))
			{
				AllowBlank = (AllowString = (AllowNumeric = (AllowBool = (AllowError = (AllowValue = false)))));
				NeedsRowFlush = true;
				SheetSkipped = true;
				return false;
			}
			return true;
		}
	}
}
