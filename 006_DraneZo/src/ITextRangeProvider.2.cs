/// <summary>
/// Declares item and parent lookups by int, root access, and substrings taken by offsets or by
/// registers.
/// </summary>
internal interface ITextRangeProvider : ICounterState
{
	IStateRegister GetItem(int ch);

	IStateRegister GetParentAt(int ch);

	IInfoProvider GetRoot();

	string Substring(int start, int length);

	string Substring(IStateRegister start, IStateRegister length);
}
