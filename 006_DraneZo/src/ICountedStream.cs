/// <summary>
/// Extends aaul with an int count and parameterless Open and Close calls.
/// </summary>
internal interface ICountedStream : aaul
{
	int GetCount();

	void Open();

	void Close();
}
