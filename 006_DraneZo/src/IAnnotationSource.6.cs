/// <summary>
/// Node interface with three accessors: Annotation returns an hfx, Target an ITextNode and Page an
/// IValueList.
/// </summary>
internal interface IAnnotationSource : INodeContainer, IPdfElement, IDrawableNode
{
    global::hfx Annotation();

    global::ITextNode Target();

    global::IValueList Page();
}
