/// <summary>
/// Single-member contract returning an item's name as a string.
/// </summary>
internal interface INamedItem
{
    string GetName();
}
