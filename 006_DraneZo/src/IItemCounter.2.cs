/// <summary>
/// Single-method contract that returns an item count as an int.
/// </summary>
internal interface IItemCounter
{
    int GetCount();
}
