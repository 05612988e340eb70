/*
 * Script-visible DOM object that exposes its script document through a read-only property
 * serialized as document.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptObject]
[Provider(ProviderKind.Dom)]
internal interface IDocumentHolder
{
    [SerialName("document")]
    ScriptDocument Document { get; }
}
