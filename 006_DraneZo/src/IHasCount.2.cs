/// <summary>
/// Single-method contract reporting an int count.
/// </summary>
internal interface IHasCount
{
    int GetCount();
}
