/*
 * Disposable verifier that checks a signature against a data hash and reports its algorithm and
 * key size.
 */
using System;

internal interface ISignatureVerifier : IDisposable
{
    bool VerifySignature(byte[] dataHash, byte[] signature);

    DraneZo.Security.SignatureAlgorithmType GetAlgorithm();

    int GetKeySize();
}
