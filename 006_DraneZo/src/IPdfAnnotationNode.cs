/// <summary>
/// Exposes an annotation's entries as PdfIntegerValue slots, most with a getter and setter. Subtype
/// and destination are read-only here, action is write-only, and the border is an INodeList3.
/// </summary>
internal interface IPdfAnnotationNode : IListNode, IPdfObject, IKeyedSource
{
    PdfIntegerValue GetSubtype();

    PdfIntegerValue GetDestination();

    void SetAction(PdfIntegerValue value);

    INodeList3 GetBorder();

    void SetBorder(INodeList3 value);

    PdfIntegerValue GetAppearance();

    void SetAppearance(PdfIntegerValue value);

    PdfIntegerValue GetParentRef();

    void SetParentRef(PdfIntegerValue value);

    PdfIntegerValue GetPopup();

    void SetPopup(PdfIntegerValue value);

    PdfIntegerValue GetBorderStyle();

    void SetBorderStyle(PdfIntegerValue value);

    PdfIntegerValue GetFlags();

    void SetFlags(PdfIntegerValue value);
}
