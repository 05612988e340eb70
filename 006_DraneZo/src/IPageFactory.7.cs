internal interface IPageFactory
{
    /// <summary>
    /// Builds the page object for an DraneZo.Page owner within a document context.
    /// </summary>
    ForeignSymbol CreatePage(IDocumentContext3 context, DraneZo.Page owner);
}
