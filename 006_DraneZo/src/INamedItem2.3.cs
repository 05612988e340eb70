/// <summary>
/// Exposes a single string name through GetName.
/// </summary>
internal interface INamedItem2
{
	string GetName();
}
