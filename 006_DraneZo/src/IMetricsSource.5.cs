/*
 * Disposable source of an image format, pixel width and height, and horizontal and vertical
 * resolution as floats.
 */
using System;

#pragma warning disable 1591

internal interface IMetricsSource : IDisposable
{
    ImageFormatRef GetFormat();

    int GetWidth();

    int GetHeight();

    float GetHorizontalResolution();

    float GetVerticalResolution();
}
