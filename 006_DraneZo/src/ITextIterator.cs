/// <summary>
/// Reads characters by index, reports the current index, and slices out a sub-iterator.
/// </summary>
internal interface ITextIterator
{
int GetCurrentIndex();
char GetCharAt(int index);
ITextIterator Slice(int start, int end);
}
