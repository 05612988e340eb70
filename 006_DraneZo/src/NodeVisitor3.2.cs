/// <summary>
/// Base visitor offering Begin/End hook pairs for the document, fragments, token kinds and many
/// element kinds, plus single Handle hooks for option, button and text-area. Every hook body is
/// empty, so a subclass overrides only the callbacks it needs and silently ignores the rest. The
/// constructor stores the document and creates a DocumentHandle, then registers on it a
/// ListenerAdapter built from the document's fbql() result, so every visitor carries that listener
/// before any hook is called. Subclasses reach both objects through the protected fields or the
/// virtual getters. GetParentContext returns null unless overridden.
/// </summary>
internal abstract class NodeVisitor3
{
    /// <summary>
    /// Set in the constructor. It is protected and not readonly, so a subclass can replace it
    /// later.
    /// </summary>
    protected ColorValue4 Document;
    protected DocumentHandle Listeners;

    /// <summary>
    /// pdfDocument must not be null, because fbql() is called on it here.
    /// </summary>
    public NodeVisitor3(ColorValue4 pdfDocument)
    {
        this.Document = pdfDocument;
        this.Listeners = new DocumentHandle();
        this.Listeners.gzhl(new ListenerAdapter(pdfDocument.fbql()));
    }

    public virtual ColorValue4 GetDocument()
    {
        return this.Document;
    }

    public virtual DocumentHandle GetListeners()
    {
        return this.Listeners;
    }

    /// <summary>
    /// Like every hook in this class, the base body is empty, so skipping the override simply drops
    /// the event.
    /// </summary>
    public virtual void BeginDocument()
    {
    }

    public virtual void EndDocument()
    {
    }

    /// <summary>
    /// Each Begin hook has an End twin taking the same parameter type, and an override has to use
    /// exactly that type.
    /// </summary>
    public virtual void BeginTagToken(TagToken a)
    {
    }

    public virtual void EndTagToken(TagToken a)
    {
    }

    public virtual void BeginCommentToken(FixedPageNode a)
    {
    }

    public virtual void EndCommentToken(FixedPageNode a)
    {
    }

    public virtual void BeginTextToken(BlockLayoutBox a)
    {
    }

    public virtual void EndTextToken(BlockLayoutBox a)
    {
    }

    public virtual void BeginDoctypeToken(InteractiveElement a)
    {
    }

    public virtual void EndDoctypeToken(InteractiveElement a)
    {
    }

    public virtual void BeginStartTagToken(RegisteredElement a)
    {
    }

    public virtual void EndStartTagToken(RegisteredElement a)
    {
    }

    public virtual void BeginEndTagToken(EndTagToken a)
    {
    }

    public virtual void EndEndTagToken(EndTagToken a)
    {
    }

    public virtual void BeginScriptToken(Document4 a)
    {
    }

    public virtual void EndScriptToken(Document4 a)
    {
    }

    public virtual void BeginStyleToken(RegionPropertyList a)
    {
    }

    public virtual void EndStyleToken(RegionPropertyList a)
    {
    }

    public virtual void BeginBlockElement(BlockElement a)
    {
    }

    public virtual void EndBlockElement(BlockElement a)
    {
    }

    public virtual void BeginFormElement(CellValue a)
    {
    }

    public virtual void EndFormElement(CellValue a)
    {
    }

    public virtual void BeginTableElement(FlexItem a)
    {
    }

    public virtual void EndTableElement(FlexItem a)
    {
    }

    public virtual void BeginListElement(ListElement2 a)
    {
    }

    public virtual void EndListElement(ListElement2 a)
    {
    }

    public virtual void BeginImageElement(ImageElement a)
    {
    }

    public virtual void EndImageElement(ImageElement a)
    {
    }

    public virtual void BeginLinkElement(ReportNode a)
    {
    }

    public virtual void EndLinkElement(ReportNode a)
    {
    }

    public virtual void BeginMetaElement(CursorState2 a)
    {
    }

    public virtual void EndMetaElement(CursorState2 a)
    {
    }

    public virtual void BeginBodyElement(BodyElement a)
    {
    }

    public virtual void EndBodyElement(BodyElement a)
    {
    }

    public virtual void BeginHeadElement(HeadElement a)
    {
    }

    public virtual void EndHeadElement(HeadElement a)
    {
    }

    public virtual void BeginObjectElement(ObjectElement a)
    {
    }

    public virtual void EndObjectElement(ObjectElement a)
    {
    }

    public virtual void BeginFrameSetElement(FrameSetElement a)
    {
    }

    public virtual void EndFrameSetElement(FrameSetElement a)
    {
    }

    public virtual void BeginIFrameElement(IFrameElement a)
    {
    }

    public virtual void EndIFrameElement(IFrameElement a)
    {

    }

    public virtual void BeginInputElement(ResourceItem2 a)
    {
    }

    public virtual void EndInputElement(ResourceItem2 a)
    {
    }

    /// <summary>
    /// Unlike the element hooks, the fragment pair takes no argument.
    /// </summary>
    public virtual void BeginFragment()
    {
    }

    public virtual void EndFragment()
    {
    }

    public virtual void BeginSelectElement(SelectElement a)
    {
    }

    public virtual void EndSelectElement(SelectElement a)
    {
    }

    /// <summary>
    /// Option, button and text-area each get a single Handle hook instead of a Begin/End pair.
    /// </summary>
    public virtual void HandleOptionElement(OptionElement a)
    {
    }

    /// <summary>
    /// ResetState takes no argument and does nothing in the base class.
    /// </summary>
    public virtual void ResetState()
    {
    }

    public virtual void BeginAnchorElement(AnchorElement a)
    {
    }

    public virtual void EndAnchorElement(AnchorElement a)
    {
    }

    public virtual void BeginMapElement(DrawingElement2 a)
    {
    }

    public virtual void EndMapElement(DrawingElement2 a)
    {
    }

    public virtual void BeginAreaElement(AreaElement a)
    {
    }

    public virtual void EndAreaElement(AreaElement a)
    {
    }

    public virtual void BeginParamElement(MarkupElement a)
    {
    }

    public virtual void EndParamElement(MarkupElement a)
    {
    }

    public virtual void BeginLabelElement(LabelElement3 a)
    {
    }

    public virtual void EndLabelElement(LabelElement3 a)
    {
    }

    public virtual void HandleButtonElement(ButtonElement a)
    {
    }

    public virtual void HandleTextAreaElement(TextAreaElement a)
    {
    }

    public virtual void BeginFontElement(FontElement a)
    {
    }

    public virtual void EndFontElement(FontElement a)
    {
    }

    /// <summary>
    /// Returns null in the base class, so a caller has to cope with a visitor that has no parent
    /// context.
    /// </summary>
    public virtual ParentContext GetParentContext()
    {
        return null;
    }

}
