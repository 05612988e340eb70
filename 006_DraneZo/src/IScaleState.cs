/*
 * Zoom is a float pair; the offset is a Tuple, which is immutable, so moving it means passing a
 * new tuple to SetOffset.
 */
using System;
using System.Drawing.Drawing2D;

internal interface IScaleState : IVisualSequence, IBlockSource2, System.IDisposable
{
    float GetZoom();

    void SetZoom(float zoom);

    Tuple<float, float> GetOffset();

    void SetOffset(Tuple<float, float> offset);
}
