/*
 * Disposable shape node with a float scale and an x,y offset tuple.
 */
using System;

internal interface IScaleAdjuster2 : INodeTree2, IShapeNode, IDisposable
{
    float GetScale();
    void SetScale(float value);
    System.Tuple<float, float> GetOffset();
    void SetOffset(System.Tuple<float, float> offset);
}
