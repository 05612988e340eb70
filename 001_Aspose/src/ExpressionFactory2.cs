/// <summary>
/// Builds the argument nodes for one formula function under the ChainBuilder base, sized by the
/// function's argument count. Each Create method wraps the same Context, the function and the
/// shared Results array at Context.BaseRow and BaseColumn, so the nodes and the output methods work
/// on one result store. When Context.TrackFlags is on, SetOutput and SetResult AND a resolve result
/// into Context.FlagsResolved, so once that result is cleared it stays cleared. SetOutput asks the
/// stored value for the result; SetResult asks the function's own argument at that index.
/// </summary>
internal sealed class ExpressionFactory2 : ChainBuilder
{
	private readonly FormulaFunction function;
	private readonly IBoundedAccess access;
	public ExpressionFactory2(FormulaFunction wsd, EvalContext3 weq) : base(weq, wsd.ArgumentCount())
	{
		function = wsd;
		access = wsd.GetToken().GetArgumentAccess();
	}

	public override void SetOutput(int index, FormulaValue2 cmp)
	{
		this.Results[index] = cmp;
		if (this.Context.TrackFlags)
		{
			// The second argument is true only when the argument access reports Locked at this
			// index.
			this.Context.FlagsResolved &= cmp.ResolveFlags(this.Context, access.Peek(index) == ValueKind6.Locked);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override ValueKind6 CreateHeader()
	{
		return ((IIndexAccess)function.GetToken().GetArgumentAccess()).Get();
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override ValueKind4 CreateFooter()
	{
		return ValueKind4.Function;
	}

	protected override void SetResult(int index, FormulaValue2 cmp)
	{
		this.Results[index] = cmp;
		if (this.Context.TrackFlags)
		{
			this.Context.FlagsResolved &= function.GetArguments()[index].ResolveFlags(this.Context, access.Peek(index) == ValueKind6.Locked);
		}
	}

	protected override ArgumentEvaluator CreateSingle(int col)
	{
		return new ArrayBackedNode(this.Context, function, this.Results, this.Context.BaseRow, this.Context.BaseColumn, col);
	}

	protected override ICursorSet CreatePair(int col, int maxRow)
	{
		return new PairedSlotNode(this.Context, function, this.Results, this.Context.BaseRow, this.Context.BaseColumn, col, maxRow);
	}

	protected override IScalable2 CreateGroup(int[] map)
	{
		return new PartialArrayFormula(this.Context, function, this.Results, this.Context.BaseRow, this.Context.BaseColumn, map);
	}

	protected override IScalable2 CreateRange(int r, int ct)
	{
		return new SlotGroupState(this.Context, function, this.Results, this.Context.BaseRow, this.Context.BaseColumn, r, ct);
	}

	protected override IScalable2 CreateCount(int p0)
	{
		return new BoundSequence(this.Context, function, this.Results, this.Context.BaseRow, this.Context.BaseColumn,p0);

	}
}
