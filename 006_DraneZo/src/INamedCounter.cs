/// <summary>
/// Exposes an integer count together with a string name.
/// </summary>
internal interface INamedCounter
{
    int GetCount();
    string GetName();
}
