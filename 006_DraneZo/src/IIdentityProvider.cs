/*
 * COM-visible source of a namespace URI and a local name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Script)]
internal interface IIdentityProvider
{
    string GetNamespaceUri();
    string GetLocalName();
}
