/// <summary>
/// Single-method contract exposing a parameterless Reset.
/// </summary>
internal interface IResettable5
{
	void Reset();
}
