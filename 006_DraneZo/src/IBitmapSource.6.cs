/*
 * Disposable image source giving an asg buffer, a width, a height and horizontal and vertical
 * scale.
 */
using System;

internal interface IBitmapSource : IDisposable
{
    asg GetBuffer();
    int GetWidth();
    int GetHeight();
    float GetScaleX();
    float GetScaleY();
}
