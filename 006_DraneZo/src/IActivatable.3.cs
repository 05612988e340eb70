/// <summary>
/// Exposes one query that tells whether the implementing object is currently active.
/// </summary>
internal interface IActivatable
{
	bool IsActive();
}
