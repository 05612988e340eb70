/*
 * Disposable spacing settings holding a float spacing and a pair of float offsets passed as a
 * Tuple.
 */
using System;
internal interface ISpacingSettings : IInfoNode, IElementNode, System.IDisposable
{
    float GetSpacing2();
    void SetSpacing(float spacing);
    System.Tuple<float, float> GetOffsetPair();
    void SetOffsetPair(System.Tuple<float, float> offsets);
}
