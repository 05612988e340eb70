using System.IO;
using System.Text;

/// <summary>
/// Base for content writers. Output is sent to the wrapped writer, and every Visit hook is empty,
/// so a subclass overrides only the hooks it needs.
/// </summary>
internal abstract class ForwardingContentWriter : TextWriter, IContentVisitor
{
    private readonly TextWriter baseWriter;

    protected ForwardingContentWriter(TextWriter baseWriter)
    {
        // The writer is not checked here, so a null one fails only at the first Write or Encoding
        // read.
        this.baseWriter = baseWriter;
    }

    /// <summary>
    /// Each hook does nothing unless overridden. Start and End hooks come in pairs, so overriding
    /// one side usually means overriding the other.
    /// </summary>
    public virtual void VisitElement(ICssStyleSheet node, WriteContext context)
    { }

    public virtual void VisitElementEnd(ICssStyleSheet node, WriteContext context)
    { }

    public virtual void VisitIndexedElement(ICssRuleList node, int index, WriteContext context)
    { }

    public virtual void VisitIndexedElementEnd(ICssRuleList node, int index, WriteContext context)
    { }

    public virtual void VisitCharset(ICharsetRule node, WriteContext context)
    { }

    public virtual void VisitOperator(ICounterStyle node, WriteContext context)
    { }

    public virtual void VisitText(ICssFontFaceRule node, WriteContext context)
    { }

    public virtual void VisitTextEnd(ICssFontFaceRule node, WriteContext context)
    { }

    public virtual void VisitImage(ICSSImportRule node, WriteContext context)
    { }

    public virtual void VisitPath(ICSSKeyframesRule node, WriteContext context)
    { }

    public virtual void VisitPathEnd(ICSSKeyframesRule node, WriteContext context)
    { }

    public virtual void VisitForm(ICssKeyframeRule node, WriteContext context)
    { }

    public virtual void VisitFormEnd(ICssKeyframeRule node, WriteContext context)
    { }

    public virtual void VisitShading(ICssMediaRule node, WriteContext context)
    { }

    public virtual void VisitShadingEnd(ICssMediaRule node, WriteContext context)
    { }

    public virtual void VisitClip(ICssMarginRule node, WriteContext context)
    { }

    public virtual void VisitClipEnd(ICssMarginRule node, WriteContext context)
    { }

    public virtual void VisitAnnotation(IPageRule node, WriteContext context)
    { }

    public virtual void VisitAnnotationEnd(IPageRule node, WriteContext context)
    { }

    public virtual void VisitPage(ICssStyleRule node, WriteContext context)
    { }

    public virtual void VisitPageEnd(ICssStyleRule node, WriteContext context)
    { }

    public virtual void VisitMarkedContent(MarkedContentNode node, WriteContext context)
    { }

    public virtual void VisitTextRun(ICssStyleDeclaration node, int index, WriteContext context)
    { }

    public virtual void VisitTextRunSpacing(ICssStyleDeclaration node, int index, int count, WriteContext context)
    { }

    public virtual void VisitTextRunEnd(ICssStyleDeclaration node, int index, WriteContext context)
    { }

    public virtual void VisitTextRunString(ICssStyleDeclaration node, int index, WriteContext context, string text)
    { }

    public virtual void VisitTextRunStringKerned(ICssStyleDeclaration node, int index, WriteContext context, string text, bool kerned)
    { }

    public virtual void VisitGlyphRun(ValueList node, int index, WriteContext context)
    { }

    public virtual void VisitGlyphRunEnd(ValueList node, int index, WriteContext context)
    { }

    public virtual void VisitColorSpace(ColorSpaceNode node, WriteContext context)
    { }

    public virtual void VisitFont(FontNode2 node, WriteContext context)
    { }

    public virtual void VisitImageData(ImageData3 node, WriteContext context)
    { }

    public virtual void VisitXObject(CssTextValue node, WriteContext context)
    { }

    /// <summary>
    /// Comment text arrives as a plain string with no node attached.
    /// </summary>
    public virtual void VisitComment(string text, WriteContext context)
    { }

    /// <summary>
    /// The other TextWriter write overloads fall back to this one by default, so this is the only
    /// path to the wrapped writer. Overriding a bulk Write overload without forwarding it would
    /// drop output.
    /// </summary>
    public override void Write(char value)
    {
        baseWriter.Write(value);
    }

    /// <summary>
    /// Reports the wrapped writer's encoding so callers see the encoding the text is actually
    /// written in.
    /// </summary>
    public override Encoding Encoding
    {
        get { return baseWriter.Encoding; }
    }
}
