/*
 * COM-visible, disposable stroke buffer holding stroke segments and float arrays of weights and
 * offsets, each with a getter and a setter.
 */
using System;
[System.Runtime.InteropServices.ComVisible(true)]
[ComponentVersion(AttributeTarget.Full)]
internal interface IStreamBuffer : IShapeStyle, IColorBase, System.IDisposable
{
    IStrokeStyle[] GetSegments();
    void SetSegments(IStrokeStyle[] segments);
    float[] GetWeights();
    void SetWeights(float[] weights);
    float[] GetOffsets();
    void SetOffsets(float[] offsets);
}
