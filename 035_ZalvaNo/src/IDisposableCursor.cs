/// <summary>
/// A single Release method, which IGenericIterator inherits alongside IIterator.
/// </summary>
internal interface IDisposableCursor
{
	void Release();
}
