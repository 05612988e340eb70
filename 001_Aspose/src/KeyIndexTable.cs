/*
 * Assigns consecutive integer indices to long keys in LookupTable. The string.Empty entry holds
 * the next free index, and a key mapped to PendingSentinel has been seen but not indexed.
 * IsReferenceDependent and StoreValuesWithFlag hand out indices, and BuildKeyArray turns the table
 * back into an array ordered by index.
 */
using System.Collections;

internal sealed class KeyIndexTable : FormulaReferenceChecker
{
	#region  Internal Method

	/// <summary>
	/// Constructor
	/// </summary>
	internal KeyIndexTable(int maxrow, int maxcol, int mask, EvalContext3 book) : base(maxrow, maxcol, mask, book)
	{
	}

	internal KeyIndexTable(int maxrow, int maxcol, int mask, EvalContext3 book, Hashtable group) : base(maxrow, maxcol, mask, book, group)
	{
	}

	#endregion


	#region  Field

	/// <summary>
	/// Compared by reference, so only this boxed object marks a pending key; a separately boxed -1
	/// would not match.
	/// </summary>
	internal static readonly object PendingSentinel = -1;

	#endregion

	#region  Method

	internal long[] BuildKeyArray()
	{
		return BuildKeyArray(this.LookupTable);
	}

	internal static long[] BuildKeyArray(Hashtable group0)
	{
		// The counter entry must exist. With a counter of 3 the array has slots 0–2, pending keys
		// are skipped, and a counter below 1 yields null.
		int maxIDs = (int) group0[string.Empty];
		if (maxIDs < 1)
		{
			return null;
		}
		long[] idList = new long[maxIDs];
		foreach (object o in group0.Keys)
		{
			if (o != (object) string.Empty)
			{
				int index = (int) group0[o];
				if (index > -1)
				{
					idList[index] = (long) o;
				}
			}
		}
		return idList;
	}

	#endregion

	#region  Processer methods

	internal override bool IsReferenceDependent(int row, FormulaCell worker)
	{
		long id = FormulaCell.avde(this.Context.alwt, worker.avcx);
		object index = this.LookupTable[id];
		if (index != null)
		{
			return index != PendingSentinel;
		}
		if (this.HasPendingCell(row, worker.avdb, (int) worker.avdc))
		{
			return false;
		}
		// Marking the key pending first makes a re-entrant check of the same key return false
		// instead of recursing, and the sentinel stays if evaluation fails. On success with a
		// counter of 4, the key gets index 4 and the counter becomes 5.
		this.LookupTable.Add(id, PendingSentinel);
		if (this.EvaluateArrayFormula(row, worker))
		{
			if (this.LookupTable[id] == PendingSentinel)
			{
				int newValue = (int) this.LookupTable[string.Empty];
				this.LookupTable[id] = newValue;
				this.LookupTable[string.Empty] = newValue + 1;
			}
			return true;
		}
		return false;
	}

	protected override void StoreValues(long[] dependents)
	{
		foreach (long item in dependents)
		{
			this.LookupTable.Add(item, PendingSentinel);
		}
	}

	protected override void StoreValuesWithFlag(long[] dependents, bool check)
	{
		if (check)
		{
			// With a counter of 5 and three keys, the keys get 5, 6 and 7, and the counter becomes
			// 8.
			int newID = (int) this.LookupTable[string.Empty];
			foreach (long item in dependents)
			{
				this.LookupTable[item] = newID++;
			}
			this.LookupTable[string.Empty] = newID;
		}
	}

	protected override object CaptureState()
	{
		return null;
	}

	protected override object SaveResult(object data)
	{
		return null;
	}

	protected override void RestoreResult(object data)
	{
	}

	protected override void ApplyResult(object data, Aspose.Cells.CellArea range)
	{
	}

	#endregion
}
