/// <summary>
/// Returns a string name through one parameterless method.
/// </summary>
internal interface INameProvider
{
	string GetName();
}
