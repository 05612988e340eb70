/// <summary>
/// Holds a number, a text and a value kind that starts as Number, plus a public Flag, each read and
/// written through plain accessors.
/// </summary>
internal sealed class NameEntry2
{
	private int number;

	private string text;

	internal bool Flag;

	private ValueType kind = ValueType.Number;

	internal int GetNumber()
	{
		return number;
	}

	internal void SetNumber(int value)
	{
		number = value;
	}

	internal string GetText()
	{
		return text;
	}

	internal void SetText(string value)
	{
		text = value;
	}

	internal ValueType GetKind()
	{
		return kind;
	}

	internal void SetKind(ValueType value)
	{
		kind = value;
	}
}
