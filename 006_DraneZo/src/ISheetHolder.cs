/*
 * Exposes a COM-visible, get-only Sheet node.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ApiVersion(ApiVersionKind.Level3)]
internal interface ISheetHolder
{
    INode2 Sheet { get; }
}
