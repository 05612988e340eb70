/// <summary>
/// PdfObject that exposes its root and parent scopes as ITextValue.
/// </summary>
interface IScopeProvider2 : PdfObject
{
    new ITextValue GetRootScope();
    ITextValue GetParentScope();
}
