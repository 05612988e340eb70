/// <summary>
/// Exposes one parameterless boolean query named IsDirty.
/// </summary>
internal interface IDirtyCheck
{
	bool IsDirty();
}
