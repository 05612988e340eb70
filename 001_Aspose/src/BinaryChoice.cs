/// <summary>
/// Holds two formula values in the caller's array, which needs at least two slots. Contains stores
/// its argument in slot 0 and Remove stores it in slot 1, each returning that value's nqn(). Peek
/// returns slot 0 when its nqn() holds, else slot 1. The other members return fixed results.
/// </summary>
internal sealed class BinaryChoice : ICursorSet, IRowCursor, FormulaCopy
{
	private readonly FormulaValue2[] values;

	internal BinaryChoice(FormulaValue2[] values)
	{
		this.values = values;
	}

	public FormulaCopy Resolve(EvalContext3 context)
	{
		return this;
	}

	public ValueKind4 GetFunctionKind()
	{
		return ValueKind4.Function;
	}

	public bool IsVolatile()
	{
		return true;
	}

	public void SetVolatile(bool value)
	{
	}

	public void ClearContext(EvalContext3 context)
	{
	}

	public bool Contains(FormulaValue2 value)
	{
		this.values[0] = value;
		return value.nqn();
	}

	public bool Remove(FormulaValue2 value)
	{
		this.values[1] = value;
		return value.nqn();
	}

	public FormulaValue2 Current2()
	{
		return BoolValue.TrueInstance;
	}

	public FormulaValue2 Seek(bool forward)
	{
		return BoolValue.FalseInstance;
	}

	public FormulaValue2 Peek()
	{
		if (!this.values[0].nqn())
		{
			return this.values[1];
		}
		return this.values[0];
	}

	public bool IsEmpty()
	{
		return true;
	}
}
