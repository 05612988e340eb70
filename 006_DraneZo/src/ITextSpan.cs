/// <summary>
/// Character span with a length, access by index and extraction of a sub-span between a first and a
/// last index.
/// </summary>
internal interface ITextSpan
{
	int GetLength();
	char GetCharAt(int idx);
	ITextSpan Substring(int first, int last);
}
