/// <summary>
/// Commit and Rollback pair for a two-outcome change.
/// </summary>
internal interface ICommittable

{

	public abstract void Commit();

	public abstract void Rollback();
}
