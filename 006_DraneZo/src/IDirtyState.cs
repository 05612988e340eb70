/// <summary>
/// Contract with one method that reports a dirty flag.
/// </summary>
internal interface IDirtyState
{
	bool IsDirty();
}
