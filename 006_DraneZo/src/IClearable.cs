/// <summary>
/// Single-method contract whose parameterless Clear returns nothing.
/// </summary>
internal interface IClearable
{
	void Clear();
}
