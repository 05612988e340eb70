/// <summary>
/// Resolves IPageContent against an ISampleSource, and looks up or finds IByteCursor values within
/// a Context, optionally with a RenderMode; also exposes Reset.
/// </summary>
internal interface IResolver2
{
    IPageContent Resolve(IPageContent content, ISampleSource source);
    IByteCursor Lookup(IPageContent content, ISampleSource source, Context context);
    IByteCursor Lookup(RenderMode mode, IPageContent content, ISampleSource source, Context context);
    IByteCursor Find(IPageContent content, ISampleSource source, Context context);
    void Reset();
}
