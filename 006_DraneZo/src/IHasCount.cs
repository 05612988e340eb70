/// <summary>
/// Exposes an int count through a single getter method.
/// </summary>
internal interface IHasCount
{
    int GetCount();
}
