/*
 * Disposable reader for an image header, its pixel size and its resolutions.
 */
using System;
[ExtensionKind((ElementKind)2)]
internal interface IImageReader : IDisposable {
    ebv GetHeader();
    int GetWidth();
    int GetHeight();
    float GetHorizontalResolution();
    float GetVerticalResolution();
}
