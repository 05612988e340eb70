/*
 * Disposable verifier checking data against a signature and reporting its algorithm and key
 * length.
 */
using System;
using DraneZo.Security;

internal interface ISignatureVerifier : IDisposable
{
    bool Verify(byte[] data, byte[] signature);

    SignatureAlgorithmType GetAlgorithm();

    int GetKeyLength();
}
