/// <summary>
/// Exposes one parameterless ResetState call that returns nothing.
/// </summary>
internal interface IReset
{
	void ResetState();
}
