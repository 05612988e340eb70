/*
 * Extends IDocumentContainer with two COM-visible GetComputedStyle overloads that share the script
 * name "getComputedStyle"; the second one also takes a string after the Context.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[ComVisible(true)]
[vgw]
[obp]
[jcd(oad.Level3)]
internal interface IComputedStyleProvider : IDocumentContainer
{
    [fxe("getComputedStyle")]
    ICssStyleDeclaration GetComputedStyle(Context p0);
    [fxe("getComputedStyle")]
    ICssStyleDeclaration GetComputedStyle(Context p0, string p1);
}
