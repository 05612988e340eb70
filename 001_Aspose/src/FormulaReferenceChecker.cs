/*
 * Decides whether formulas depend, directly or through names, ranges and array formulas, on one
 * target cell. HasDependencyInNode walks an expression down to references, and
 * HasDependencyInRange checks single cells directly or scans an area through Context.alwh.cbmz
 * with this object as the IMatcher, so Matches sees each cell and passes formulas to the abstract
 * IsReferenceDependent. Scanned areas are remembered per sheet in EvaluationCache; an entry is
 * added before its scan, so meeting the same range again during that scan does not start a second
 * scan. Subclasses supply the dependency test and how results are captured, saved, restored and
 * applied.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;


internal abstract class FormulaReferenceChecker : IMatcher
{
	protected readonly int TargetSheet;

	protected readonly int TargetRow;

	protected readonly int TargetColumn;

	/// <summary>
	/// Seeded with one StringTable key mapped to 0; the second constructor shares a caller's table
	/// and adds that key only when absent, because Hashtable.Add throws on a duplicate key.
	/// </summary>
	protected readonly Hashtable LookupTable;

	/// <summary>
	/// Keys are the sheet number, a separator and the range address; the cache lasts as long as
	/// this checker, so later queries reuse ranges already scanned.
	/// </summary>
	protected readonly Hashtable EvaluationCache;

	internal EvalContext3 Context;

	/// <summary>
	/// One record reused for every cell probe and overwritten by each lookup, so anything needed
	/// from it must be read before a nested probe.
	/// </summary>
	protected readonly CellRecord4 ProbeRecord;

	/// <summary>
	/// Set while scanning an area that contains the target cell, so Matches can count the target
	/// itself once instead of inspecting its formula.
	/// </summary>
	protected bool PendingSelfRef;

	/// <summary>
	/// Running flag for the current scan; range checks save it, clear it to learn what one scan
	/// finds, then set it again if it was set before.
	/// </summary>
	protected bool DependencyFound;

	internal abstract bool IsReferenceDependent(int sheetIndex, FormulaCell formulaCell);

	protected abstract object CaptureState();

	protected abstract object SaveResult(object state);

	protected abstract void RestoreResult(object result);

	protected abstract void ApplyResult(object result, Aspose.Cells.CellArea area);

	protected abstract void StoreValues(long[] values);

	protected abstract void StoreValuesWithFlag(long[] values, bool flag);

	internal FormulaReferenceChecker(int sheetIndex, int row, int column, EvalContext3 context)
	{
		ProbeRecord = new CellRecord4();
		TargetSheet = sheetIndex;
		TargetRow = row;
		TargetColumn = column;
		Context = context;
		LookupTable = new Hashtable();
		LookupTable.Add(StringTable.xjd(-301128868), 0);
		EvaluationCache = new Hashtable();
	}

	internal FormulaReferenceChecker(int sheetIndex, int row, int column, EvalContext3 context, Hashtable lookupTable)
	{
		ProbeRecord = new CellRecord4();
		TargetSheet = sheetIndex;
		TargetRow = row;
		TargetColumn = column;
		Context = context;
		LookupTable = lookupTable;
		if (!lookupTable.Contains(StringTable.xjd(-301128868)))
		{
			lookupTable.Add(StringTable.xjd(-301128868), 0);
		}
		EvaluationCache = new Hashtable();
	}

	internal EvalContext3 GetContext()
	{
		return Context;
	}

	internal void SetContext(EvalContext3 value)
	{
		Context = value;
	}

	public int GetTargetRow()
	{
		return this.TargetRow;
	}

	public int GetTargetColumn()
	{
		return this.TargetColumn;
	}

	/// <summary>
	/// Non-formula cells never match. Reaching the target cell during a self-containing scan
	/// consumes PendingSelfRef, records a dependency and returns false, so the target's own formula
	/// is not examined.
	/// </summary>
	public bool Matches(TreeNode node, int index)
	{
		CellRecord4 record = node.ExchangeValue(index, this.ProbeRecord);
		if (record.bwad != ValueKind5.Formula)
		{
			return false;
		}
		if (this.PendingSelfRef && node.GetDepth() == this.TargetRow && node.onh(index) == this.TargetColumn)
		{
			this.PendingSelfRef = false;
			this.DependencyFound = true;
			return false;
		}
		if (this.IsReferenceDependent(this.Context.alwt, (FormulaCell)record.bwae))
		{
			this.DependencyFound = true;
			return true;
		}
		return false;
	}

	internal bool HasDependencyInQuery(FormulaTokenReader reader)
	{
		ReferenceProbe probe = new FormulaReferenceChecker.ReferenceProbe(this, reader);
		reader.VisitTokens((ExpressionSource2)probe);
		return probe.Found;
	}

	/// <summary>
	/// All function arguments and both operator sides are visited even after a hit, because the
	/// loop keeps going and | does not short-circuit, so every reference is checked and cached. A
	/// null argument array means no dependency.
	/// </summary>
	internal bool HasDependencyInNode(FormulaValue2 node)
	{
		switch (node.nqj())
		{
		case ValueKind4.Function:
		{
			FormulaValue2[] arguments = ((FormulaFunction)node).GetArguments();
			if (arguments == null)
			{
				return false;
			}
			bool flag = false;
			foreach (FormulaValue2 argument in arguments)
			{
				if (this.HasDependencyInNode(argument))
				{
					flag = true;
				}
			}
			return flag;
		}
		case ValueKind4.Operator:
			if (((FormulaNodeBase)node).IsVolatile())
			{
				return this.HasDependencyInNode(((ForwardingExpression)node).GetInner());
			}
			return this.HasDependencyInNode(((ReferenceOperator)node).GetLeft()) | this.HasDependencyInNode(((ReferenceOperator)node).GetRight());
		case ValueKind4.Name:
			return this.HasDependencyInNode(node.ziu(this.Context));
		case ValueKind4.Reference:
			return this.HasDependencyInRange(((ReferenceExpression)node).GetArea());
		default:
			return false;
		}
	}

	internal bool HasDependencyInRange(CellRange chain)
	{
		// No sheet info, or the context's own alwu, means the current sheet alwt; a single-sheet
		// span uses that sheet; a multi-sheet span leaves startSheetIndex at -1 for the branch
		// further down.
		ArrayCellInfo sheetInfo = chain.wsz();
		int startSheetIndex = -1;
		if (sheetInfo == null || sheetInfo == this.Context.alwu)
		{
			startSheetIndex = this.Context.alwt;
		}
		else
		{
			// When abau rejects bfth the reference counts as independent and nothing is scanned.
			if (!this.Context.alwv.abau((int)sheetInfo.bfth))
			{
				return false;
			}
			if (sheetInfo.bfti == sheetInfo.bftj)
			{
				startSheetIndex = sheetInfo.bfti;
			}
		}
		bool flag = false;
		// Saved because the scans below switch sheets with alww; every early return comes before
		// any switch, so the restore at the end covers all of them.
		int alwt = this.Context.alwt;
		if (startSheetIndex > -1)
		{
			if (chain.wto())
			{
				if (startSheetIndex == this.TargetSheet && chain.wtb() == this.TargetRow && chain.wtc() == this.TargetColumn)
				{
					return true;
				}
				flag = this.IsCellDependent(startSheetIndex, chain.wtb(), chain.wtc());
			}
			else
			{
				Aspose.Cells.CellArea cellArea_ = chain.wtu();
				CellEvalEntry entry = null;
				object obj = NumberFormatter.aped(startSheetIndex) + StringTable.xjd(-301352893) + FormatRangeKey(cellArea_);
				object obj2 = this.EvaluationCache[obj];
				if (obj2 != null)
				{
					entry = (CellEvalEntry)obj2;
				}
				else
				{
					// Otherwise takes an entry for the same area, or a finished entry whose
					// relation from cblm is Inside.
					entry = this.FindCachedEntry(startSheetIndex, cellArea_);
				}
				if (entry != null)
				{
					// An entry with no dependency, including one still provisional because this
					// range is being scanned further up the call chain, ends here with false; this
					// is what stops cycles.
					if (!entry.HasDependency)
					{
						return false;
					}
					this.DependencyFound = true;
					if (entry.SavedResult != null)
					{
						// When cbll holds between the stored and requested areas the saved result
						// is restored as is; otherwise ApplyResult adapts it to the requested
						// area.
						if (entry.Area.cbll(cellArea_))
						{
							this.RestoreResult(entry.SavedResult);
						}
						else
						{
							this.ApplyResult(entry.SavedResult, cellArea_);
						}
					}
					return true;
				}
				bool flag2 = this.PendingSelfRef;
				entry = new FormulaReferenceChecker.CellEvalEntry(startSheetIndex, cellArea_);
				this.EvaluationCache.Add(obj, entry);
				object key = this.CaptureState();
				if (startSheetIndex != this.Context.alwt)
				{
					this.Context.alww(startSheetIndex);
				}
				// An area holding the target is a dependency whatever the scan finds; the scan
				// still runs, with PendingSelfRef set, so the other cells are visited.
				if (startSheetIndex == this.TargetSheet && cellArea_.cblo(this.TargetRow, this.TargetColumn))
				{
					this.PendingSelfRef = true;
					this.Context.alwh.cbmz(cellArea_, cellArea_.StartRow, cellArea_.StartColumn, this, false, false);
					flag = true;
				}
				else
				{
					this.PendingSelfRef = false;
					bool bool_ = this.DependencyFound;
					this.DependencyFound = false;
					this.Context.alwh.cbmz(cellArea_, cellArea_.StartRow, cellArea_.StartColumn, this, false, false);
					flag = this.DependencyFound;
					if (bool_)
					{
						this.DependencyFound = true;
					}
				}
				this.PendingSelfRef = flag2;
				entry.IsProvisional = false;
				if (flag)
				{
					entry.HasDependency = true;
					// SaveResult gets the state captured before the scan, so a later hit on this
					// range can replay it through RestoreResult or ApplyResult.
					entry.SavedResult = this.SaveResult(key);
				}
			}
		}
		else
		{
			startSheetIndex = sheetInfo.bfti;
			int bftj = sheetInfo.bftj;
			if (chain.wto())
			{
				if (chain.wtb() == this.TargetRow && chain.wtc() == this.TargetColumn && this.TargetSheet >= startSheetIndex && this.TargetSheet <= bftj)
				{
					// Every sheet of the span is visited even after a hit; the target sheet itself
					// counts as a dependency without a lookup.
					for (; startSheetIndex <= bftj; startSheetIndex++)
					{
						if (startSheetIndex == this.TargetSheet)
						{
							flag = true;
						}
						else if (this.IsCellDependent(startSheetIndex, chain.wtb(), chain.wtc()))
						{
							flag = true;
						}
					}
				}
				else
				{
					while (startSheetIndex <= bftj)
					{
						if (this.IsCellDependent(startSheetIndex, chain.wtb(), chain.wtc()))
						{
							flag = true;
						}
						startSheetIndex++;
					}
				}
			}
			else
			{
				this.DependencyFound = false;
				this.PendingSelfRef = false;
				Aspose.Cells.CellArea cellArea = chain.wtu();
				string key2 = FormatRangeKey(cellArea);
				// Works out once whether the target lies inside the area on some sheet of the
				// span; the loop then ORs each sheet's result into flag.
				bool flag3 = cellArea.cblo(this.TargetRow, this.TargetColumn) && this.TargetSheet >= startSheetIndex && this.TargetSheet <= bftj;
				for (; startSheetIndex <= bftj; startSheetIndex++)
				{
					CellEvalEntry entry2 = null;
					object obj3 = NumberFormatter.aped(startSheetIndex) + StringTable.xjd(-301352893) + key2;
					object obj2 = this.EvaluationCache[obj3];
					if (obj2 != null)
					{
						entry2 = (CellEvalEntry)obj2;
					}
					else
					{
						entry2 = this.FindCachedEntry(startSheetIndex, cellArea);
					}
					if (entry2 != null)
					{
						if (entry2.HasDependency)
						{
							if (entry2.SavedResult != null)
							{
								if (entry2.Area.cbll(cellArea))
								{
									this.RestoreResult(entry2.SavedResult);
								}
								else
								{
									this.ApplyResult(entry2.SavedResult, cellArea);
								}
							}
							flag = true;
						}
					}
					else
					{
						entry2 = new FormulaReferenceChecker.CellEvalEntry(startSheetIndex, cellArea);
						this.EvaluationCache.Add(obj3, entry2);
						object key3 = this.CaptureState();
						bool flag4 = this.DependencyFound;
						this.DependencyFound = false;
						if (startSheetIndex != this.Context.alwt)
						{
							this.Context.alww(startSheetIndex);
						}
						if (flag3 && startSheetIndex == this.TargetSheet)
						{
							this.PendingSelfRef = true;
							this.Context.alwh.cbmz(cellArea, cellArea.StartRow, cellArea.StartColumn, this, false, false);
							this.PendingSelfRef = false;
							this.DependencyFound = true;
						}
						else
						{
							this.Context.alwh.cbmz(cellArea, cellArea.StartRow, cellArea.StartColumn, this, false, false);
						}
						entry2.IsProvisional = false;
						if (this.DependencyFound)
						{
							flag = true;
							entry2.HasDependency = true;
							entry2.SavedResult = this.SaveResult(key3);
						}
						else if (flag4)
						{
							this.DependencyFound = true;
						}
					}
				}
			}
		}
		if (this.Context.alwt != alwt)
		{
			this.Context.alww(alwt);
		}
		if (flag)
		{
			this.DependencyFound = true;
		}
		return flag;
	}

	/// <summary>
	/// Looks the cell up in the sheet's row store, passing the column through ProbeRecord; a
	/// missing or non-formula cell is not dependent.
	/// </summary>
	private bool IsCellDependent(int sheetIndex, int row, int column)
	{
		this.ProbeRecord.bwab = (short)column;
		CellRecord4 record = this.Context.alwv.aayh[sheetIndex].Cells.Rows.chom.vyf(row, this.ProbeRecord, 4);
		if (record == null || record.bwad != ValueKind5.Formula)
		{
			return false;
		}
		return this.IsReferenceDependent(sheetIndex, (FormulaCell)record.bwae);
	}

	/// <summary>
	/// Loads the formula's tokens into a reader; an empty stream or a leading token 2 gives false.
	/// A leading token 1 must be a lone range whose target is usable; the reader is then reloaded
	/// with the target's ArrayFormula data. When target.avdj() holds, the area's cells are
	/// collected, turned into longs by FormulaCell.avde and passed to StoreValues before the check
	/// and StoreValuesWithFlag after it. The query runs on a copy of Context, so the sheet switch
	/// and adry leave the caller's context as it was.
	/// </summary>
	protected bool EvaluateArrayFormula(int sheetIndex, FormulaCell formulaCell)
	{
		FormulaTokenReader reader = this.Context.alxc();
		reader.WriteBytes(formulaCell.avcy, 0, -1);
		if (!reader.HasMoreTokens() || reader.PeekToken() == 2)
		{
			return false;
		}

		long[] array = null;
		if (reader.PeekToken() == 1)
		{
			CellRange range = reader.ReadRange();
			if (reader.HasMoreTokens())
			{
				return false;
			}
			ArrayFormulaTarget target = formulaCell.avde(this.Context.alwv.aayh[sheetIndex].Cells, range.wtb(), range.wtc());
			if (target == null || !target.srs())
			{
				return false;
			}
			if (target.avdj())
			{
				Aspose.Cells.CellArea cellArea = target.bmva();
				int[] array2 = new int[cellArea.cbls() * cellArea.cblr()];
				ValueCollector collector = new ValueCollector(array2);
				this.Context.alwv.aayh[sheetIndex].Cells.cbmz(cellArea, cellArea.StartRow, cellArea.StartColumn, collector, false, false);
				array = new long[array2.Length];
				for (int i = 0; i < array2.Length; i++)
				{
					array[i] = FormulaCell.avde(sheetIndex, array2[i]);
				}
				this.StoreValues(array);
				formulaCell = target;
			}
			reader.WriteBytes(((ArrayFormula)target).GetData(), 0, -1);
		}
		EvalContext3 savedContext = this.Context;
		this.Context = new EvalContext3(this.Context);
		if (sheetIndex != this.Context.alwt)
		{
			this.Context.alww(sheetIndex);
		}
		this.Context.adry(formulaCell);
		bool result = this.HasDependencyInQuery(reader);
		if (array != null)
		{
			this.StoreValuesWithFlag(array, result);
		}
		this.Context = savedContext;
		return result;
	}

	/// <summary>
	/// True when a finished entry on the sheet covers the cell, or when two provisional ones do;
	/// one provisional entry alone gives false. Example: provisional entries for A1:B5 and A1:C9
	/// both covering B2 give true at the second.
	/// </summary>
	protected bool HasPendingCell(int sheetIndex, int row, int column)
	{
		bool flag = false;
		foreach (FormulaReferenceChecker.CellEvalEntry entry in this.EvaluationCache.Values)
		{
			if (entry.SheetIndex == sheetIndex && entry.Area.cblo(row, column))
			{
				if (flag || !entry.IsProvisional)
				{
					return true;
				}
				flag = true;
			}
		}
		return false;
	}

	/// <summary>
	/// Hashtable enumeration order is not defined, so when several entries qualify, any one of them
	/// may be returned.
	/// </summary>
	private FormulaReferenceChecker.CellEvalEntry FindCachedEntry(int sheetIndex, Aspose.Cells.CellArea area)
	{
		foreach (FormulaReferenceChecker.CellEvalEntry entry in this.EvaluationCache.Values)
		{
			if (entry.SheetIndex == sheetIndex)
			{
				AreaRelation relation = area.cblm(entry.Area);
				if (relation == AreaRelation.Same)
				{
					return entry;
				}
				if (relation == AreaRelation.Inside && !entry.IsProvisional)
				{
					return entry;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Forms the range part of the cache keys, so areas with equal bounds on one sheet share an
	/// entry.
	/// </summary>
	internal static string FormatRangeKey(Aspose.Cells.CellArea area)
	{
		return CellAreaOps.ToRangeAddress(area.StartRow, area.StartColumn, area.EndRow, area.EndColumn);
	}

    private sealed class CellEvalEntry
    {
		internal Aspose.Cells.CellArea Area;

		internal int SheetIndex;

		internal bool HasDependency;

		/// <summary>
		/// True while the area's scan is running; cleared when the scan ends, whatever it found.
		/// </summary>
		internal bool IsProvisional = true;

		internal object SavedResult;

		internal CellEvalEntry(int sheetIndex, Aspose.Cells.CellArea area)
		{
			this.Area = area;
			this.SheetIndex = sheetIndex;
		}

	}

	/// <summary>
	/// Visitor handed to reader.VisitTokens; HasDependencyInQuery reads Found once the visit has
	/// finished.
	/// </summary>
	private sealed class ReferenceProbe : FormulaTokenVisitor
	{
		private readonly FormulaReferenceChecker Owner;

		internal bool Found;

		internal ReferenceProbe(FormulaReferenceChecker owner, FormulaTokenReader reader) : base(reader)
		{
			this.Owner = owner;
		}

	}
}
