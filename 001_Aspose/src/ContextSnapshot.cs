/*
 * A formula-copy layer that marks an incoming value with state 2, stores it in the held name
 * record, and returns the layer's current value. ApplyOrSkip instead returns null when done is set
 * and the updater matches the location.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed class ContextSnapshot : ToggleableLayer, ArgumentEvaluator, FormulaCopy
{
	readonly NameRecord2 nameRecord;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="rec"></param>
	/// <param name="postButter"></param>
	/// <param name="calcArg"></param>
	public ContextSnapshot(EvalContext3 rec, FormulaValue2 postButter, NameRecord2 calcArg):base(rec, postButter)
	{
		this.nameRecord = calcArg;
	}

	ContextSnapshot(ContextSnapshot copyfrom): base(copyfrom.location, copyfrom.updater)
	{
		this.nameRecord = copyfrom.nameRecord;
	}

	/// <summary>
	/// The copy keeps this instance's location and updater and shares the same name record.
	/// </summary>
	public override FormulaCopy WithLocation(EvalContext3 rec)
	{
		return new ContextSnapshot(this);
	}

	public FormulaValue2 Apply(FormulaValue2 rec)
	{
		rec.SetState(2);
		nameRecord.Value = rec;
		return this.Current2();
	}

	public FormulaValue2 ApplyOrSkip(FormulaValue2 rec, bool done)
	{
		rec.SetState(2);
		nameRecord.Value = rec;
		if(done && updater.Matches(location,true))
		{
			return null;
		}
		return this.Current2();
	}
}
