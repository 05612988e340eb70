/*
 * Disposable reader that supplies an image source stream and an array of doubles.
 */
using System;

internal interface IStreamReader2 : cyc, IDisposable
{
    IImageSource GetStream();

    double[] GetValues();
}
