/// <summary>
/// Extends dvh with indexed khj start and end positions, a ywh selection, and text by khj or int
/// range.
/// </summary>
internal interface ITextRangeSource : dvh
{
	khj GetStart(int index);

	khj GetEnd(int index);

	ywh GetSelection();

	string GetText(khj start, khj end);

	string GetText(int start, int end);
}
