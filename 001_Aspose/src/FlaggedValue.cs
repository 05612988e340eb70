/// <summary>
/// Holds an Amount integer with an IsPresent flag, defaulting to 0 and false.
/// </summary>
internal sealed class FlaggedValue
{
	internal bool IsPresent;

	internal int Amount;

	internal FlaggedValue()
	{
	}

	internal FlaggedValue(int amount, bool isPresent)
	{
		IsPresent = isPresent;
		Amount = amount;
	}
}
