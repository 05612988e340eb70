/*
 * COM-visible holder exposing one read-only cpq Content property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ApiVersion(ApiVersionKind.Level1)]
internal interface IContentHolder
{

    cpq Content
    {
        get;
    }
}
