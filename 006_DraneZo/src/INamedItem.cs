/// <summary>
/// Exposes a read-only string name.
/// </summary>
internal interface INamedItem
{
string GetName();
}
