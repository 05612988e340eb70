/*
 * Disposable verifier that checks data bytes against signature bytes and reports its algorithm
 * type and key length.
 */
using System;
using DraneZo.Security;

internal interface ISignatureVerifier : IDisposable
{
    bool Verify(byte[] data, byte[] signature);
    SignatureAlgorithmType GetAlgorithmType();
    int GetKeyLength();
}
