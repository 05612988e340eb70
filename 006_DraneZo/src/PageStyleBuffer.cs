/// <summary>
/// Holds a PageStyle array, a length and a TextBuffer owner.
/// </summary>
internal sealed class PageStyleBuffer
{
    public PageStyle[] Items;

    public TextBuffer Owner;

    public int Length;
}
