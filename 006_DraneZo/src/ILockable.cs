/// <summary>
/// Tree node contract that adds a query for whether the node is locked.
/// </summary>
internal interface ILockable : ITreeNode3, ITraversable
{
	bool IsLocked();
}
