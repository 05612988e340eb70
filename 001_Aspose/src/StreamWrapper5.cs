/*
 * Adapts a BlockCipher2 to ICipherState by forwarding Init, ProcessBlock and Count to the wrapped
 * cipher. It adds "-NONE" to the algorithm name, reports IsOpen as false, and does nothing on
 * Flush. Wrap returns the cipher unchanged when it already implements ICipherState, so an extra
 * layer is added only when one is needed.
 */
using System;

internal sealed class StreamWrapper5 : ICipherState, BlockCipher2
{
    private readonly BlockCipher2 innerCipher;
    public StreamWrapper5(BlockCipher2 cipher)
    {
        innerCipher = cipher ?? throw new ArgumentNullException("signer");
    }

    internal static ICipherState Wrap(BlockCipher2 cipher)
    {
        if (cipher is ICipherState state)
        {
            return state;
        }
        return new StreamWrapper5(cipher);
    }

    public bool IsOpen
    {
        get
        {
            return false;
        }
    }

    public string AlgorithmName
    {
        get
        {
            return innerCipher.AlgorithmName + "-NONE";
        }
    }

    public int Count()
    {
        return innerCipher.Count();
    }

    public BlockCipher2 Inner
    {
        get
        {
            return innerCipher;
        }
    }

    public void Init(bool forEncryption, CipherParameters parameters)
    {
        innerCipher.Init(forEncryption, parameters);
    }

    public int ProcessBlock(byte[] input, int inOffset, byte[] output, int outOffset)
    {
        return innerCipher.ProcessBlock(input, inOffset, output, outOffset);
    }

    public void Flush()
    {
    }
}
