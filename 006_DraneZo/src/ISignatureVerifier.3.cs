/*
 * A disposable checker of a signature against data that also reports its algorithm type and key
 * size.
 */
using System;

internal interface ISignatureVerifier : IDisposable
{
    bool Verify(byte[] data, byte[] signature);

    DraneZo.Security.SignatureAlgorithmType GetAlgorithmType();

    int GetKeySize();
}
