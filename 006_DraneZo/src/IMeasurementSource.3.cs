/*
 * Declares a disposable, indexed source of a snapshot and a double array.
 */
using System;

internal interface IMeasurementSource : IIndexProvider, IDisposable
{
    IMeasureSource GetSnapshot();

    double[] GetValues();
}
