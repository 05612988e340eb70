/// <summary>
/// A shared singleton operand whose value is always null and whose kind is reported as Formula.
/// </summary>
internal sealed class EmptyValue : Operand2
{
	internal static EmptyValue Instance = new EmptyValue();

	internal EmptyValue()
	{
	}

	internal override object GetValue(bool f)
	{
		return null;
	}

	internal override ValueKind7 GetKind()
	{
		return ValueKind7.Formula;
	}
}
