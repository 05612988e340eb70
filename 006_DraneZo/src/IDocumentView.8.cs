/// <summary>
/// COM-visible holder view whose DefaultView, exposed as defaultView by its odl attribute, returns
/// another IDocumentHolder.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[ptc]
[pmt(kar.All)]
internal interface IDocumentView : IDocumentHolder
{
    [odl("defaultView")]
    IDocumentHolder DefaultView { get; }
}
