/*
 * Declares a disposable byte-array transform that reports its input block size and name.
 */
using System;

internal interface IBlockCipher : System.IDisposable
{
    byte[] Transform(byte[] data);

    xvk GetInputBlockSize();

    string GetName();
}
