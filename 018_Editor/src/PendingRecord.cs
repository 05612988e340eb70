/// <summary>
/// Holds an mb, an offset and text; the constructor creates only the mb, so the offset starts at
/// zero and the text is null.
/// </summary>
internal sealed class PendingRecord
{
    private mb data;
    private long offset;
    private string text;

    public PendingRecord()
    {
        data = new mb();
    }
}
