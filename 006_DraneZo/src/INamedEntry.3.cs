/// <summary>
/// Reports an entry's name as a string.
/// </summary>
internal interface INamedEntry
{
    string GetName();
}
