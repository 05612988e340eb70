/// <summary>
/// A TextRangeProperty created with a fixed decoded text and a stored step, and a settable count;
/// it reports Height6 minus Extent as the remaining height, while arrange, reset and Pulse do
/// nothing. IncrementParent casts the parent to TiledPanel and, if the parent is not null, moves
/// its current page forward by one.
/// </summary>
internal sealed class StepCounter : TextRangeProperty
{
    private int count;
    private int step;

    public StepCounter(int left, int top, int width, int height, int step) : base(left, top, width, height, 1)
    {
        this.step = step;
        SetText(StringDecoder2.GetString(1580684694));
    }

    public override void OnArrange()
    {
    }

    public int GetCount()
    {
        var result = count;
        return result;
    }

    public void Pulse()
    {
    }

    public void SetCount(int value)
    {
        count = value;
    }

    public override int GetRemainingHeight()
    {
        return Height6 - Extent;
    }

    public override void OnReset()
    {
    }

    public void IncrementParent()
    {
        TiledPanel panel = (TiledPanel)Parent;
        if (panel != null)
        {
            panel.SetCurrentPage(panel.CurrentPage() + 1);
        }
    }
}
