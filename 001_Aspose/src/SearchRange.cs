/// <summary>
/// Plain mutable holder for start and end indexes, a length, a found flag and text.
/// </summary>
internal sealed class SearchRange
{
	internal int StartIndex;

	internal int EndIndex;

	internal int Length;

	internal bool Found;

	internal string Text;
}
