/*
 * Declares a disposable verifier that checks data against a signature and reports its algorithm
 * and key size.
 */
using System;
using DraneZo.Security;

internal interface ISignatureVerifier : IDisposable
{
    bool Verify(byte[] data, byte[] signature);
    SignatureAlgorithmType GetAlgorithm();
    int GetKeySize();
}
