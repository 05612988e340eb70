/// <summary>
/// Single-method contract exposing a parameterless Reset.
/// </summary>
internal interface IResettable
{
	void Reset();
}
