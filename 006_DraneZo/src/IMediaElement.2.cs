/*
 * COM-visible element with type, title, media list, owner node and a settable Disabled flag, plus
 * cloning and a source string.
 */
using System;
[System.Runtime.InteropServices.ComVisible(true)]
[ElementKind((ApiLevel)3)]
internal interface IMediaElement
{
    string Type { get; }
    string Title { get; }
    bool Disabled { get; set; }
    IStringList Media { get; }
    ChildNode OwnerNode { get; }
    IMediaElement Clone();
    string GetSource();
}
