/*
 * Gets and sets a page layout's head and tail as fff values and its body and footer as plb values.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.Inspectable)]
internal interface IPageLayout
{
    fff GetHead();
    void SetHead(fff value);
    fff GetTail();
    void SetTail(fff value);
    plb GetBody();
    void SetBody(plb value);
    plb GetFooter();
    void SetFooter(plb value);
}
