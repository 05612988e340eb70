/// <summary>
/// Handles its work against a supplied text sink.
/// </summary>
internal interface IHandler
{
    void Handle(ITextSink sink);
}
