/*
 * Describes a disposable dash pattern that supplies an array of dash lengths and a phase object.
 */
using System;
internal interface IDashPattern : rld, IDisposable
{
    IImageSource3 GetPhase();
    double[] GetDashes();
}
