/*
 * Holds one of two key kinds behind IBlockProcessor. Configure stores a CipherChain or a
 * ChainSegment and clears the other, Process transforms data with the first, and Verify checks a
 * hash with the second.
 */
using System;
using System.IO;

internal sealed class KeyWrapper2 : IBlockProcessor
{
    private CipherChain key;
    private ChainSegment key2;

    public KeyWrapper2()
    {

    }

    #region IBlockProcessor Members

    /// <summary>
    /// The key is cast through object, so a key of the wrong runtime type throws
    /// InvalidCastException here.
    /// </summary>
    public void Configure(bool is97, CipherParameters key)
    {
        if (is97)
        {
            this.key = (CipherChain)(object)key;
            this.key2 = null;
        }
        else
        {
            this.key2 = (ChainSegment)(object)key;
            this.key = null;
        }
    }

    /// <summary>
    /// An IOException is rethrown as InvalidOperationException with the original as inner
    /// exception; other exceptions pass through.
    /// </summary>
    public byte[] Process(byte[] data)
    {
        try
        {
            return CipherEngine2.Apply(this.key, data).Payload();
        }
        catch (IOException e)
        {
            throw new InvalidOperationException(StringTable.Get(-301845343), e);
        }
    }

    /// <summary>
    /// Any exception yields false, including the one from a null key2 after Configure was called
    /// for is97.
    /// </summary>
    public bool Verify(byte[] hash, byte[] data)
    {
        try
        {
            return CipherEngine2.Apply(this.key2, PackageManifest.Read(data, this.key2.GetCount()), hash);
        }
        catch (Exception)
        {
            return false;
        }
    }

    #endregion
}
