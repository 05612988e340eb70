/// <summary>
/// Single-method contract that returns the implementing object's name as a string.
/// </summary>
internal interface INamedText
{
	string GetName();
}
