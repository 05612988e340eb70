/// <summary>
/// Text cursor that also gives style values at indexes, a version, and substrings between positions
/// or between style values.
/// </summary>
internal interface ITextRange : ITextCursor
{
	IStyleValues GetStart(int index);

	IStyleValues GetEnd(int index);

	TextVersion GetVersion();

	string GetSubstring(int start, int end);

	string GetSubstringBetween(IStyleValues start, IStyleValues end);
}
