/*
 * Disposable observable scope that exposes an IImageSurface through GetContent.
 */
using System;

internal interface IContentScope : ObservableBase, IDisposable
{
    IImageSurface GetContent();
}
