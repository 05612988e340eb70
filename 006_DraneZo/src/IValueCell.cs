/// <summary>
/// Optional value cell that can be queried, read and cleared.
/// </summary>
internal interface IValueCell<T>
{
	bool HasValue();
	T GetValue();
	void Clear();
}
