/*
 * Disposable context giving a render target, a capacity, an int right and float top/bottom.
 */
using System;

internal interface IRenderContext : IDisposable
{
    IRenderTarget2 GetTarget();
    int GetCapacity();
    int GetRight();
    float GetTop();
    float GetBottom();
}
