/*
 * Exposes a float duration and a float pair range, each readable and settable, and is disposable.
 */
using System;

internal interface IAnimationTimeline : IScopeBuilder, INode, IDisposable
{
    float GetDuration();
    void SetDuration(float duration);
    Tuple<float, float> GetRange();
    void SetRange(Tuple<float, float> range);
}
