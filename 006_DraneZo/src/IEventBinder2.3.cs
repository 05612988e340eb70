/// <summary>
/// Declares binding to an IDocumentModel2, alone or together with an IStyleApplier3.
/// </summary>
internal interface IEventBinder2
{
    void Bind(IDocumentModel2 p0);

    void BindWith(IDocumentModel2 p0, IStyleApplier3 p1);
}
