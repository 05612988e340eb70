/// <summary>
/// Counter contract whose AdjustCount takes a signed delta and returns an int.
/// </summary>
internal interface ICounter3
{
	int GetCount();
	int AdjustCount(int delta);
}
