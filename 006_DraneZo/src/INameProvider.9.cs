/// <summary>
/// Supplies a title string through one parameterless method.
/// </summary>
internal interface INameProvider
{
	string GetTitle();
}
