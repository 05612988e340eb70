/*
 * Disposable checker of a signature over data that reports its algorithm type and key length.
 */
using System;

internal interface ISignatureVerifier : IDisposable
{
    bool Verify(byte[] data, byte[] signature);

    DraneZo.Security.SignatureAlgorithmType GetSignatureAlgorithm();

    int GetKeyLength();
}
