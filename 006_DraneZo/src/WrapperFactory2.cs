/// <summary>
/// Builds a FilterWrapper and a LayoutVisitor over the page state that refer to each other, then
/// returns the visitor.
/// </summary>
internal sealed class WrapperFactory2
{
    internal static ItemMatcher CreateWrapper(PageState2 document)
    {
        LayoutVisitor document2 = null;
        FilterWrapper stream = new FilterWrapper(document);
        LayoutVisitor lex = new LayoutVisitor(new ParagraphLayoutHandler(stream, document), document);
        document2 = lex;
        stream.SetInnerFilter(document2);
        return document2;
    }
}
