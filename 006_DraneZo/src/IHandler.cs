/*
 * COM-visible, type-scoped contract exposing a body, a head, and a loaded flag.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scope(ElementKind.Type)]
internal interface IHandler
{
IIdentityProvider GetBody();
IFormatOptions GetHead();
bool IsLoaded();
}
