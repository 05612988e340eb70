/// <summary>
/// Handles qsb events and dispatches an element with a declaration, returning a
/// CssStyleDeclaration.
/// </summary>
internal interface IEventSink4 {
    void Handle(qsb eventData);
    CssStyleDeclaration Dispatch(Element3 element, CssStyleDeclaration declaration);
}
