/// <summary>
/// Turns a formula value into a CellAccumulator by dispatching on its value kind to one creation
/// method per kind. Subclasses must supply the text and string creators, while number, boolean,
/// error and empty have default implementations that wrap the kind byte and the value. Every
/// creator receives the same kind byte and evaluation context unchanged.
/// </summary>
internal abstract class CellValueFactory : ArrayBuilderBase
{
	public abstract CellAccumulator CreateFromText(byte kind, StringValue2 value, EvalContext3 context);

	public abstract CellAccumulator CreateFromString(byte kind, string value, EvalContext3 context);

	public virtual CellAccumulator CreateFromNumber(byte kind, double value, EvalContext3 context)
	{
		return new NumberBase(kind, value);
	}

	public virtual CellAccumulator CreateFromBoolean(byte kind, bool value, EvalContext3 context)
	{
		return new BooleanType(kind, value);
	}

	public virtual CellAccumulator CreateFromError(byte kind, ErrorValue value, EvalContext3 context)
	{
		return new DateValue(kind, value);
	}

	public virtual CellAccumulator CreateEmpty(byte kind, EvalContext3 context)
	{
		return new BoolCriterionBase(kind);
	}

	public virtual CellAccumulator CreateFromValue(byte kind, FormulaValue2 value, EvalContext3 context)
	{
		// A kind outside the five handled cases ends in a CellsException of type InvalidData whose
		// message has the value itself appended.
		switch (value.GetValueKind())
		{
		case ValueKind4.Double:
		{
			return CreateFromNumber(kind, ((NumberValue)value).aiuj(), context);
		}
		case ValueKind4.String:
		{
			StringValue2 text = (StringValue2)value;
			byte b = kind;
			return CreateFromText(b, text, context);
		}
		case ValueKind4.Boolean:
		{
			return CreateFromBoolean(kind, ((BoolValue)value).IsTrue(), context);
		}
		case ValueKind4.Error:
		{
			return CreateFromError(kind, (ErrorValue)value, context);
		}
		case ValueKind4.Null:
		{
			return CreateEmpty(kind, context);
		}
		default:
			throw new global::Aspose.Cells.CellsException(global::Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301452285) + value);
		}
	}
}
