/// <summary>
/// Mutable pair of start and end page numbers held as public fields.
/// </summary>
internal sealed class PageRange2 {
    public int StartPage;
    public int EndPage;
}
