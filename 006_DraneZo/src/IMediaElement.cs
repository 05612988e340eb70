/*
 * Exposes a type, a title, a media list, the owner node and the parent element, all read-only,
 * plus a Disabled flag that can be read and written.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal interface IMediaElement
{
    string Type
    {
        get;
    }

    bool Disabled
    {
        get;
        set;
    }

    IDocumentNode4 OwnerNode
    {
        get;
    }

    IMediaElement GetParentElement();

    string GetElementName();

    string Title
    {
        get;
    }

    IStringList Media
    {
        get;
    }
}
