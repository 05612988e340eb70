/*
 * Disposable decryptor that returns decrypted bytes and exposes its key hasher and its algorithm
 * name.
 */
using System;

internal interface IDecryptor : IDisposable {
    byte[] Decrypt(byte[] data);
    DigestHasher GetKey();
    string GetAlgorithmName();
}
