/*
 * Tests a formula value against a CellAccumulator and answers with the shared true or false
 * BoolValue. Each value is first resolved with nql against the stored context. When matchKind is
 * set, the resolved value's nqj kind must equal the kind the accumulator reported at construction
 * and rxg must accept it; otherwise only rxf decides. Retarget copies the condition onto another
 * context, keeping the current one when given null.
 */
using Aspose.Cells;

internal sealed class RangeRuleCondition : ArgumentEvaluator, FormulaCopy
{
	public RangeRuleCondition(EvalContext3 context, CellAccumulator accumulator, int row, int column, bool matchKind)
	{
		this.context = context;
		this.accumulator = accumulator;
		this.row = row;
		this.column = column;
		this.matchKind = matchKind;
		this.expectedKind = accumulator.rxf();
	}

	public FormulaCopy Retarget(EvalContext3 context)
	{
		return new RangeRuleCondition((context == null) ? this.context : context, this.accumulator, this.row, this.column, this.matchKind);
	}

	public CellAccumulator GetEvaluator()
	{
		return this.accumulator;
	}

	public void Unbind(EvalContext3 context)
	{
	}

	public FormulaValue2 Evaluate(FormulaValue2 value)
	{
		if (this.matchKind)
		{
			value = value.nql(this.context);
			if (value.nqj() != this.expectedKind || !this.accumulator.rxg(value))
			{
				return BoolValue.FalseInstance;
			}
			return BoolValue.TrueInstance;
		}
		else
		{
			if (!this.accumulator.rxf(value.nql(this.context)))
			{
				return BoolValue.FalseInstance;
			}
			return BoolValue.TrueInstance;
		}
	}

	/// <summary>
	/// The option argument is not read, so the result is always the same as Evaluate.
	/// </summary>
	public FormulaValue2 EvaluateWithOption(FormulaValue2 value, bool option)
	{
		if (this.matchKind)
		{
			value = value.nql(this.context);
			if (value.nqj() != this.expectedKind || !this.accumulator.rxg(value))
			{
				return BoolValue.FalseInstance;
			}
			return BoolValue.TrueInstance;
		}
		else
		{
			if (!this.accumulator.rxf(value.nql(this.context)))
			{
				return BoolValue.FalseInstance;
			}
			return BoolValue.TrueInstance;
		}
	}

	public bool IsEnabled
	{
		get
		{
			return false;
		}
		set
		{
		}
	}

	public ValueKind4 Kind
	{
		get
		{
			return ValueKind4.Function;
		}
	}

	private readonly EvalContext3 context;

	private readonly CellAccumulator accumulator;

	private readonly int row;

	private readonly int column;

	private readonly bool matchKind;

	private readonly ValueKind4 expectedKind;
}
