/// <summary>
/// Exposes a single string name.
/// </summary>
internal interface INamedObject
{
	string GetName();
}
