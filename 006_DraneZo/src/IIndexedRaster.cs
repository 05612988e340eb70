/*
 * A disposable raster source that also exposes its values as an int array.
 */
using System;

internal interface IIndexedRaster : IRasterSource, IDisposable
{
    int[] GetValues();
}
