/// <summary>
/// Reports an item's name as a string.
/// </summary>
internal interface INamedItem2
{
    string GetName();
}
