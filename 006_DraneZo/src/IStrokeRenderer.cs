/// <summary>
/// Strokes page content with either a uint color or an IPaintMode. Either form can add an
/// IRenderHint, and a paint mode can also take IPaintOptions. Fill exists only in the form with
/// mode, options and hint.
/// </summary>
internal interface IStrokeRenderer
{
    void Stroke(IPageContent content, uint color);
    void Stroke(IPageContent content, uint color, IRenderHint hint);
    void Stroke(IPageContent content, IPaintMode mode);
    void Stroke(IPageContent content, IPaintMode mode, IRenderHint hint);
    void Stroke(IPageContent content, IPaintMode mode, IPaintOptions options, IRenderHint hint);
    void Fill(IPageContent content, IPaintMode mode, IPaintOptions options, IRenderHint hint);
}
