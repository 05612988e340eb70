/*
 * COM-visible interface exposing a read-only IChildrenList of elements.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Attribute2(IAttributeValue2.InterfaceIsIUnknown)]
internal interface IElementHolder
{
    IChildrenList Elements { get; }
}
