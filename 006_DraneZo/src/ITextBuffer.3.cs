/// <summary>
/// Text buffer with a position that supports reading at a position, encoding, replacing, appending
/// and clearing.
/// </summary>
internal interface ITextBuffer
{
	long GetPosition();
	string ReadStringAt(long position);
	string Encode(string text);
	void Replace(string oldValue, string newValue);
	void Append(string text);
	void Clear();
}
