/// <summary>
/// A table that holds a settable ldh handle and an enabled check, and that looks up uyt and ueb
/// results by document info and XPath node.
/// </summary>
internal interface IHandleTable
{
    ldh GetHandle();
    void SetHandle(ldh handle);
    bool IsEnabled();
    uyt Find(IDocumentInfo2 document);
    ueb Lookup(IDocumentInfo2 document, XPathNode node);
    uyt GetCurrent();
}
