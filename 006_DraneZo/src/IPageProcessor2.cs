/// <summary>
/// Processes pages through Start, a per-page Process call that takes a TextDrawingHelper, and
/// Complete.
/// </summary>
internal interface IPageProcessor2
{
    void Process(DraneZo.Page page, TextDrawingHelper helper);
    void Complete(DraneZo.Page page);
    void Start();
}
