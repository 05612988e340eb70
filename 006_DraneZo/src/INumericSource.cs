/*
 * Disposable source reporting a FontMeasurement, int width and height, scale and opacity.
 */
using System;

internal interface INumericSource : IDisposable
{
    FontMeasurement GetSource();

    int GetWidth();

    int GetHeight();

    float GetScale();

    float GetOpacity();
}
