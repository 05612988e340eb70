/// <summary>
/// Reports a single boolean state through IsFlagged.
/// </summary>
internal interface IFlagged
{
	bool IsFlagged();
}
