/// <summary>
/// Reader contract: check for more input, read a char at an offset, or skip ahead by a count.
/// </summary>
internal interface IBitReader
{
	bool HasMore();
	char ReadChar(int offset);
	void Skip(int count);
}
