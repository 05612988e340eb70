/// <summary>
/// Session with a gettable and settable IIdentifierResolver document, an open flag, and bib-keyed
/// entry lookup and creation.
/// </summary>
internal interface IDocumentSession2
{
    IIdentifierResolver GetDocument();
    void SetDocument(IIdentifierResolver document);
    bool IsOpen();
    itb GetEntry(bib key);
    pc CreateEntry(bib key, ElementRef2 element);
    itb GetDefaultEntry();

}
