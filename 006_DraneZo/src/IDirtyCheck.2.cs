/// <summary>
/// Single-query contract returning whether the implementing object counts as dirty.
/// </summary>
internal interface IDirtyCheck
{
	bool IsDirty();
}
