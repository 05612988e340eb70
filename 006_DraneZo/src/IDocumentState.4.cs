/// <summary>
/// Document state contract with a settable kof document, ves frame, jby cursor and dirty flag, a
/// naj style, and Clone returning a new IDocumentState.
/// </summary>
internal interface IDocumentState : IBoxCollection
{
    kof GetDocument();
    void SetDocument(kof document);
    naj GetStyle();
    ves GetFrame();
    void SetFrame(ves frame);
    bool GetIsDirty();
    void SetIsDirty(bool value);
    jby GetCursor();
    void SetCursor(jby cursor);
    IDocumentState Clone();
}
