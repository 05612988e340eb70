/*
 * Disposable resource that exposes a target canvas and an array of double values.
 */
using System;

internal interface IDisposableMatrix : IResourceBase, IDisposable
{
    IScaleCanvas GetTarget();
    double[] GetValues();
}
