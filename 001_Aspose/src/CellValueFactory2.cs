/// <summary>
/// Maps each input kind to one CellAccumulator type: numbers to DoubleValue, both text forms to
/// TextValue, booleans to BooleanType and errors to DateValue. Only the number path keeps the
/// EvalContext3; the others ignore it.
/// </summary>
internal sealed class CellValueFactory2 : CellValueFactory
{
	private sealed class EmptyValue : BoolCriterionBase
	{
		internal EmptyValue(byte type)
			: base(type)
		{
		}

		private EmptyValue(byte type, EmptyValue other)
			: base(type, other)
		{
		}
	}

	private sealed class TextValue : CellCriteria
	{
		/// <summary>
		/// Both text constructors pass 1 and a null fourth argument to CellCriteria, so plain
		/// strings and StringValue2 text are set up the same way.
		/// </summary>
		internal TextValue(byte type, string text)
			: base(type, text, 1, null)
		{
		}

		internal TextValue(byte type, StringValue2 text)
			: base(type, text, 1, null)
		{
		}

		private TextValue(byte type, TextValue other)
			: base(type, other)
		{
		}
	}

	private sealed class DoubleValue : NumberBase
	{
		/// <summary>
		/// Holds the context given at creation; the private copy constructor carries the same
		/// context object over to the copy.
		/// </summary>
		private EvalContext3 context;

		internal DoubleValue(byte type, double value, EvalContext3 evalContext)
			: base(type, value)
		{
			context = evalContext;
		}

		private DoubleValue(byte type, DoubleValue other)
			: base(type, other)
		{
			context = other.context;
		}
	}

	public CellValueFactory2()
	{
	}

	public override CellAccumulator CreateFromNumber(byte type, double value, EvalContext3 context)
	{
		return new DoubleValue(type, value, context);
	}

	public override CellAccumulator CreateFromText(byte type, StringValue2 text, EvalContext3 context)
	{
		return new TextValue(type, text);
	}

	public override CellAccumulator CreateFromString(byte type, string text, EvalContext3 context)
	{
		return new TextValue(type, text);
	}

	public override CellAccumulator CreateFromBoolean(byte type, bool value, EvalContext3 context)
	{
		return new BooleanType(type, value);
	}

	public override CellAccumulator CreateFromError(byte type, ErrorValue error, EvalContext3 context)
	{
		return new DateValue(type, error);
	}
}
