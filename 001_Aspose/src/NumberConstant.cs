/// <summary>
/// Holds a double that always reports the number kind, returns its value boxed, and is its own
/// child.
/// </summary>
internal sealed class NumberConstant : DataNode
{
	internal double Value;

	internal string Label;

	internal NumberConstant(double value)
	{
		Value = value;
	}

	internal override ValueKind2 GetKind()
	{
		return ValueKind2.IsNumber;
	}

	internal override object GetValue()
	{
		return Value;
	}

	internal override DataNode GetChild()
	{
		return this;
	}
}
