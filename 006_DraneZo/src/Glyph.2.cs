/*
 * Declares a disposable, COM-visible interface that exposes only a read-only PaintKind Type.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementKindAttribute(ApiLevel.Level3)]
internal interface Glyph : IDisposable
{
    PaintKind Type { get; }
}
