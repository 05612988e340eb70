/*
 * Disposable, COM-visible typed resource whose handler and context can each be read and replaced.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComType(ExposureLevel.All)]
internal interface IEventChannel : ITypedResource, IDisposable
{
    IMatrixTransform GetHandler();
    void SetHandler(IMatrixTransform handler);
    TileMode2 GetContext();
    void SetContext(TileMode2 context);
}
