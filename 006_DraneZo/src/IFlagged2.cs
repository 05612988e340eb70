/// <summary>
/// Reports whether the implementing object is flagged.
/// </summary>
internal interface IFlagged2
{
	bool IsFlagged();
}
