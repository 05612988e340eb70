/*
 * Script-visible DOM lookup of an element by id, whose result is marked as possibly null.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptObject]
[Provider(ProviderKind.Dom)]
internal interface IDocumentLookup
{
    [SerialName("getElementById")]
    [NullableResult]
    ElementStore GetElementById(string p0);
}
