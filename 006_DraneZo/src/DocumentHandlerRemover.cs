internal sealed partial class DocumentHandlerRemover : ElementSourceHandler {
    internal DocumentHandlerRemover(ElementSource source, DocumentHandler value) : base(source) {
        handler = value;
    }
    internal override void OnDetach(ElementContext context) {
        // Base detach runs first; then the handler stored at construction is removed from the
        // HandlerRegistry of the owning source's context, which must be a DocumentContext.
        base.OnDetach(context);
        ((DocumentContext)GetOwnerSource().Context).GetService<HandlerRegistry>().GetHandlers().Remove(handler);
    }
}
