/*
 * COM-visible contract that exposes one read-only IStyleSheet Sheet property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[jcd(oad.Level3)]
internal interface IStyleSheetOwner
{
    IStyleSheet Sheet { get; }

}
