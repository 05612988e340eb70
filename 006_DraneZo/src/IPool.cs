/// <summary>
/// Pool of reference-type items with a size query, resize and trim.
/// </summary>
internal interface IPool<T> where T : class
{
	int GetSize();

	void Resize(int size);

	void Trim();
}
