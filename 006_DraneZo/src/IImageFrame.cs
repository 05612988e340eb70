/*
 * A disposable image frame that reports its image data, width, height and horizontal and vertical
 * resolution.
 */
using System;

internal interface IImageFrame : IDisposable
{
    ImageData GetImageData();

    int GetWidth();

    int GetHeight();

    float GetHorizontalResolution();

    float GetVerticalResolution();
}
