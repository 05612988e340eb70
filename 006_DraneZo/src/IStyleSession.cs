/// <summary>
/// Disposable style scope with an attachable declaration, Begin, optionally with a range kind, and
/// End.
/// </summary>
internal interface IStyleSession : IResourceScope, System.IDisposable {
    void Attach(CssStyleDeclaration declaration);
    ICssStyleDeclaration Style();
    void Begin();
    void Begin(TextRangeKind kind);
    void End();
}
