/// <summary>
/// Mutable holder of a number, a label and a description, each exposed through a plain getter and
/// setter with no checks.
/// </summary>
internal sealed class NumberedLabel
{
	private int number;

	private string label;

	private string description;

	public int GetNumber()
	{
		return number;
	}

	public void SetNumber(int value)
	{
		number = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public string GetDescription()
	{
		return description;
	}

	public void SetDescription(string value)
	{
		description = value;
	}
}
