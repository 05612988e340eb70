/*
 * Disposable byte-array transformer that also reports its gav settings and its algorithm name.
 */
using System;

internal interface ICryptoTransformer : IDisposable
{
    byte[] Transform(byte[] p0);
    gav GetSettings();
    string GetAlgorithmName();
}
