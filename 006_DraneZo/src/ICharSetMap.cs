/// <summary>
/// Extends IIndexState with a settable count and start, plus lookups of an int character code or a
/// substring.
/// </summary>
internal interface ICharSetMap : IIndexState
{
	int GetCount();

	void SetCount(int count);

	int GetStart();

	void SetStart(int start);

	int GetCharAt(int index);

	string GetSubstring(int start, int length);
}
