/// <summary>
/// Maps a PatternKey to an IRenderContext3, with a separate fallback method.
/// </summary>
internal interface IRequestHandler
{
    IRenderContext3 Handle(PatternKey key);
    IRenderContext3 HandleFallback(PatternKey key);
}
