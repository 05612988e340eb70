/// <summary>
/// Reports a single boolean through IsFlagged, with no setter declared.
/// </summary>
internal interface IFlagged2
{
    bool IsFlagged();
}
