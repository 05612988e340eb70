/// <summary>
/// Answers whether a given bit number is set in the implementer.
/// </summary>
internal interface IBitTest
{
	bool IsSet(int bit);
}
