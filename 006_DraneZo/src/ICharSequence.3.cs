/// <summary>
/// Character sequence that returns readers by character key, by position or from the start, and
/// reports its length.
/// </summary>
internal interface ICharSequence
{
	ICharReader this[char ch] { get; }
	int GetLength();
	ICharReader GetStart();
	ICharReader FindChar(char key);
	ICharReader GetAt(int slot);
	System.Collections.Generic.IList<char> GetCharRange(int slot);
}
