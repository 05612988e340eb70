/// <summary>
/// Boolean-test cursor over formula values. Each value is cast to a BoolValue in the held context.
/// Contains, Remove and SetElementAt return true when that truth is the opposite of matchTrue, and
/// store it for Peek.
/// </summary>
internal sealed class ExpressionFilter : ICursorSet, IRowCursor, FormulaCopy, IScalable2
{
	private readonly EvalContext3 context;

	private readonly bool matchTrue;

	private bool lastMatch;

	internal ExpressionFilter(EvalContext3 context, bool matchTrue)
	{
		this.context = context;
		this.matchTrue = matchTrue;
	}

	public FormulaCopy WithTarget(EvalContext3 target)
	{
		if (target == null)
		{
			return this;
		}
		return new ExpressionFilter((target == null) ? context : target, matchTrue);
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

	public void CopyFrom(EvalContext3 source)
	{
		if (source != context)
		{
			// Only adrq and adrr are copied into the held context; copying from that same context
			// does nothing.
			context.adrq = source.adrq;
			context.adrr = source.adrr;
		}
	}

	public ValueKind4 Role
	{
		get
		{
			return ValueKind4.Operator;
		}
	}

	public bool Contains(FormulaValue2 value)
	{
		// A null cast result counts as false. With matchTrue set, a false value returns true and
		// sets lastMatch to false, while a true value returns false and leaves lastMatch
		// unchanged.
		BoolValue result = value.CastTo(context);
		if (result != null && result.IsTrue())
		{
			if (!matchTrue)
			{
				lastMatch = true;
				return true;
			}
		}
		else if (matchTrue)
		{
			lastMatch = false;
			return true;
		}
		return false;
	}

	public bool Remove(FormulaValue2 value)
	{
		return Contains(value);
	}

	public void EnsureOwnArray()
	{
	}

	public bool SetElementAt(int index, FormulaValue2 value)
	{
		return Contains(value);
	}

	public FormulaValue2 Current2()
	{
		// Current2 and Seek return matchTrue as a BoolValue constant, whatever values have been
		// seen.
		if (!matchTrue)
		{
			return BoolValue.FalseInstance;
		}
		return BoolValue.TrueInstance;
	}

	public FormulaValue2 Seek(bool flag)
	{
		if (!matchTrue)
		{
			return BoolValue.FalseInstance;
		}
		return BoolValue.TrueInstance;
	}

	public FormulaValue2 Peek
	{
		get
		{
			if (!lastMatch)
			{
				return BoolValue.FalseInstance;
			}
			return BoolValue.TrueInstance;
		}
	}

	public bool IsEmpty
	{
		get
		{
			return true;
		}
	}
}
