/*
 * A disposable buffer that returns its raster canvas and an array of double values.
 */
using System;

interface IRasterSource : IBufferBase, IDisposable
{
    IRasterCanvas GetWorkbook();

    double[] GetValues();
}
