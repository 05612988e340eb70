/// <summary>
/// Processes an editor session, either with explicit processing options or without them.
/// </summary>
internal interface IElementProcessor
{
    void Process(IEditorSession session);
    void ProcessWith(IEditorSession session, ProcessingOptions options);
}
