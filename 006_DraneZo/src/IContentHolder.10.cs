/*
 * COM-visible interface exposing one read-only INodeResult content property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Attribute2(IAttributeValue2.InterfaceIsIUnknown)]
internal interface IContentHolder
{
    INodeResult Content { get; }
}
