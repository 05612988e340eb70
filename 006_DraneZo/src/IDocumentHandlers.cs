/*
 * COM-visible contract holding header and footer frames and their heights as Quantity values, each
 * with a getter and setter.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
[ComVisibleAttribute(true)]
[PriorityAttribute(PriorityLevel.High)]
internal interface IDocumentHandlers
{
Frame2 GetHeaderFrame();
void SetHeaderFrame(Frame2 frame);
Frame2 GetFooterFrame();
void SetFooterFrame(Frame2 frame);
Quantity GetHeaderHeight();
void SetHeaderHeight(Quantity height);
Quantity GetFooterHeight();
void SetFooterHeight(Quantity height);
}
