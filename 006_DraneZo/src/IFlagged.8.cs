/// <summary>
/// Single boolean query, IsFlagged, with no way to change the flag here.
/// </summary>
internal interface IFlagged
{
	bool IsFlagged();
}
