internal sealed class PaintHandler : ElementBase, IPaintable
{
    /// <summary>
    /// Each call builds a new builder from the given arguments and paints once.
    /// </summary>
    public void Paint(PaintArgs args, PaintOptions options)
    {
        PaintBuilder.Create(args, options).Paint();
    }
}
