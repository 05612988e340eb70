/// <summary>
/// Minimal queue contract: emptiness test, Dequeue and Clear.
/// </summary>
internal interface IQueue<T>
{
	bool IsEmpty();
	T Dequeue();
	void Clear();
}
