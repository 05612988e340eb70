/// <summary>
/// Reports one boolean flag through IsFlagged.
/// </summary>
internal interface IFlagged
{
    bool   IsFlagged();
}
