/// <summary>
/// Holds two strings that only its constructor sets, through private setters, and Deconstruct lets
/// callers write var (a, b) = pair. Both fields are set to null first because a struct constructor
/// must assign every field before calling its own methods.
/// </summary>
internal struct NamePair
{
	private string firstValue;

	private string secondValue;

	public NamePair(string first, string second)
	{
		firstValue = null;
		secondValue = null;
		SetFirst(first);
		SetSecond(second);
	}

	internal string GetFirst()
	{
		return firstValue;
	}

	private void SetFirst(string value)
	{
		firstValue = value;
	}

	internal string GetSecond()
	{
		return secondValue;
	}

	private void SetSecond(string value)
	{
		secondValue = value;
	}

	public void Deconstruct(out string first, out string second)
	{
		first = GetFirst();
		second = GetSecond();
	}
}
