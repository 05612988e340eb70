/*
 * COM-visible interface with three get/set pairs over arrays: IBrushStyle segments, float widths
 * and float dashes. It extends IRenderable, IMatrixBase and IDisposable, so implementers must also
 * provide disposal.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface IBufferSet : IRenderable, IMatrixBase, IDisposable
{
    IBrushStyle[] GetSegments();

    void SetSegments(IBrushStyle[] segments);

    float[] GetWidths();

    void SetWidths(float[] widths);

    float[] GetDashes();

    void SetDashes(float[] dashes);
}
