/// <summary>
/// Supplies a name string through its single parameterless GetName method.
/// </summary>
internal interface INameProvider2

{
	string GetName();

}
