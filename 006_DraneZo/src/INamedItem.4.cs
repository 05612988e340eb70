/// <summary>
/// Exposes a tag name for an item through GetTagName.
/// </summary>
internal interface INamedItem
{
    string GetTagName();
}
