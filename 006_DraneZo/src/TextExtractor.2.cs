/// <summary>
/// Computes its text once, in the constructor: the runs go into an fwh builder through bsjd, the
/// builder's bsjc result and the rectangle, with options when the second constructor gets them,
/// build a yeg layout, and ggdm's string is kept for Text, which returns it on every call without
/// recomputing.
/// </summary>
internal sealed class TextExtractor : qai
{
    private string text;

    public TextExtractor(System.Collections.Generic.List<TextLayoutRun> runs, DraneZo.Rectangle rectangle) : base(runs, rectangle)
    {
        fwh builder = new fwh();
        builder.bsjd(runs);
        yeg layout = new yeg(builder.bsjc(), rectangle);
        this.text = layout.ggdm();
    }

    public TextExtractor(System.Collections.Generic.List<TextLayoutRun> runs, DraneZo.Rectangle rectangle, DraneZo.Text.TextExtractionOptions options) : base(runs, rectangle)
    {
        fwh builder = new fwh();
        builder.bsjd(runs);
        yeg layout = new yeg(builder.bsjc(), rectangle, options);
        this.text = layout.ggdm();
    }

    public override string Text()
    {
        return this.text;
    }

    public override TextLayoutRun[] ExtractFragments(ref int start, string pattern, bool isRegex, out zjm match, out int length, out ItemBuffer[] buffers)
    {
        match = new zjm();
        match.gngh(string.Empty);
        length = 0;
        buffers = null;
        return new TextLayoutRun[0];
    }
}
