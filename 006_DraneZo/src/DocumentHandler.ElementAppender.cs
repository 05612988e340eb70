internal sealed partial class DocumentHandler : QueryNodeBuilder, IHandlerSink, IElementAppender
{
    public void __ndbbe666fe8444c1513d0cee3(IDocumentWriter genericCollection)
    {
        // The argument is treated as a RenderableNode only when BuildFromExpression yields a
        // non-null result; the cast then throws if the writer is of another type. Entries resolved
        // from its cache are appended to that node.
        if (BuildFromExpression(genericCollection) != null)
        {
            RenderableNode node = (RenderableNode)genericCollection;
            IResourceStreamProvider resources = node.GetCache();
            ILogWriter accessibilityReadOptions = new ListenerAdapter(genericCollection.__n1a6fa15f61395218291ddc2c().fbql());
            System.Collections.Generic.List<IItem> list = ResolveEntries(resources, accessibilityReadOptions);
            node.AddItems(list);
        }
    }

    /// <summary>
    /// The IDocumentElement overload does nothing.
    /// </summary>
    public void __ndbbe666fe8444c1513d0cee3(IDocumentElement pdfCollection)
    {
    }
}
