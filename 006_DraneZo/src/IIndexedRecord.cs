/// <summary>
/// Indexed, resizable record with named string values, swapping of two positions, and an object
/// indexer.
/// </summary>
internal interface IIndexedRecord : ecs, jwi
{
	object Get<T>();

	string GetValue(string name);

	void Clear();

	void Swap(int first, int second);

	string GetName();

	string GetTypeName();

	void Resize(int size);

	object this[int index] { get; set; }
}
