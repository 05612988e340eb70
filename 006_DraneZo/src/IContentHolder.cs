/*
 * Script-scoped, COM-visible access to a read-only DocumentFragmentNode content property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Script)]
internal interface IContentHolder
{
    DocumentFragmentNode Content { get; }
}
