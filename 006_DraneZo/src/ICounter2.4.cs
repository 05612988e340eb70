/// <summary>
/// Reads a count and increments it by an amount, returning an int.
/// </summary>
internal interface ICounter2
{
	int GetCount();

	int Increment(int amount);
}
