/// <summary>
/// COM-visible DOMImplementation contract with a feature check, doctype creation, and generic or
/// HTML document creation. Each member is tagged with its script-facing name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[odl("DOMImplementation")]
[pmt(kar.All)]
internal interface IDomImplementation
{
    [odl("hasFeature")]
    bool HasFeature();
    [odl("createDocumentType")]
    tt CreateDocumentType(string p0, string p1, string p2);
    /// <summary>
    /// Both creation methods return yud, and the tt made by CreateDocumentType fits the p2
    /// parameter here.
    /// </summary>
    [odl("createDocument")]
    yud CreateDocument([zrr] string p0, string p1, [zrr] tt p2);
    [odl("createHTMLDocument")]
    yud CreateHTMLDocument([zrr] string p0);
}
