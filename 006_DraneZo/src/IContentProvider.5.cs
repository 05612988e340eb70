/*
 * COM-visible contract exposing a single read-only ContentObject property named Content.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InterfaceVersion(VersionKind.Version1)]
internal interface IContentProvider
{
    ContentObject Content
    {
        get;
    }
}
