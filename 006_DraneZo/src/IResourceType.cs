/*
 * Exposes to COM a disposable resource and its fill kind.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal interface IResourceType : IDisposable
{
    FillKind Type { get; }
}
