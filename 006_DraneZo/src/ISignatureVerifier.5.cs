/*
 * Declares disposable checking of a signature over byte arrays, which also reports its algorithm
 * and key length.
 */
using System;
using DraneZo.Security;

internal interface ISignatureVerifier : IDisposable
{
    bool VerifySignature(byte[] data, byte[] signature);
    SignatureAlgorithmType GetAlgorithm();
    int GetKeyLength();
}
