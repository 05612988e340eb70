/*
 * Resolves name references against one slice of two parallel arrays. externalNames holds name
 * expressions and worksheetData holds their values, both read by absolute index from startIndex up
 * to endIndex. A flag set indexed relative to startIndex marks slots whose name was pushed, and
 * both the pending check and resolution skip flagged slots. The base class snapshots and restores
 * these flags through SaveContext and RestoreContext.
 */
using System;

internal sealed class FlaggedCollection : NodeBase2, IScalable2, IRowCursor, FormulaCopy
{
	private readonly FormulaValue2[] externalNames;

	private readonly FormulaValue2[] worksheetData;

	private readonly int startIndex;

	private readonly int endIndex;

	private FlagSet2 pendingFlags;

	/// <summary>
	/// bundleEnd is a count, not an end index: a start of 2 and a count of 3 give a five-slot array
	/// and a slice of indexes 2 to 4.
	/// </summary>
	public FlaggedCollection(EvalContext3 fi, FormulaValue2 program, FormulaValue2[] extWorksheets, int bundleStart, int bundleEnd)
		: this(fi, program, extWorksheets, new FormulaValue2[bundleStart + bundleEnd], bundleStart, bundleEnd)
	{
	}

	public FlaggedCollection(EvalContext3 fi, FormulaValue2 program, FormulaValue2[] extWorksheets, FormulaValue2[] wsData, int bundleStart, int bundleEnd)
		: base(fi, program)
	{
		externalNames = extWorksheets;
		worksheetData = wsData;
		startIndex = bundleStart;
		// endIndex is exclusive, and the flag set holds one bit per slot in the slice.
		endIndex = bundleEnd + bundleStart;
		pendingFlags = FlagSet2.Create(bundleEnd);
	}

	private FlaggedCollection(FlaggedCollection csr)
		: base(csr.Context, csr.Program)
	{
		externalNames = csr.externalNames;
		startIndex = csr.startIndex;
		endIndex = csr.endIndex;
		// The copy gets a fresh flag set and its own array of the same length, so absolute indexes
		// still line up; slots outside the slice stay null.
		pendingFlags = FlagSet2.Create(endIndex - startIndex);
		worksheetData = new FormulaValue2[csr.worksheetData.Length];
		Array.Copy(csr.worksheetData, startIndex, worksheetData, startIndex, endIndex - startIndex);
	}

	public override FormulaCopy WithLocation(EvalContext3 fi)
	{
		return new FlaggedCollection(this);
	}

	internal FormulaValue2 ResolveTarget()
	{
		if (IsPending(Program))
		{
			return PendingResult;
		}
		return Program;
	}

	protected override bool IsDependencyPending(NameRecord2 externalBook)
	{
		for (int i = startIndex; i < endIndex; i++)
		{
			// Names match by reference identity, and each slot in the slice must hold a
			// NameReferenceExpression or the cast throws.
			if (!pendingFlags[i - startIndex] && object.ReferenceEquals(((NameReferenceExpression)externalNames[i]).GetNameInfo(), externalBook))
			{
				return true;
			}
		}
		return false;
	}

	protected override FormulaValue2 ResolveReference(NameRecord2 externalBook)
	{
		for (int i = startIndex; i < endIndex; i++)
		{
			// The first unflagged match wins, even when its value is null, which is only logged;
			// null is also returned when no slot matches.
			if (!pendingFlags[i - startIndex] && object.ReferenceEquals(((NameReferenceExpression)externalNames[i]).GetNameInfo(), externalBook))
			{
				if (ExceptionFormatter.ShouldLog() && worksheetData[i] == null)
				{
					ExceptionFormatter.LogMessage(NumberFormatter.FormatInt(i) + StringTable.Get(-301451520));
				}
				return worksheetData[i];
			}
		}
		return null;
	}

	protected override FlagSet2 SaveContext()
	{
		return (FlagSet2)pendingFlags.Clone();
	}

	protected override void PushReference(NameRecord2 eb)
	{
		for (int i = startIndex; i < endIndex; i++)
		{
			if (object.ReferenceEquals(((NameReferenceExpression)externalNames[i]).GetNameInfo(), eb))
			{
				pendingFlags[i - startIndex] = true;
			}
		}
	}

	protected override bool IsLastArgumentPending()
	{
		return !pendingFlags.IsEmpty();
	}

	protected override void RestoreContext(FlagSet2 value)
	{
		pendingFlags = value;
	}

	public void EnsureOwnArray()
	{
	}

	public bool SetElementAt(int extWsNum, FormulaValue2 extWsData)
	{
		// extWsNum indexes the shared array absolutely and is not relative to the slice.
		extWsData.EnsureCache(3);
		worksheetData[extWsNum] = extWsData;
		return false;
	}
}
