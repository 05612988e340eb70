/// <summary>
/// Creates elements and handles from a context and an annotation, and creates event listeners from
/// either code text or a handler object.
/// </summary>
internal interface IFactoryProvider
{
    HtmlElement CreateElement(ElementContext context, Annotation3 annotation);
    ElementHandle CreateHandle(ElementContext context, Annotation3 annotation);
    IEventListener CreateListener(DisposableBase2 owner, string code);
    IEventListener CreateListener(DisposableBase2 owner, object handler);
}
