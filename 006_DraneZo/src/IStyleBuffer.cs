/*
 * Disposable COM-visible buffer with three settable arrays: border style stops, float weights and
 * float offsets.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface IStyleBuffer : IStateHolder2, ITypedResource, IDisposable
{
    IBorderStyle[] GetStops();

    void SetStops(IBorderStyle[] stops);

    float[] GetWeights();

    void SetWeights(float[] weights);

    float[] GetOffsets();

    void SetOffsets(float[] offsets);
}
