/// <summary>
/// Single-method contract reporting validity as a bool.
/// </summary>
internal interface IValidatable3
{
	bool Validate();
}
