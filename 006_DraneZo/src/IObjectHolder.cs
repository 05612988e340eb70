/// <summary>
/// GetObject returns a plain object, while SetObject accepts only an IObjectSink3.
/// </summary>
internal interface IObjectHolder
{
	object GetObject();

	void SetObject(IObjectSink3 value);
}
