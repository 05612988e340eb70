/*
 * Holds parallel arrays of colors, float positions and float samples, each with its own getter and
 * setter.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[Provider((ProviderKind)3)]
internal interface IColorLayer : ISessionHost, IResourceHandle, IDisposable
{
    IBorderStyle[] Colors();
    void SetColors(IBorderStyle[] colors);
    float[] Positions();
    void SetPositions(float[] positions);
    float[] Samples();
    void SetSamples(float[] samples);
}
