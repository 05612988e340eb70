/*
 * Rewrites the cell and area references inside a parsed formula token stream when a block of cells
 * on one worksheet is moved. ReferenceShiftRule is a FormulaTokenVisitor. CreateRule sets
 * onSameSheet and targetInArea from the evaluation context, then passes the rule to
 * reader.VisitTokens, and the overrides send each token kind to one Shift method. Each Shift
 * method reads its token through the buxw reader and calls TryShiftCell, TryShiftArea,
 * TryShiftColumnArea or TryShiftRowArea, which move coordinates or relative offsets in place. When
 * a moved coordinate would leave the sheet, the calling Shift method edits a byte of the token
 * instead. Pending change reports are held in notifyCellChange and notifyRangeChange and are sent
 * through RaiseChange.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Collections;
using Aspose.Cells.Drawing.Pictures;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Rendering;
using Aspose.Cells.Tables;
using Aspose.Cells.Utility;
using Aspose.Cells.Parsing;
using Aspose.Cells.VbaMacro;
using Aspose.Cells.Oox;
using Aspose.Cells.BinaryFile;
using Aspose.Cells.Charts;

/// <summary>
/// columnShift is added to row values and rowShift to column values. TryShiftColumnArea checks a
/// shifted row against 65535 or 1048575 and a shifted column against 255 or 16383. Each Try method
/// returns true only when the shifted coordinates fall outside those bounds. It returns false when
/// it moved, clamped or left the reference.
/// </summary>
internal class ReferenceShiftRule : FormulaTokenVisitor
{
	/// <summary>
	/// Passed to RaiseChange when a coordinate itself is rewritten; branches that only adjust
	/// relative offsets pass RangeChanged alone.
	/// </summary>
	private const ChangeFlags AllChanges = ChangeFlags.CellChanged | ChangeFlags.RangeChanged;

	protected readonly EvalContext2 context;

	protected readonly int sheetIndex;

	/// <summary>
	/// Null when built by CreateRule. RefreshFlags reads only this monitor when it raises the two
	/// notify flags.
	/// </summary>
	protected readonly AbstractFormulaChangeMonitor changeMonitor;

	/// <summary>
	/// Block of cells being moved. Coordinates are tested against it with cbll for row values and
	/// cblo for column values, and only the parts of a reference that fall inside it are shifted.
	/// </summary>
	private readonly CellArea area;

	/// <summary>
	/// True when the worksheet that sheetIndex maps to through cjev() is the context's current
	/// sheet. When false, the plain reference tokens are only skipped with the reader's On methods.
	/// </summary>
	protected bool onSameSheet;

	protected readonly int columnShift;

	protected readonly int rowShift;

	/// <summary>
	/// Whether the context's adrq/adrr position lies in area. It decides between rewriting
	/// coordinates and adjusting relative offsets in the 3D and relative token paths.
	/// </summary>
	protected bool targetInArea;

	/// <summary>
	/// Pending reports loaded by RefreshFlags from the monitor. Each flag is cleared right after
	/// RaiseChange, so one refresh yields at most one report per flag.
	/// </summary>
	protected bool notifyCellChange;

	protected bool notifyRangeChange;

	/// <summary>
	/// Defaults to true. When cleared, the branches that move relative offsets with AddOffset or
	/// SetArea are skipped, along with the out-of-range checks in TryShiftRowArea that sit behind
	/// it.
	/// </summary>
	internal bool shiftAllowed = true;

	/// <summary>
	/// Leaves onSameSheet, targetInArea and both notify flags false. CreateRule, or AttachSheet
	/// plus RefreshFlags, must set them before tokens are visited.
	/// </summary>
	internal ReferenceShiftRule(FormulaTokenReader reader, EvalContext2 context, CellArea area, int columnShift, int rowShift, int sheetIndex, AbstractFormulaChangeMonitor changeMonitor) : base(reader)
	{
		this.context = context;

		this.area = area;

		this.columnShift = columnShift;

		this.rowShift = rowShift;

		this.sheetIndex = sheetIndex;

		this.changeMonitor = changeMonitor;
	}

	/// <summary>
	/// One-shot entry point. It builds a rule with no change monitor, sets onSameSheet and
	/// targetInArea from the context, and then runs reader.VisitTokens so the token buffer is
	/// rewritten in place. The flags must be set before VisitTokens because every Shift method
	/// reads them. With a null monitor and no RefreshFlags call, the notify flags stay false, so
	/// this class's own code never reaches RaiseChange.
	/// </summary>
	internal static void CreateRule(FormulaTokenReader reader, EvalContext2 context, CellArea area, int columnShift, int rowShift, int sheetIndex)
	{
		ReferenceShiftRule rule;

		rule = new ReferenceShiftRule(reader, context, area, columnShift, rowShift, sheetIndex, null);

		// The mapped sheet's bfti is compared with the index of the sheet held in adrp;
		// AttachSheet makes the same test.
		rule.onSameSheet = context.GetWorksheets().cjev()[sheetIndex].bfti == context.adrp.Index;

		// Computed once here. AttachSheet clears it and RefreshFlags recomputes it for the sheet
		// in use.
		rule.targetInArea = area.cblo(context.adrq, (int)context.adrr);

		reader.VisitTokens(rule);
	}

	/// <summary>
	/// Points the shared context at another sheet and recomputes onSameSheet against that sheet's
	/// index. targetInArea is cleared; RefreshFlags recomputes it, but only when the new sheet is
	/// the one sheetIndex maps to.
	/// </summary>
	internal void AttachSheet(Worksheet sheet)
	{
		context.adrp = sheet;

		onSameSheet = sheet.cixw.cjev()[sheetIndex].bfti == sheet.Index;

		targetInArea = false;
	}

	/// <summary>
	/// Resets the per-formula state. It recomputes targetInArea from the context's current position
	/// and reloads both notify flags from the monitor's cbgd() value. With no monitor both flags
	/// become false, which suppresses every RaiseChange call that depends on them.
	/// </summary>
	internal void RefreshFlags()
	{
		if (onSameSheet)
		{
			// Off the shifted sheet the flag is not recomputed and keeps its last value, which is
			// false after AttachSheet.
			targetInArea = area.cblo(context.adrq, (int)context.adrr);
		}

		bool cellChange;
		bool rangeChange;

		if (changeMonitor != null)
		{
			ChangeFlags flags = changeMonitor.cbgd();

			cellChange = (flags & ChangeFlags.CellChanged) != 0;

			rangeChange = (flags & ChangeFlags.RangeChanged) != 0;
		}
		else
		{
			cellChange = false;

			rangeChange = false;
		}

		notifyCellChange = cellChange;

		notifyRangeChange = rangeChange;
	}

	/// <summary>
	/// Hook for table-based references. The base returns false, so ShiftExtendedToken goes on to
	/// its own column adjustment. An override that returns true makes it rewrite the name record or
	/// call bekb instead.
	/// </summary>
	protected virtual bool TryShiftTable(CellArea tableArea, Aspose.Cells.Tables.ListObject table)
	{
		return false;
	}

	/// <summary>
	/// Each visitor override forwards to one Shift method, and each Shift method returns false on
	/// every path.
	/// </summary>
	public override bool ProcessFormulaToken()
	{
		return this.ShiftExtendedToken();
	}

	public override bool VisitRowStart()
	{
		return this.ShiftExpToken();
	}

	public override bool VisitRowEnd()
	{
		return this.ShiftTableToken();
	}

	public override bool VisitColumnStart()
	{
		return this.ShiftRefToken();
	}

	public override bool VisitColumnEnd()
	{
		return this.ShiftAreaToken();
	}

	public override bool VisitRelativeColumn()
	{
		return this.ShiftRefNToken();
	}

	public override bool VisitRelativeRow()
	{
		return this.ShiftAreaNToken();
	}

	public override bool VisitAreaOperand()
	{
		return this.Shift3dRefToken();
	}

	public override bool VisitAreaOperandCells()
	{
		return this.ShiftArea3dToken();
	}

	/// <summary>
	/// Resolves this token to a table reference and lets TryShiftTable claim it. Otherwise it
	/// narrows or shifts the table-relative column span through the BitFieldHelper.
	/// </summary>
	private bool ShiftExtendedToken()
	{
		FormulaTokenReader reader;

		reader = buxw;

		// Only a byte value of 25 after the token position leads further. Any other value makes
		// the reader skip six bytes and leaves the buffer untouched.
		if (reader.GetBuffer()[reader.GetTokenPos() + 1] != 25)
		{
			reader.SkipSixBytes();

			return false;
		}

		// A positive columnShift with a zero rowShift moves only rows, and in that case this token
		// is left as it is.
		if (columnShift > 0 && rowShift == 0)
		{
			reader.SkipExtendedAttr();

			return false;
		}

		byte[] buffer;
		int position;

		buffer = reader.GetBuffer();

		position = reader.GetTokenPos();

		// The token must carry this rule's sheetIndex in the field bejy reads, and bekc must be
		// false; otherwise the token is skipped.
		if (BitFieldHelper.bejy(buffer, position) != sheetIndex || BitFieldHelper.bekc(buffer, position))
		{
			reader.SkipExtendedAttr();

			return false;
		}

		BitFieldHelper helper;

		// The helper captures the buffer and both positions before SkipExtendedAttr moves the
		// reader past the token, so the later bejy calls still write into this token's bytes.
		helper = new BitFieldHelper(buffer, position, reader.GetDataPos());

		reader.SkipExtendedAttr();

		EvalContext2 evalContext = this.context;

		FormulaValue2 value;
		CellArea referenceArea;
		CellArea region;
		ListObject table;
		Name name;
		WorksheetCollection sheets;
		string tableName;
		int index;

		value = helper.bejy(evalContext);

		// Only references are adjusted; any other evaluation result ends processing of the token
		// with no change.
		if (!value.IsCellReference())
		{
			return false;
		}

		// The area comes from wtu() and is compared with the table's bounds below.
		referenceArea = ((ReferenceExpression)(object)value).GetArea().wtu();

		// The table is looked up on the worksheet that sheetIndex maps to through cjev(), using
		// the name that helper.bejz() returns.
		table = evalContext.GetWorksheets()[(int)evalContext.GetWorksheets().cjev()[this.sheetIndex].bfti].ciya.ciga(helper.bejz());

		if (this.TryShiftTable(referenceArea, table))
		{
			// For a name record whose text starts with this prefix, the record's data is replaced
			// by an index request for the table's name. When cgam finds no such name and returns a
			// negative index, a Name is created and added first. The index passed is one more than
			// the collection index.
			if (evalContext.adrn == ActionKind.Name && ((NameRecord2)evalContext.adro).text.StartsWith("[EMBINAMES_FR]"))
			{
				tableName = table.cidy();

				sheets = evalContext.GetWorksheets();

				index = sheets.cjcq.cgam(tableName, -1, true);

				if (index < 0)
				{
					name = new Name(sheets);

					name.cfyr.text = tableName;

					index = sheets.cjcq.cgam(name, true);
				}

				((NameRecord2)evalContext.adro).data = FormulaParser3.BuildIntRequest(index + 1, evalContext.GetLegacyFlag());
			}
			else
			{
				// For every other owner, the token bytes are updated in place through bekb.
				BitFieldHelper.bekb(buffer, position);
			}

			return false;
		}

		// Column positions are driven by rowShift, so when it is zero nothing in the table span
		// moves.
		if (this.rowShift == 0)
		{
			return false;
		}

		region = this.area;

		if (!region.cblp(referenceArea))
		{
			return false;
		}

		// No change when the moved region starts at or left of the table's first column, when it
		// does not cover all of the table's rows, or when the reference already spans the table's
		// full width.
		if (region.StartColumn <= table.StartColumn || region.StartRow > table.StartRow || region.EndRow < table.EndRow || (referenceArea.StartColumn == table.StartColumn && referenceArea.EndColumn == table.EndColumn))
		{
			return false;
		}

		// The two values are column offsets from the table's first column. Example: table
		// StartColumn 2, reference columns 5 to 6, rowShift 3. If the region starts at column 4,
		// both ends move: 5+3-2 = 6 and 6+3-2 = 7. If it starts at column 6, the start stays at
		// 5-2 = 3 while the end becomes 7, so the span widens.
		if (region.StartColumn <= referenceArea.StartColumn)
		{
			helper.bejy(referenceArea.StartColumn + this.rowShift - table.StartColumn, referenceArea.EndColumn + this.rowShift - table.StartColumn);
		}
		else
		{
			helper.bejy(referenceArea.StartColumn - table.StartColumn, referenceArea.EndColumn + this.rowShift - table.StartColumn);
		}

		return false;
	}

	/// <summary>
	/// On the shifted sheet it steps one byte into the token and lets TryShiftCell read and move
	/// the cell. The out-of-range result is not acted on here. Off that sheet, OnExp just skips the
	/// token.
	/// </summary>
	private bool ShiftExpToken()
	{
		if (this.onSameSheet)
		{
			this.buxw.AdvanceTokenBy(1);

			this.TryShiftCell(-1, -1);

			return false;
		}

		this.buxw.OnExp();

		return false;
	}

	/// <summary>
	/// Handled the same way as ShiftExpToken, with OnTbl skipping the token off the shifted sheet.
	/// </summary>
	private bool ShiftTableToken()
	{
		if (this.onSameSheet)
		{
			this.buxw.AdvanceTokenBy(1);

			this.TryShiftCell(-1, -1);

			return false;
		}

		this.buxw.OnTbl();

		return false;
	}

	private bool ShiftRefToken()
	{
		if (this.onSameSheet)
		{
			FormulaTokenReader reader;

			reader = this.buxw;

			reader.AdvanceTokenBy(1);

			// TryShiftCell returns true only when the moved cell would fall outside the row or
			// column limits, and only then is a byte of the token rewritten.
			if (this.TryShiftCell(-1, -1))
			{
				byte[] buffer;
				int index;

				buffer = reader.GetBuffer();

				// Steps back from the current position by ReadRowCount plus one and adds 6 to that
				// byte. A report follows if one is pending.
				index = reader.GetTokenPos() - reader.ReadRowCount() - 1;

				buffer[index] += 6;

				if (this.notifyCellChange || this.notifyRangeChange)
				{
					this.RaiseChange(AllChanges);

					this.notifyCellChange = false;

					this.notifyRangeChange = false;
				}
			}
		}
		else
		{
			this.buxw.OnRef();
		}

		return false;
	}

	/// <summary>
	/// Passes the area read by ReadArea3D to TryShiftArea, which writes moved or clamped edges in
	/// place. A true result, meaning the moved span lies fully outside the sheet on one axis, adds
	/// 6 to the byte found one before the area data through ReadSheetIndex.
	/// </summary>
	private bool ShiftAreaToken()
	{
		if (this.onSameSheet)
		{
			if (this.TryShiftArea(this.buxw.ReadArea3D()))
			{
				FormulaTokenReader reader;

				reader = this.buxw;

				byte[] buffer;
				int index;

				buffer = reader.GetBuffer();

				index = (reader.GetTokenPos() - reader.ReadSheetIndex()) - 1;

				buffer[index] += 6;

				if (this.notifyCellChange || this.notifyRangeChange)
				{
					this.RaiseChange(AllChanges);

					this.notifyCellChange = false;

					this.notifyRangeChange = false;
				}
			}

			return false;
		}

		this.buxw.OnArea();

		return false;
	}

	/// <summary>
	/// Relative cell token. CreateRange resolves it against the context's adrq/adrr position, and
	/// TryShiftColumnArea decides between rewriting the cell and adjusting its offset. On an
	/// out-of-range result, 2 is subtracted from the byte one before the cell data.
	/// </summary>
	private bool ShiftRefNToken()
	{
		if (this.onSameSheet)
		{
			FormulaTokenReader reader;
			CellRange range;

			reader = this.buxw;

			range = reader.CreateRange(this.context.adrq, (int)this.context.adrr);

			if (this.TryShiftColumnArea(range))
			{
				byte[] buffer;
				int index;

				buffer = reader.GetBuffer();

				index = (reader.GetTokenPos() - reader.ReadRowCount()) - 1;

				buffer[index] -= 2;

				if (this.notifyCellChange || this.notifyRangeChange)
				{
					this.RaiseChange(AllChanges);

					this.notifyCellChange = false;

					this.notifyRangeChange = false;
				}
			}
		}
		else
		{
			this.buxw.OnRefN();
		}

		return false;
	}

	/// <summary>
	/// Relative area counterpart of ShiftRefNToken. SetRange resolves the area from the context
	/// position and TryShiftRowArea handles it. When that returns true, 2 is subtracted from the
	/// byte located through ReadSheetIndex.
	/// </summary>
	private bool ShiftAreaNToken()
	{
		if (this.onSameSheet)
		{
			CellRange range;

			FormulaTokenReader reader;

			reader = this.buxw;

			range = reader.SetRange(this.context.adrq, (int)this.context.adrr);

			if (this.TryShiftRowArea(range))
			{
				byte[] buffer;
				int index;

				buffer = reader.GetBuffer();

				index = (reader.GetTokenPos() - reader.ReadSheetIndex()) - 1;

				buffer[index] -= 2;

				if (this.notifyCellChange || this.notifyRangeChange)
				{
					this.RaiseChange(AllChanges);

					this.notifyCellChange = false;

					this.notifyRangeChange = false;
				}
			}
		}
		else
		{
			this.buxw.OnAreaN();
		}

		return false;
	}

	/// <summary>
	/// 3D cell token. After AdvanceToken, the first UInt16 is compared with sheetIndex. When
	/// context.adrs is set the token is handled as relative, like ShiftRefNToken; otherwise it is
	/// handled as a plain cell, like ShiftRefToken. On an out-of-range result, both paths add 2 to
	/// the byte three before the cell data.
	/// </summary>
	private bool Shift3dRefToken()
	{
		FormulaTokenReader reader;

		reader = this.buxw;

		reader.AdvanceToken();

		if (this.context.adrs)
		{
			if (reader.ReadUInt16() == this.sheetIndex)
			{
				// Steps back one byte after ReadUInt16 so that CreateRange reads the cell from the
				// right place.
				reader.AdvanceTokenBy(-1);

				if (this.TryShiftColumnArea(reader.CreateRange(this.context.adrq, (int)this.context.adrr)))
				{
					byte[] buffer;
					int index;

					buffer = reader.GetBuffer();

					index = (reader.GetTokenPos() - reader.ReadRowCount()) - 3;

					buffer[index] += 2;

					if (this.notifyCellChange || this.notifyRangeChange)
					{
						this.RaiseChange(AllChanges);

						this.notifyCellChange = false;

						this.notifyRangeChange = false;
					}
				}
			}
			else if (this.shiftAllowed && this.targetInArea)
			{
				byte flags;

				flags = reader.ReadByte();

				if (this.columnShift != 0 && (flags & 128) != 0)
				{
					reader.AddOffset(this.columnShift, this.rowShift != 0 && (flags & 64) != 0 ? (this.rowShift) : (0));

					if (this.notifyRangeChange)
					{
						this.RaiseChange(ChangeFlags.RangeChanged);

						this.notifyRangeChange = false;
					}
				}
				else if (this.rowShift != 0 && (flags & 64) != 0)
				{
					reader.AddOffset(0, this.rowShift);

					if (this.notifyRangeChange)
					{
						this.RaiseChange(ChangeFlags.RangeChanged);

						this.notifyRangeChange = false;
					}

				}
				else
				{
					reader.AdvanceTokenBy(reader.ReadRowCount());
				}
			}
			else
			{
				// Shifting is not allowed or the context position lies outside the area, so the
				// cell data is skipped unchanged.
				reader.AdvanceTokenBy(reader.ReadRowCount());
			}
		}
		else if (reader.ReadUInt16() == this.sheetIndex)
		{
			// Non-relative 3D cell on the matching sheet. It follows the same flow as
			// ShiftRefToken, but the edited byte is three before the cell data rather than one.
			if (this.TryShiftCell(-1, -1))
			{
				byte[] buffer;
				int index;

				buffer = reader.GetBuffer();

				index = (reader.GetTokenPos() - reader.ReadRowCount()) - 3;

				buffer[index] += 2;

				if (this.notifyCellChange || this.notifyRangeChange)
				{
					this.RaiseChange(AllChanges);

					this.notifyCellChange = false;

					this.notifyRangeChange = false;
				}
			}
		}
		else
		{
			reader.AdvanceTokenBy(reader.ReadRowCount());
		}

		return false;
	}

	/// <summary>
	/// 3D area token, the area counterpart of Shift3dRefToken. When the sheet matches it uses
	/// TryShiftRowArea for the relative case and TryShiftArea for the plain case. On an
	/// out-of-range result, 2 is added to the byte three before the area data.
	/// </summary>
	private bool ShiftArea3dToken()
	{
		EvalContext2 evalContext;
		FormulaTokenReader reader;

		evalContext = this.context;

		reader = this.buxw;

		reader.AdvanceToken();

		if (evalContext.adrs)
		{
			if (reader.ReadUInt16() == this.sheetIndex)
			{
				reader.AdvanceTokenBy(-1);

				// After stepping back one byte, SetRange reads the area relative to the context
				// position, as in ShiftAreaNToken.
				if (this.TryShiftRowArea(reader.SetRange(evalContext.adrq, (int)evalContext.adrr)))
				{
					byte[] buffer;
					int index;

					buffer = reader.GetBuffer();

					index = (reader.GetTokenPos() - reader.ReadSheetIndex()) - 3;

					buffer[index] += 2;

					if (this.notifyCellChange || this.notifyRangeChange)
					{
						this.RaiseChange(AllChanges);

						this.notifyCellChange = false;

						this.notifyRangeChange = false;
					}
				}
			}
			else if (this.shiftAllowed && this.targetInArea)
			{
				reader.AdvanceTokenBy(-1);

				CellRange range;

				range = reader.SetRange(evalContext.adrq, (int)evalContext.adrr);

				if (this.columnShift != 0 && range.wtl())
				{
					// A range that covers rows 0 through the ReadInt16 limit is not row-shifted;
					// it falls through to the column-only check below.
					if (range.wtb() != 0 || range.wtg() != reader.ReadInt16())
					{
						reader.AdvanceTokenBy(-reader.ReadSheetIndex());

						if (range.wte())
						{
							if (this.rowShift != 0 && range.wtm())
							{
								// The same full-span test for columns, against ReadInt32: a range
								// that spans all columns gets only its row deltas.
								if (range.wtc() != 0 || range.wth() != reader.ReadInt32())
								{
									reader.SetArea(0, range.wtf() ? (0) : (this.rowShift), this.columnShift, range.wtk() ? (0) : (this.rowShift));
								}
								else
								{
									reader.SetArea(0, 0, this.columnShift, 0);
								}
							}
							else
							{
								reader.SetArea(0, 0, this.columnShift, 0);
							}
						}
						else if (this.rowShift != 0 && range.wtm())
						{
							if (range.wtc() != 0 || range.wth() != reader.ReadInt32())
							{
								reader.SetArea(this.columnShift, range.wtf() ? (0) : (this.rowShift), range.wtj() ? (0) : (this.columnShift), range.wtk() ? (0) : (this.rowShift));
							}
							else
							{
								reader.SetArea(this.columnShift, 0, range.wtj() ? (0) : (this.columnShift), 0);
							}
						}
						else
						{
							reader.SetArea(this.columnShift, 0, range.wtj() ? (0) : (this.columnShift), 0);
						}

						if (this.notifyRangeChange)
						{
							this.RaiseChange(ChangeFlags.RangeChanged);

							this.notifyRangeChange = false;
						}

						return false;
					}
				}

				// Column-only case. It runs when rows were not shifted and the range does not span
				// every column. When wtf is true the first column keeps its value and the last
				// column gets rowShift.
				if (this.rowShift != 0 && range.wtm() && (range.wtc() != 0 || range.wth() != reader.ReadInt32()))
				{
					reader.AdvanceTokenBy(-reader.ReadSheetIndex());

					if (range.wtf())
					{
						reader.SetArea(0, 0, 0, this.rowShift);
					}
					else
					{
						reader.SetArea(0, this.rowShift, 0, range.wtk() ? (0) : (this.rowShift));
					}

					if (this.notifyRangeChange)
					{
						this.RaiseChange(ChangeFlags.RangeChanged);

						this.notifyRangeChange = false;
					}

					return false;
				}
			}
			else
			{
				// Skips the area data when no offset adjustment applies.
				reader.AdvanceTokenBy(reader.ReadSheetIndex());
			}
		}
		else if (reader.ReadUInt16() == this.sheetIndex)
		{
			reader.AdvanceTokenBy(-1);

			// Non-relative case on the matching sheet: the area read by ReadArea3D is shifted as
			// in ShiftAreaToken.
			if (this.TryShiftArea(reader.ReadArea3D()))
			{
				byte[] buffer;
				int index;

				buffer = reader.GetBuffer();

				index = (reader.GetTokenPos() - reader.ReadSheetIndex()) - 3;

				buffer[index] += 2;

				if (this.notifyCellChange || this.notifyRangeChange)
				{
					this.RaiseChange(AllChanges);

					this.notifyCellChange = false;

					this.notifyRangeChange = false;
				}
			}
		}
		else
		{
			reader.AdvanceTokenBy(reader.ReadSheetIndex());
		}

		return false;
	}

	/// <summary>
	/// Reports the change for cell formulas, with the sheet index and the adrq/adrr position, and
	/// for format conditions, with the FormatCondition held in adro. Any other action kind is not
	/// reported.
	/// </summary>
	protected void RaiseChange(ChangeFlags flags)
	{
		EvalContext2 evalContext;

		evalContext = this.context;

		if (evalContext.adrn == ActionKind.CellFormula)
		{
			this.changeMonitor.OnCellFormulaChanged(evalContext.adrp.Index, evalContext.adrq, evalContext.adrr);
		}
		else if (evalContext.adrn == ActionKind.FormatCondition)
		{
			this.changeMonitor.OnFormatConditionFormulaChanged((FormatCondition)(evalContext.adro));
		}
	}

	/// <summary>
	/// Moves one cell by the shifts when it lies inside area. A negative row or column argument
	/// means the value is read from the token stream, and the Shift methods pass -1 for both.
	/// Example: row 10 inside area, columnShift 3 and rowShift 0 give row 13 and column -1, so
	/// AdvanceBy rewrites only the row. Returns true, without writing, when a moved value is below
	/// 0 or above the reader's limit.
	/// </summary>
	protected virtual bool TryShiftCell(int row, int column)
	{
		FormulaTokenReader reader;

		reader = this.buxw;

		if (row < 0)
		{
			row = reader.ReadCount();
		}

		if (!this.area.cbll(row))
		{
			// The column bytes were not read, so the reader skips them to stay aligned with the
			// next token.
			if (column < 0)
			{
				reader.AdvanceTokenBy(2);
			}

			return false;
		}

		if (column < 0)
		{
			column = reader.ReadFlags();
		}

		if (!this.area.cblo(column))
		{
			return false;
		}

		if (this.columnShift != 0)
		{
			row += this.columnShift;

			if (row < 0 || row > reader.ReadInt16())
			{
				return true;
			}

			if (this.rowShift != 0)
			{
				column += this.rowShift;

				if (column < 0 || column > reader.ReadInt32())
				{
					return true;
				}
			}
			else
			{
				// With rowShift zero, -1 tells AdvanceBy to keep the column; the else branch below
				// does the same for the row.
				column = -1;
			}
		}
		else
		{
			column += this.rowShift;

			if (column < 0 || column > reader.ReadInt32())
			{
				return true;
			}

			row = -1;
		}

		// Steps back over the cell data so that AdvanceBy overwrites it in place.
		this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

		this.buxw.AdvanceBy(row, column);

		if (this.notifyCellChange || this.notifyRangeChange)
		{
			this.RaiseChange(AllChanges);

			this.notifyCellChange = false;

			this.notifyRangeChange = false;
		}

		return false;
	}

	/// <summary>
	/// Moves an absolute area. When all four edges are inside area the whole range shifts; when
	/// only some are, just those edges move, so the range grows or shrinks. Edges are clamped to 0
	/// and to the ReadInt16 row limit or the ReadInt32 column limit. The method returns true only
	/// when both ends of a moved pair fall outside. WriteArea gets -1 for each edge that is left as
	/// it was.
	/// </summary>
	protected virtual bool TryShiftArea(CellRange range)
	{
		int firstRow;
		int lastRow;
		int firstColumn;
		int lastColumn;
		int limit;

		CellArea region;

		region = this.area;

		if (region.cbll(range.wtb()))
		{
			if (region.cbll(range.wtg()))
			{
				if (region.cblo(range.wtc()))
				{
					if (region.cblo(range.wth()))
					{
						if (this.columnShift != 0)
						{
							// A range running from row 0 to the row limit spans every row and is
							// not moved vertically; it drops to the column-only code below.
							if (range.wtb() != 0 || range.wtg() != this.buxw.ReadInt16())
							{
								firstRow = range.wtb() + this.columnShift;

								lastRow = range.wtg() + this.columnShift;

								// Example with a row limit of 65535: rows 3 to 8 with columnShift
								// -5 give -2 and 3, so the first row is clamped to 0 and the range
								// becomes 0 to 3. Rows 65530 to 65535 with columnShift 10 put both
								// ends past the limit, so the method returns true.
								if (firstRow < 0)
								{
									if (lastRow < 0)
									{
										return true;
									}

									firstRow = 0;
								}
								else if (lastRow < 0)
								{
									lastRow = 0;
								}
								else
								{
									limit = this.buxw.ReadInt16();

									if (firstRow > limit)
									{
										if (lastRow > limit)
										{
											return true;
										}

										firstRow = limit;
									}
									else if (lastRow > limit)
									{
										lastRow = limit;
									}
								}

								// Columns also move only when rowShift is set and the range does
								// not span all columns; otherwise WriteArea gets -1 for both
								// column edges.
								if (this.rowShift != 0 && (range.wtc() != 0 || range.wth() != this.buxw.ReadInt32()))
								{
									firstColumn = range.wtc() + this.rowShift;

									lastColumn = range.wth() + this.rowShift;

									if (firstColumn < 0)
									{
										if (lastColumn < 0)
										{
											return true;
										}

										firstColumn = 0;
									}
									else if (lastColumn < 0)
									{
										lastColumn = 0;
									}
									else
									{
										limit = this.buxw.ReadInt32();

										if (firstColumn > limit)
										{
											if (lastColumn > limit)
											{
												return true;
											}

											firstColumn = limit;
										}
										else if (lastColumn > limit)
										{
											lastColumn = limit;
										}
									}

									this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

									this.buxw.WriteArea((firstRow == range.wtb()) ? (-1) : (firstRow),
												  (firstColumn == range.wtc()) ? (-1) : (firstColumn),
												  (lastRow == range.wtg()) ? (-1) : (lastRow),
												  (lastColumn == range.wth()) ? (-1) : (lastColumn));
								}
								else
								{
									this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

									this.buxw.WriteArea((firstRow == range.wtb()) ? (-1) : (firstRow),
												  (-1),
												  (lastRow == range.wtg()) ? (-1) : (lastRow),
												  (-1));
								}

								if (this.notifyCellChange || this.notifyRangeChange)
								{
									this.RaiseChange(AllChanges);

									this.notifyCellChange = false;

									this.notifyRangeChange = false;
								}

								return false;
							}
						}

						// Column-only move, reached when columnShift is zero or the range spans
						// every row. It uses the same clamping as for rows, against the ReadInt32
						// limit.
						firstColumn = range.wtc() + this.rowShift;
						lastColumn = range.wth() + this.rowShift;

						if (firstColumn < 0)
						{
							if (lastColumn < 0)
							{
								return true;
							}

							firstColumn = 0;
						}
						else if (lastColumn < 0)
						{
							lastColumn = 0;
						}
						else
						{
							limit = this.buxw.ReadInt32();

							if (firstColumn > limit)
							{
								if (lastColumn > limit)
								{
									return true;
								}

								firstColumn = limit;
							}
							else if (lastColumn > limit)
							{
								lastColumn = limit;
							}
						}

						this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

						this.buxw.WriteArea((-1),
									  (firstColumn == range.wtc()) ? (-1) : (firstColumn),
									  (-1),
									  (lastColumn == range.wth()) ? (-1) : (lastColumn));

						if (this.notifyCellChange || this.notifyRangeChange)
						{
							this.RaiseChange(AllChanges);

							this.notifyCellChange = false;

							this.notifyRangeChange = false;
						}
					}
					else if (this.rowShift != 0 && (range.wtc() != 0 || range.wth() != this.buxw.ReadInt32()))
					{
						firstColumn = range.wtc() + this.rowShift;

						if (firstColumn < 0)
						{
							firstColumn = 0;
						}
						else if (firstColumn > this.buxw.ReadInt32())
						{
							firstColumn = this.buxw.ReadInt32();
						}

						if (firstColumn != range.wtc())
						{
							this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

							this.buxw.WriteArea((-1),
										  (firstColumn),
										  (-1),
										  (-1));

							if (this.notifyCellChange || this.notifyRangeChange)
							{
								this.RaiseChange(AllChanges);

								this.notifyCellChange = false;

								this.notifyRangeChange = false;
							}
						}
					}
				}
				else if (this.rowShift != 0 && region.cblo(range.wth()) && (range.wtc() != 0 || range.wth() != this.buxw.ReadInt32()))
				{
					lastColumn = range.wth() + this.rowShift;

					if (lastColumn < 0)
					{
						lastColumn = 0;
					}
					else if (lastColumn > this.buxw.ReadInt32())
					{
						lastColumn = this.buxw.ReadInt32();
					}

					if (lastColumn != range.wth())
					{
						this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

						this.buxw.WriteArea((-1),
									  (-1),
									  (-1),
									  (lastColumn));

						if (this.notifyCellChange || this.notifyRangeChange)
						{
							this.RaiseChange(AllChanges);

							this.notifyCellChange = false;

							this.notifyRangeChange = false;
						}
					}
				}
			}
			else if (this.columnShift != 0 && (range.wtb() != 0 || range.wtg() != this.buxw.ReadInt16()) && (region.cblo(range.wtc()) && region.cblo(range.wth())))
			{
				firstRow = range.wtb() + this.columnShift;

				if (firstRow < 0)
				{
					firstRow = 0;
				}
				else if (firstRow > this.buxw.ReadInt16())
				{
					firstRow = this.buxw.ReadInt16();
				}

				if (firstRow != range.wtb())
				{
					this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

					this.buxw.WriteArea((firstRow),
								  (-1),
								  (-1),
								  (-1));

					if (this.notifyCellChange || this.notifyRangeChange)
					{
						this.RaiseChange(AllChanges);

						this.notifyCellChange = false;

						this.notifyRangeChange = false;
					}
				}
			}
		}
		else if (this.columnShift != 0)
		{
			if (range.wtb() != 0 || range.wtg() != this.buxw.ReadInt16())
			{
				if (region.cbll(range.wtg()) && region.cblo(range.wtc()) && region.cblo(range.wth()))
				{
					lastRow = range.wtg() + this.columnShift;

					if (lastRow < 0)
					{
						lastRow = 0;
					}
					else if (lastRow > this.buxw.ReadInt16())
					{
						lastRow = this.buxw.ReadInt16();
					}

					if (lastRow != range.wtg())
					{
						this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

						this.buxw.WriteArea((-1),
									  (-1),
									  (lastRow),
									  (-1));

						if (this.notifyCellChange || this.notifyRangeChange)
						{
							this.RaiseChange(AllChanges);

							this.notifyCellChange = false;

							this.notifyRangeChange = false;
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Handles a relative cell. When the referenced cell (wtb, wtc) is outside area, only its
	/// offset can change: with shiftAllowed and targetInArea set, AddOffset applies columnShift
	/// when wte is false and rowShift when wtf is false. Otherwise coordinates are rewritten with
	/// AdvanceBy and checked against 65535/1048575 for rows and 255/16383 for columns, depending on
	/// GetLegacyFlag. The method returns true when a moved value leaves that range.
	/// </summary>
	protected virtual bool TryShiftColumnArea(CellRange range)
	{
		int row;
		int column;

		if (!this.area.cbll(range.wtb()) || !this.area.cblo(range.wtc()))
		{
			if (!this.shiftAllowed || !this.targetInArea)
			{
				return false;
			}

			if (this.columnShift != 0 && !range.wte())
			{
				this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

				// Example: columnShift 2, rowShift 1, wte false and wtf true give AddOffset(2, 0).
				this.buxw.AddOffset(this.columnShift, (this.rowShift != 0 && !range.wtf()) ? (this.rowShift) : (0));

				if (this.notifyRangeChange)
				{
					this.RaiseChange(ChangeFlags.RangeChanged);

					this.notifyRangeChange = false;
				}
			}
			else if (this.rowShift != 0 && !range.wtf())
			{
				this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

				this.buxw.AddOffset(0,
							  this.rowShift);

				if (this.notifyRangeChange)
				{
					this.RaiseChange(ChangeFlags.RangeChanged);

					this.notifyRangeChange = false;
				}
			}

			return false;
		}

		// Column-only shift. When wtf is true the column is rewritten. Otherwise, with
		// shiftAllowed, the offset changes only if the context position is outside area; a context
		// inside area only reports CellChanged.
		if (this.columnShift == 0)
		{
			if (range.wtf())
			{
				column = range.wtc() + this.rowShift;

				// Example, non-legacy: column 16380 with rowShift 5 gives 16385, which is above
				// 16383, so the method returns true and writes nothing.
				if (column < 0 || column > (this.context.GetLegacyFlag() ? 255 : 16383))
				{
					return true;
				}

				this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

				this.buxw.AdvanceBy((-1),
							  (column));

				if (this.notifyCellChange || this.notifyRangeChange)
				{
					this.RaiseChange(AllChanges);

					this.notifyCellChange = false;

					this.notifyRangeChange = false;
				}

				return false;
			}

			if (!this.shiftAllowed)
			{
				return false;
			}

			if (!this.targetInArea)
			{
				this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

				this.buxw.AddOffset(0,
							  -this.rowShift);

				if (this.notifyCellChange || this.notifyRangeChange)
				{
					this.RaiseChange(AllChanges);

					this.notifyCellChange = false;

					this.notifyRangeChange = false;
				}
			}
			else if (this.notifyCellChange)
			{
				this.RaiseChange(ChangeFlags.CellChanged);

				this.notifyCellChange = false;
			}

			return false;
		}

		// wte is true, so the row is rewritten first, then the column when wtf is true. When wtf
		// is false, the row is rewritten and, if the context position is outside area, the column
		// offset gets -rowShift.
		if (range.wte())
		{
			row = range.wtb() + this.columnShift;

			if (row < 0 || row > (this.context.GetLegacyFlag() ? 65535 : 1048575))
			{
				return true;
			}

			if (this.rowShift == 0)
			{
				this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

				this.buxw.AdvanceBy((row),
							  (-1));

				if (this.notifyCellChange || this.notifyRangeChange)
				{
					this.RaiseChange(AllChanges);

					this.notifyCellChange = false;

					this.notifyRangeChange = false;
				}

				return false;
			}

			if (range.wtf())
			{
				column = range.wtc() + this.rowShift;

				if (column < 0 || column > (this.context.GetLegacyFlag() ? 255 : 16383))
				{
					return true;
				}

				this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

				this.buxw.AdvanceBy((row),
							  (column));

				if (this.notifyCellChange || this.notifyRangeChange)
				{
					this.RaiseChange(AllChanges);

					this.notifyCellChange = false;

					this.notifyRangeChange = false;
				}

				return false;
			}

			this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

			this.buxw.AdvanceBy((row),
					 (-1));

			if (this.shiftAllowed && !this.targetInArea)
			{
				// AdvanceBy moved the reader past the data, so the reader steps back again before
				// AddOffset.
				this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

				this.buxw.AddOffset(0,
							  -this.rowShift);
			}

			if (this.notifyCellChange || this.notifyRangeChange)
			{
				this.RaiseChange(AllChanges);

				this.notifyCellChange = false;

				this.notifyRangeChange = false;
			}

			return false;
		}

		// wte is false here, so the row is an offset. With the context inside area the row stays,
		// and only a column with wtf true and a nonzero rowShift is rewritten.
		if (this.targetInArea)
		{
			if (this.rowShift == 0 || !range.wtf())
			{
				if (this.notifyCellChange)
				{
					this.RaiseChange(ChangeFlags.CellChanged);

					this.notifyCellChange = false;
				}

				return false;
			}

			column = range.wtc() + this.rowShift;

			if (column < 0 || column > (this.context.GetLegacyFlag() ? 255 : 16383))
			{
				return true;
			}

			this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

			this.buxw.AdvanceBy((-1),
				     (column));

			if (this.notifyCellChange || this.notifyRangeChange)
			{
				this.RaiseChange(AllChanges);

				this.notifyCellChange = false;

				this.notifyRangeChange = false;
			}
			
			return false;
		}

		// Context outside area. The row offset gets -columnShift; the column is rewritten when wtf
		// is true, and otherwise its offset gets -rowShift.
		if (!this.shiftAllowed)
		{
			return false;
		}

		if (this.rowShift == 0)
		{
			this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

			this.buxw.AddOffset(-this.columnShift, 0);
		}
		else if (range.wtf())
		{
			column = range.wtc() + this.rowShift;

			if (column < 0 || column > (this.context.GetLegacyFlag() ? 255 : 16383))
			{
				return true;
			}

			this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

			this.buxw.AddOffset(-this.columnShift, 0);

			this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

			this.buxw.AdvanceBy((-1),
						  (column));
		}
		else
		{
			this.buxw.AdvanceTokenBy(-this.buxw.ReadRowCount());

			this.buxw.AddOffset(-this.columnShift, -this.rowShift);
		}

		if (this.notifyCellChange || this.notifyRangeChange)
		{
			this.RaiseChange(AllChanges);

			this.notifyCellChange = false;

			this.notifyRangeChange = false;
		}

		return false;
	}

	/// <summary>
	/// Moves an area whose ends may each be rewritten or relative. Limits come from GetLegacyFlag:
	/// 65535 rows and 255 columns, or 1048575 and 16383. Ends flagged by wte/wtj (rows) and wtf/wtk
	/// (columns) are rewritten with clamping through WriteArea. The other ends are offsets,
	/// adjusted through SetArea deltas according to shiftAllowed and targetInArea. As in
	/// TryShiftArea, which of the four edges lie in area decides what moves.
	/// </summary>
	protected virtual bool TryShiftRowArea(CellRange range)
	{
		int maxRow;
		int maxColumn;

		if (this.context.GetLegacyFlag())
		{
			maxRow = 65535;

			maxColumn = 255;
		}
		else
		{
			maxRow = 1048575;

			maxColumn = 16383;
		}

		int first;
		int last;
		int shifted;

		CellArea region;

		region = this.area;

		if (region.cbll(range.wtb()))
		{
			if (region.cbll(range.wtg()))
			{
				if (region.cblo(range.wtc()))
				{
					if (region.cblo(range.wth()))
					{
						if (this.columnShift != 0)
						{
							// Full-height ranges, from row 0 to maxRow, keep their rows.
							if (range.wtb() != 0 || range.wtg() != maxRow)
							{
								first = range.wtb() + this.columnShift;

								if (range.wte())
								{
									// Both row ends are rewritable, with the same clamping as
									// TryShiftArea. Example: rows 10 to 20 with columnShift -15
									// give -5 and 5, so the first row is clamped to 0 and
									// WriteArea gets 0, -1, 5, -1.
									if (range.wtj())
									{
										last = range.wtg() + this.columnShift;

										if (first < 0)
										{
											if (last < 0)
											{
												return true;
											}

											first = 0;
										}
										else if (last < 0)
										{
											last = 0;
										}
										else if (first > maxRow)
										{
											if (last > maxRow)
											{
												return true;
											}

											first = maxRow;
										}
										else if (last > maxRow)
										{
											last = maxRow;
										}

										this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

										this.buxw.WriteArea((first == range.wtb()) ? (-1) : (first),
													  (-1),
													  (last == range.wtg()) ? (-1) : (last),
													  (-1));

										if (this.notifyCellChange || this.notifyRangeChange)
										{
											this.RaiseChange(AllChanges);

											this.notifyCellChange = false;

											this.notifyRangeChange = false;
										}
									}
									else
									{
										// First row rewritten, last row an offset. Example: maxRow
										// 65535, rows 100 to 200, columnShift 5, context outside
										// area. WriteArea sets the first row to 105 and SetArea
										// applies -5 to the last-row offset. When the shifted last
										// row would pass maxRow, the delta is wtg - maxRow
										// instead.
										if (first < 0)
										{
											first = 0;
										}
										else if (first > maxRow)
										{
											if (this.shiftAllowed && range.wtg() + this.columnShift > maxRow)
											{
												return true;
											}

											first = maxRow;
										}

										if (first != range.wtb())
										{
											this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

											this.buxw.WriteArea(first,
														  -1,
														  -1,
														  -1);

											if (this.notifyCellChange || this.notifyRangeChange)
											{
												this.RaiseChange(AllChanges);

												this.notifyCellChange = false;

												this.notifyRangeChange = false;
											}
										}

										if (this.shiftAllowed)
										{
											shifted = range.wtg() + this.columnShift;

											if (!this.targetInArea)
											{
												this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

												this.buxw.SetArea(0,
															  0,
															  (shifted > maxRow) ? (range.wtg() - maxRow) : ((-this.columnShift)),
															  0);

												if (this.notifyCellChange || this.notifyRangeChange)
												{
													this.RaiseChange(AllChanges);

													this.notifyCellChange = false;

													this.notifyRangeChange = false;
												}
											}
											else if (shifted > maxRow)
											{
												this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

												this.buxw.SetArea(0,
															  0,
															  shifted - maxRow,
															  0);

												if (this.notifyCellChange || this.notifyRangeChange)
												{
													this.RaiseChange(AllChanges);

													this.notifyCellChange = false;

													this.notifyRangeChange = false;
												}
											}
											else if (this.notifyCellChange)
											{
												this.RaiseChange(ChangeFlags.CellChanged);

												this.notifyCellChange = false;
											}
										}
									}
								}
								else if (range.wtj())
								{
									last = range.wtg() + this.columnShift;

									if (last < 0)
									{
										last = 0;
									}
									else if (last > maxRow)
									{
										if (this.shiftAllowed && first > maxRow)
										{
											return true;
										}

										last = maxRow;
									}

									if (last != range.wtg())
									{
										this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

										this.buxw.WriteArea((-1),
													  (-1),
													  (last),
													  (-1));

										if (this.notifyCellChange || this.notifyRangeChange)
										{
											this.RaiseChange(AllChanges);

											this.notifyCellChange = false;

											this.notifyRangeChange = false;
										}
									}

									if (this.shiftAllowed)
									{
										if (!this.targetInArea)
										{
											this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

											this.buxw.SetArea((-this.columnShift),
														  0,
														  0,
														  0);

											if (this.notifyCellChange || this.notifyRangeChange)
											{
												this.RaiseChange(AllChanges);

												this.notifyCellChange = false;

												this.notifyRangeChange = false;
											}
										}
										else if (this.notifyCellChange)
										{
											this.RaiseChange(ChangeFlags.CellChanged);

											this.notifyCellChange = false;
										}
									}
								}
								else if (this.shiftAllowed)
								{
									if (first > maxRow)
									{
										return true;
									}

									shifted = range.wtg() + this.columnShift;

									if (!this.targetInArea)
									{
										this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

										this.buxw.SetArea(-this.columnShift,
													  0,
													  (shifted > maxRow) ? (range.wtg() - maxRow) : (-this.columnShift),
													  0);

										if (this.notifyCellChange || this.notifyRangeChange)
										{
											this.RaiseChange(AllChanges);

											this.notifyCellChange = false;

											this.notifyRangeChange = false;
										}
									}
									else if (shifted > maxRow)
									{
										this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

										this.buxw.SetArea(0,
												 0,
												 shifted - maxRow,
												 0);

										if (this.notifyCellChange || this.notifyRangeChange)
										{
											this.RaiseChange(AllChanges);

											this.notifyCellChange = false;

											this.notifyRangeChange = false;
										}
									}
									else if (this.notifyCellChange)
									{
										this.RaiseChange(ChangeFlags.CellChanged);

										this.notifyCellChange = false;
									}
								}
							}
						}

						// Column ends follow the same pattern with rowShift, maxColumn and the
						// wtf/wtk flags, and are skipped for ranges that span every column. Row
						// and column handling can both run for one range, and each steps the
						// reader back before it writes.
						if (this.rowShift != 0 && (range.wtc() != 0 || range.wth() != maxColumn))
						{
							if (range.wtf())
							{
								first = range.wtc() + this.rowShift;

								if (range.wtk())
								{
									last = range.wth() + this.rowShift;

									if (first < 0)
									{
										if (last < 0)
										{
											return true;
										}

										first = 0;
									}
									else if (last < 0)
									{
										last = 0;
									}
									else if (first > maxColumn)
									{
										if (last > maxColumn)
										{
											return true;
										}

										first = maxColumn;
									}
									else if (last > maxColumn)
									{
										last = maxColumn;
									}

									this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

									this.buxw.WriteArea((-1),
											      (first == range.wtc()) ? (-1) : (first),
											      (-1),
											      (last == range.wth()) ? (-1) : (last));

									if (this.notifyCellChange || this.notifyRangeChange)
									{
										this.RaiseChange(AllChanges);

										this.notifyCellChange = false;

										this.notifyRangeChange = false;
									}
								}
								else
								{
									if (first < 0)
									{
										first = 0;
									}
									else if (first > maxColumn)
									{
										if (this.shiftAllowed && range.wth() + this.rowShift > maxColumn)
										{
											return true;
										}

										first = maxColumn;
									}

									if (first != range.wtc())
									{
										this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

										this.buxw.WriteArea((-1),
												      (first),
												      (-1),
												      (-1));

										if (this.notifyCellChange || this.notifyRangeChange)
										{
											this.RaiseChange(AllChanges);

											this.notifyCellChange = false;

											this.notifyRangeChange = false;
										}
									}

									if (this.shiftAllowed)
									{
										shifted = range.wth() + this.rowShift;

										if (!this.targetInArea)
										{
											this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

											this.buxw.SetArea(0,
														  0,
														  0,
														  (shifted > maxColumn) ? (range.wth() - maxColumn) : (-this.rowShift));

											if (this.notifyCellChange || this.notifyRangeChange)
											{
												this.RaiseChange(AllChanges);

												this.notifyCellChange = false;

												this.notifyRangeChange = false;
											}
										}
										else if (shifted > maxColumn)
										{
											this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

											this.buxw.SetArea(0,
														  0,
														  0,
														  shifted - maxColumn);

											if (this.notifyCellChange || this.notifyRangeChange)
											{
												this.RaiseChange(AllChanges);

												this.notifyCellChange = false;

												this.notifyRangeChange = false;
											}
										}
										else if (this.notifyCellChange)
										{
											this.RaiseChange(ChangeFlags.CellChanged);

											this.notifyCellChange = false;
										}
									}
								}
							}
							else if (range.wtk())
							{
								last = range.wth() + this.rowShift;

								if (last < 0)
								{
									last = 0;
								}
								else if (last > maxColumn)
								{
									if (this.shiftAllowed && range.wtc() + this.rowShift > maxColumn)
									{
										return true;
									}

									last = maxColumn;
								}

								if (last != range.wth())
								{
									this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

									this.buxw.WriteArea((-1),
											      (-1),
											      (-1),
												  (last));

									if (this.notifyCellChange || this.notifyRangeChange)
									{
										this.RaiseChange(AllChanges);

										this.notifyCellChange = false;

										this.notifyRangeChange = false;
									}
								}

								if (this.shiftAllowed)
								{
									if (!this.targetInArea)
									{
										this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

										this.buxw.SetArea(0,
													  (-this.rowShift),
													  0,
													  0);

										if (this.notifyCellChange || this.notifyRangeChange)
										{
											this.RaiseChange(AllChanges);

											this.notifyCellChange = false;

											this.notifyRangeChange = false;
										}
									}
									else if (this.notifyCellChange)
									{
										this.RaiseChange(ChangeFlags.CellChanged);

										this.notifyCellChange = false;
									}
								}
							}
							else if (this.shiftAllowed)
							{
								if (range.wtc() + this.rowShift > maxColumn)
								{
									return true;
								}

								shifted = range.wth() + this.rowShift;

								if (!this.targetInArea)
								{
									this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

									this.buxw.SetArea(0,
												  (-this.rowShift),
												  0,
												  (shifted > maxColumn) ? (range.wth() - maxColumn) : (-this.rowShift));

									if (this.notifyCellChange || this.notifyRangeChange)
									{
										this.RaiseChange(AllChanges);

										this.notifyCellChange = false;

										this.notifyRangeChange = false;
									}
								}
								else if (shifted > maxColumn)
								{
									this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

									this.buxw.SetArea(0,
												  0,
												  0,
												  shifted - maxColumn);

									if (this.notifyCellChange || this.notifyRangeChange)
									{
										this.RaiseChange(AllChanges);

										this.notifyCellChange = false;

										this.notifyRangeChange = false;
									}
								}
								else if (this.notifyCellChange)
								{
									this.RaiseChange(ChangeFlags.CellChanged);

									this.notifyCellChange = false;
								}
							}
						}
					}
					else
					{
						// Last column outside area. The first column moves: it is rewritten when
						// wtf is true and adjusted as an offset otherwise. With the context inside
						// area, a last-column offset (wtk false) also gets rowShift, and rows are
						// adjusted only as offsets.
						if (this.rowShift != 0)
						{
							if (range.wtc() != 0 || range.wth() != maxColumn)
							{
								if (range.wtf())
								{
									first = range.wtc() + this.rowShift;

									if (first < 0)
									{
										first = 0;
									}
									else if (first > maxColumn)
									{
										first = maxColumn;
									}

									if (first != range.wtc())
									{
										this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

										this.buxw.WriteArea((-1),
												      (first),
												      (-1),
												      (-1));

										if (this.notifyCellChange || this.notifyRangeChange)
										{
											this.RaiseChange(AllChanges);

											this.notifyCellChange = false;

											this.notifyRangeChange = false;
										}
									}
								}
								else if (this.shiftAllowed)
								{
									shifted = range.wtc() + this.rowShift;

									if (!this.targetInArea)
									{
										this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

										this.buxw.SetArea(0,
													  (shifted > maxColumn) ? (range.wtc() - maxColumn) : (-this.rowShift),
													  0,
													  0);

										if (this.notifyCellChange || this.notifyRangeChange)
										{
											this.RaiseChange(AllChanges);

											this.notifyCellChange = false;

											this.notifyRangeChange = false;
										}
									}
									else if (shifted > maxColumn)
									{
										this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

										this.buxw.SetArea(0,
													  shifted - maxColumn,
													  0,
													  0);

										if (this.notifyCellChange || this.notifyRangeChange)
										{
											this.RaiseChange(AllChanges);

											this.notifyCellChange = false;

											this.notifyRangeChange = false;
										}
									}
									else if (this.notifyCellChange)
									{
										this.RaiseChange(ChangeFlags.CellChanged);

										this.notifyCellChange = false;
									}
								}

								if (this.shiftAllowed && this.targetInArea && !range.wtk())
								{
									this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

									this.buxw.SetArea(0,
												  0,
												  0,
												  this.rowShift);

									if (this.notifyRangeChange)
									{
										this.RaiseChange(ChangeFlags.RangeChanged);

										this.notifyRangeChange = false;
									}
								}
							}
						}

						if (this.shiftAllowed && this.targetInArea && this.columnShift != 0 && (range.wtb() != 0 || range.wtg() != maxRow))
						{
							if (range.wte())
							{
								if (!range.wtj())
								{
									this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

									this.buxw.SetArea(0,
												  0,
												  this.columnShift,
												  0);

									if (this.notifyRangeChange)
									{
										this.RaiseChange(ChangeFlags.RangeChanged);

										this.notifyRangeChange = false;
									}
								}
							}
							else if (range.wtj())
							{
								this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

								this.buxw.SetArea(this.columnShift,
											  0,
											  0,
											  0);

								if (this.notifyRangeChange)
								{
									this.RaiseChange(ChangeFlags.RangeChanged);

									this.notifyRangeChange = false;
								}
							}
							else
							{
								this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

								this.buxw.SetArea(this.columnShift,
											  0,
											  this.columnShift,
											  0);

								if (this.notifyRangeChange)
								{
									this.RaiseChange(ChangeFlags.RangeChanged);

									this.notifyRangeChange = false;
								}
							}
						}
					}
				}
				else
				{
					// First column outside area. The last column moves if it is inside;
					// offset-only adjustments follow for the first column and for rows when the
					// context is inside area.
					if (this.rowShift != 0)
					{
						if (range.wtc() != 0 || range.wth() != maxColumn)
						{
							if (region.cblo(range.wth()))
							{
								if (range.wtk())
								{
									last = range.wth() + this.rowShift;

									if (last < 0)
									{
										last = 0;
									}
									else if (last > maxColumn)
									{
										last = maxColumn;
									}

									if (last != range.wth())
									{
										this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

										this.buxw.WriteArea((-1),
												      (-1),
												      (-1),
													  (last));

										if (this.notifyCellChange || this.notifyRangeChange)
										{
											this.RaiseChange(AllChanges);

											this.notifyCellChange = false;

											this.notifyRangeChange = false;
										}
									}
								}
								else if (this.shiftAllowed)
								{
									shifted = range.wth() + this.rowShift;

									if (!this.targetInArea)
									{
										this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

										this.buxw.SetArea(0,
													  0,
													  0,
													  (shifted > maxColumn) ? (range.wth() - maxColumn) : (-this.rowShift));

										if (this.notifyCellChange || this.notifyRangeChange)
										{
											this.RaiseChange(AllChanges);

											this.notifyCellChange = false;

											this.notifyRangeChange = false;
										}
									}
									else if (shifted > maxColumn)
									{
										this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

										this.buxw.SetArea(0,
													  0,
													  0,
													  shifted - maxColumn);

										if (this.notifyCellChange || this.notifyRangeChange)
										{
											this.RaiseChange(AllChanges);

											this.notifyCellChange = false;

											this.notifyRangeChange = false;
										}
									}
									else if (this.notifyCellChange)
									{
										this.RaiseChange(ChangeFlags.CellChanged);

										this.notifyCellChange = false;
									}
								}
							}
							else if (this.shiftAllowed && this.targetInArea && !range.wtk())
							{
								this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

								this.buxw.SetArea(0,
											  0,
											  0,
											  this.rowShift);

								if (this.notifyRangeChange)
								{
									this.RaiseChange(ChangeFlags.RangeChanged);

									this.notifyRangeChange = false;
								}
							}

							if (this.shiftAllowed && this.targetInArea && !range.wtf())
							{
								this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

								this.buxw.SetArea(0,
											  this.rowShift,
											  0,
											  0);

								if (this.notifyRangeChange)
								{
									this.RaiseChange(ChangeFlags.RangeChanged);

									this.notifyRangeChange = false;
								}
							}
						}
					}

					if (this.shiftAllowed && this.columnShift != 0 && (range.wtb() != 0 || range.wtg() != maxRow))
					{
						if (this.targetInArea)
						{
							if (range.wte())
							{
								if (!range.wtj())
								{
									this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

									this.buxw.SetArea(0,
												  0,
												  this.columnShift,
												  0);

									if (this.notifyRangeChange)
									{
										this.RaiseChange(ChangeFlags.RangeChanged);

										this.notifyRangeChange = false;
									}
								}
							}
							else if (range.wtj())
							{
								this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

								this.buxw.SetArea(this.columnShift,
											  0,
											  0,
											  0);

								if (this.notifyRangeChange)
								{
									this.RaiseChange(ChangeFlags.RangeChanged);

									this.notifyRangeChange = false;
								}
							}
							else
							{
								this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

								this.buxw.SetArea(this.columnShift,
											  0,
											  this.columnShift,
											  0);

								if (this.notifyRangeChange)
								{
									this.RaiseChange(ChangeFlags.RangeChanged);

									this.notifyRangeChange = false;
								}
							}
						}
						else if (this.notifyCellChange)
						{
							this.RaiseChange(ChangeFlags.CellChanged);

							this.notifyCellChange = false;
						}
					}
				}
			}
			else
			{
				// Last row outside area. The first row moves when both columns lie within area's
				// column span: it is rewritten if wte is true and adjusted as an offset otherwise.
				// Row offsets of relative ends, and the column offsets below, change only with the
				// context inside area.
				if (this.columnShift != 0)
				{
					if (range.wtb() != 0 || range.wtg() != maxRow)
					{
						if (region.StartColumn <= range.wtc() && region.EndColumn >= range.wth())
						{
							if (range.wte())
							{
								first = range.wtb() + this.columnShift;

								if (first < 0)
								{
									first = 0;
								}
								else if (first > maxRow)
								{
									first = maxRow;
								}

								if (first != range.wtb())
								{
									this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

									this.buxw.WriteArea((first),
												  (-1),
												  (-1),
												  (-1));

									if (this.notifyCellChange || this.notifyRangeChange)
									{
										this.RaiseChange(AllChanges);

										this.notifyCellChange = false;

										this.notifyRangeChange = false;
									}
								}
							}
							else if (this.shiftAllowed)
							{
								shifted = range.wtb() + this.columnShift;

								if (!this.targetInArea)
								{
									this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

									this.buxw.SetArea((shifted > maxRow) ? (range.wtb() - maxRow) : ((-this.columnShift)),
												  0,
												  0,
												  0);

									if (this.notifyCellChange || this.notifyRangeChange)
									{
										this.RaiseChange(AllChanges);

										this.notifyCellChange = false;

										this.notifyRangeChange = false;
									}
								}
								else if (shifted > maxRow)
								{
									this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

									this.buxw.SetArea(shifted - maxRow,
												  0,
												  0,
												  0);

									if (this.notifyCellChange || this.notifyRangeChange)
									{
										this.RaiseChange(AllChanges);

										this.notifyCellChange = false;

										this.notifyRangeChange = false;
									}
								}
								else if (this.notifyCellChange)
								{
									this.RaiseChange(ChangeFlags.CellChanged);

									this.notifyCellChange = false;
								}
							}
						}
						else if (this.shiftAllowed && this.targetInArea && !range.wte())
						{
							this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

							this.buxw.SetArea(this.columnShift,
										  0,
										  0,
										  0);

							if (this.notifyRangeChange)
							{
								this.RaiseChange(ChangeFlags.RangeChanged);

								this.notifyRangeChange = false;
							}
						}

						if (this.shiftAllowed && this.targetInArea && !range.wtj())
						{
							this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

							this.buxw.SetArea(0,
										  0,
										  this.columnShift,
										  0);

							if (this.notifyRangeChange)
							{
								this.RaiseChange(ChangeFlags.RangeChanged);

								this.notifyRangeChange = false;
							}
						}
					}
				}

				// Example: rowShift 3 with wtf and wtk both false gives SetArea(0, 3, 0, 3). With
				// wtf true and wtk false, only the last-column delta is 3.
				if (this.shiftAllowed && this.targetInArea && this.rowShift != 0 && (range.wtc() != 0 || range.wth() != maxColumn))
				{
					if (range.wtf())
					{
						if (!range.wtk())
						{
							this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

							this.buxw.SetArea(0,
										  0,
										  0,
										  this.rowShift);

							if (this.notifyRangeChange)
							{
								this.RaiseChange(ChangeFlags.RangeChanged);

								this.notifyRangeChange = false;
							}
						}
					}
					else if (range.wtk())
					{
						this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

						this.buxw.SetArea(0,
									  this.rowShift,
									  0,
									  0);

						if (this.notifyRangeChange)
						{
							this.RaiseChange(ChangeFlags.RangeChanged);

							this.notifyRangeChange = false;
						}
					}
					else
					{
						this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

						this.buxw.SetArea(0,
									  this.rowShift,
									  0,
									  this.rowShift);

						if (this.notifyRangeChange)
						{
							this.RaiseChange(ChangeFlags.RangeChanged);

							this.notifyRangeChange = false;
						}
					}
				}
			}
		}
		else
		{
			// First row outside area. The last row moves when it lies in area and the columns fit;
			// the remaining relative ends get offset deltas only when the context is inside area.
			if (this.columnShift != 0)
			{
				if (range.wtb() != 0 || range.wtg() != maxRow)
				{
					if (region.cbll(range.wtg()) && region.StartColumn <= range.wtc() && region.EndColumn >= range.wth())
					{
						if (range.wtj())
						{
							last = range.wtg() + this.columnShift;

							if (last < 0)
							{
								last = 0;
							}
							else if (last > maxRow)
							{
								last = maxRow;
							}

							if (last != range.wtg())
							{
								this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

								this.buxw.WriteArea((-1),
											  (-1),
											  (last),
											  (-1));

								if (this.notifyCellChange || this.notifyRangeChange)
								{
									this.RaiseChange(AllChanges);

									this.notifyCellChange = false;

									this.notifyRangeChange = false;
								}
							}
						}
						else if (this.shiftAllowed)
						{
							shifted = range.wtg() + this.columnShift;

							if (!this.targetInArea)
							{
								this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

								this.buxw.SetArea(0,
											  0,
											  (shifted > maxRow) ? (range.wtg() - maxRow) : ((-this.columnShift)),
											  0);

								if (this.notifyCellChange || this.notifyRangeChange)
								{
									this.RaiseChange(AllChanges);

									this.notifyCellChange = false;

									this.notifyRangeChange = false;
								}
							}
							else if (shifted > maxRow)
							{
								this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

								this.buxw.SetArea(0,
											  0,
											  (shifted - maxRow),
											  0);

								if (this.notifyCellChange || this.notifyRangeChange)
								{
									this.RaiseChange(AllChanges);

									this.notifyCellChange = false;

									this.notifyRangeChange = false;
								}
							}
							else if (this.notifyCellChange)
							{
								this.RaiseChange(ChangeFlags.CellChanged);

								this.notifyCellChange = false;
							}
						}
					}
					else if (this.shiftAllowed && this.targetInArea && !range.wtj())
					{
						this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

						this.buxw.SetArea(0,
									  0,
									  this.columnShift,
									  0);

						if (this.notifyRangeChange)
						{
							this.RaiseChange(ChangeFlags.RangeChanged);

							this.notifyRangeChange = false;
						}
					}

					if (this.shiftAllowed && this.targetInArea && !range.wte())
					{
						this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

						this.buxw.SetArea(this.columnShift,
									  0,
									  0,
									  0);

						if (this.notifyRangeChange)
						{
							this.RaiseChange(ChangeFlags.RangeChanged);

							this.notifyRangeChange = false;
						}
					}
				}
			}

			if (this.shiftAllowed && this.targetInArea && this.rowShift != 0)
			{
				if (range.wtc() != 0 || range.wth() != maxColumn)
				{
					if (range.wtf())
					{
						if (!range.wtk())
						{
							this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

							this.buxw.SetArea(0,
										  0,
										  0,
										  this.rowShift);

							if (this.notifyRangeChange)
							{
								this.RaiseChange(ChangeFlags.RangeChanged);

								this.notifyRangeChange = false;
							}
						}
					}
					else if (range.wtk())
					{
						this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

						this.buxw.SetArea(0,
									  this.rowShift,
									  0,
									  0);

						if (this.notifyRangeChange)
						{
							this.RaiseChange(ChangeFlags.RangeChanged);

							this.notifyRangeChange = false;
						}
					}
					else
					{
						this.buxw.AdvanceTokenBy(-this.buxw.ReadSheetIndex());

						this.buxw.SetArea(0,
									  this.rowShift,
									  0,
									  this.rowShift);

						if (this.notifyRangeChange)
						{
							this.RaiseChange(ChangeFlags.RangeChanged);

							this.notifyRangeChange = false;
						}
					}
				}
			}
		}

		return false;
	}
}
