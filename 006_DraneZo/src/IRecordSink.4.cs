/// <summary>
/// Adds and removes attribute-setter records.
/// </summary>
internal interface IRecordSink
{
	void Add(IAttributeSetter record);

	void Remove(IAttributeSetter record);
}
