/// <summary>
/// Page cursor that gives start and end positions by index, a selection, and text between int
/// offsets or between positions.
/// </summary>
internal interface ITextRangeCursor : IPageCursor
{
    aafj GetStart(int index);

    aafj GetEnd(int index);

    IOwnedNamed GetSelection();

    string GetText(int start, int end);

    string GetTextBetween(aafj start, aafj end);
}
