/*
 * Disposable float weight plus a pair of float bounds, each with a getter and setter.
 */
using System;

internal interface IScalarPair : IEditTarget, IRenderStyle, IDisposable
{
    float GetWeight();

    void SetWeight(float p0);

    Tuple<float, float> GetBounds();

    void SetBounds(Tuple<float, float> p0);
}
