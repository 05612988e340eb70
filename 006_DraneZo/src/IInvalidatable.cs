/// <summary>
/// Single-method contract whose parameterless Invalidate returns nothing.
/// </summary>
internal interface IInvalidatable
{
	void Invalidate();
}
