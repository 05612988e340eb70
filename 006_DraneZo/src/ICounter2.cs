/// <summary>
/// Reports a single integer count.
/// </summary>
internal interface ICounter2
{
int GetCount();
}
