/// <summary>
/// A single-method contract that returns an integer count. Nothing here limits its range.
/// </summary>
internal interface IItemCounter
{
    int GetCount();
}
