/// <summary>
/// Reports a single integer count through GetCount.
/// </summary>
internal interface IEntity
{
    int GetCount();
}
