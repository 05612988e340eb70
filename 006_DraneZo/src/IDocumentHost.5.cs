/// <summary>
/// COM-visible host contract returning window, document, history and session objects, with two Bind
/// overloads.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.Basic)]
internal interface IDocumentHost
{
    szz GetWindow();
    gwy GetDocument();
    gno GetHistory();
    xxs GetSession();
    void Bind(ComExportBase export);
    void Bind(vqa value);
}
