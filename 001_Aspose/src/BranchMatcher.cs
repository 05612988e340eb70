/// <summary>
/// Routes each value it receives into one of two shared records: Contains calls nqj(2) on the value
/// and stores it in the first record's alze, Remove does the same with the second record, and both
/// always return false. WithLocation ignores the context it is given and returns a copy that keeps
/// this object's location, updater and both record references.
/// </summary>
internal sealed class BranchMatcher : BaseNullableLink, ICursorSet, IRowCursor, FormulaCopy
{
	private readonly NameRecord2 firstRecord;

	private readonly NameRecord2 secondRecord;

	public BranchMatcher(EvalContext3 context, FormulaValue2 value, NameRecord2 firstRecord, NameRecord2 secondRecord)
		: base(context, value)
	{
		this.firstRecord = firstRecord;
		this.secondRecord = secondRecord;
	}

	private BranchMatcher(BranchMatcher other)
		: base(other.location, other.updater)
	{
		firstRecord = other.firstRecord;
		secondRecord = other.secondRecord;
	}

	public override FormulaCopy WithLocation(EvalContext3 context)
	{
		return new BranchMatcher(this);
	}

	public bool Contains(FormulaValue2 value)
	{
		value.nqj(2);
		firstRecord.alze = value;
		return false;
	}

	public bool Remove(FormulaValue2 value)
	{
		value.nqj(2);
		secondRecord.alze = value;
		return false;
	}
}
