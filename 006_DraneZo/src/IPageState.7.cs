/// <summary>
/// Page state with a depth, lockable and active flags, and oen objects that can be added and read
/// as current or by index. Reset, Clone and CopyFrom manage the state as a whole.
/// </summary>
internal interface IPageState
{
	int GetDepth();

	bool IsLocked();

	void SetLocked(bool locked);

	bool IsActive();

	void SetActive(bool active);

	void Add(oen obj);

	oen GetCurrent();

	oen GetAt(int index);

	void Reset();

	IPageState Clone();

	void CopyFrom(IPageState source);
}
