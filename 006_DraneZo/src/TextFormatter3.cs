/// <summary>
/// Content processor whose binder is a LineStyle7. ApplyStyle casts the current binder back and
/// sets its color, resolution, line width and back color. ComputeElapsed logs and returns the
/// scanner position minus the given step, for example 120 − 20 = 100.
/// </summary>
internal class TextFormatter3 : ContentProcessor3
{
    protected override Binder CreateBinder()
    {
        Binder mark = new LineStyle7();
        return mark;
    }

    protected override void OnBinderCreated()
    {
    }

    internal void ApplyStyle(int resolution, float lineWidth, System.Drawing.Color color, System.Drawing.Color backColor)
    {
        LineStyle7 mark = (LineStyle7)GetBinder();
        mark.ApplyColor(color);
        mark.SetResolution(resolution);
        mark.SetLineWidth(lineWidth);
        mark.SetBackColor(backColor);
    }

    protected override void PrintSummary()
    {
    }

    internal long ComputeElapsed(long step)
    {
        long pos = GetScanner().GetPosition() - step;
        SizeReporter2.LogSize(pos);
        long result = pos;
        return result;
    }
}
