/// <summary>
/// Supplies a single string name through GetName.
/// </summary>
internal interface INameProvider
{
	string GetName();
}
