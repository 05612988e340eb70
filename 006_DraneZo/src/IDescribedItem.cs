/*
 * Exposes a text and a description to COM dispatch clients.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.Dispatch)]
internal interface IDescribedItem
{
    string GetText();

    string GetDescription();
}
