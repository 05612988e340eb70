/*
 * Disposable renderer that exposes its IDisplayContext and an array of double values.
 */
using System;

internal interface IRenderer : syi, IDisposable
{
    IDisplayContext GetContext();
    double[] GetValues();
}
