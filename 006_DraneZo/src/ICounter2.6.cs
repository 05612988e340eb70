/// <summary>
/// Reports a count as an int through a single call.
/// </summary>
internal interface ICounter2
{
    int GetCount();
}
