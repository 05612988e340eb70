/// <summary>
/// Contract with a single method that returns a string name.
/// </summary>
internal interface INameProvider2
{
	string GetName();
}
