/*
 * Returns a fresh array with the same bytes as data, so callers can change the result without
 * touching the input; args is not read.
 */
using System;

internal sealed class ByteCopier : IBlockTransform
{
    public byte[] Transform(byte[] data, params object[] args)
    {
        byte[] array = new byte[data.Length];
        Array.Copy(data, array, data.Length);
        return array;
    }
}
