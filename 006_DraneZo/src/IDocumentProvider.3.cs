/*
 * Returns the document as an IValueHolder2.
 */
#pragma warning disable 1591

internal interface IDocumentProvider
{
    IValueHolder2 GetDocument();
}
