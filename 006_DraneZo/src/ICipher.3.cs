/*
 * Disposable cipher contract: an algorithm name, sxk parameters and a byte-array transform.
 */
using System.Runtime.CompilerServices;
using System;

       internal interface ICipher: System.IDisposable
    {
        string GetAlgorithmName();
        sxk GetParameters();
        byte[] Transform(byte[] data);
    }
