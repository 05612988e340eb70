/*
 * COM-visible holder that exposes a NodeList of elements through a getter-only property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ApiVersion(ApiVersionKind.Version1)]
internal interface IElementsHolder
{
    NodeList Elements { get; }
}
