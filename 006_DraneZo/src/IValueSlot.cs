/// <summary>
/// Versioned value slot with depth, lock state, assign, push and clear.
/// </summary>
internal interface IValueSlot<T>
{
	bool HasValue();
	T GetValue();
	bool IsLocked();
	T Current();
	int Version();
	int Depth();
	void Clear();
	void Assign(T value);
	void Push(T value);
}
