/*
 * Wraps one Revision read-only, alongside internal fields for an owning record, a target and three
 * state flags.
 */
using Aspose.Cells.Revisions;

/// <summary>
/// 对一个修订记录包装。
/// </summary>
sealed class RevisionState
{
	readonly Revision _revision;

	internal CellRecord4 Owner;
	internal StyleHolder Target;
	internal bool _moveTo;
	internal bool IsDeleted;
	internal bool _remove;

	internal RevisionState(Revision revision)
	{
		this._revision = revision;
	}
}
