/// <summary>
/// Pairs a name with an integer count.
/// </summary>
internal interface INamedCounter
{
    int GetCount();
    string GetName();
}
