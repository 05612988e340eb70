/// <summary>
/// Wraps an inner block cipher in cipher block chaining. When encrypting, each plaintext block is
/// XORed into the chain block, encrypted, and the ciphertext becomes the next chain block. When
/// decrypting, each ciphertext block is saved, decrypted, XORed with the previous chain block, and
/// the two chain buffers are swapped. Init sets the IV and direction and calls Flush, which resets
/// the chain to the IV. Init must run before ProcessBlock, because the direction flag and the chain
/// depend on it.
/// </summary>
internal sealed class BlockCipher5 : ICipherState, BlockCipher2
{
    private byte[] iv;
    private byte[] chainBlock;
    private byte[] nextChainBlock;
    private int blockSize;
    private BlockCipher2 cipher;
    private bool encrypting;
    public BlockCipher5(BlockCipher2 inner)
    {
        cipher = inner;
        blockSize = inner.Count();
        iv = new byte[blockSize];
        chainBlock = new byte[blockSize];
        nextChainBlock = new byte[blockSize];
    }
    public BlockCipher2 Inner()
    {
        return cipher;
    }
    public void Init(bool forEncryption, CipherParameters parameters)
    {
        // The old direction is kept so a call without inner parameters can be rejected when it
        // switches between encrypting and decrypting.
        bool wasEncrypting = encrypting;
        encrypting = forEncryption;
        CipherKeyParameters keyParameters = parameters as CipherKeyParameters;
        if (keyParameters != null)
        {
            // The IV length (tts) must equal the inner cipher's block size. ttr fills iv, and ttt
            // supplies the parameters that are passed on to the inner cipher.
            if (keyParameters.tts() != blockSize)
            {
                throw new System.ArgumentException(StringTable.xjd(-301809494));
            }
            keyParameters.ttr(iv, 0, blockSize);
            parameters = keyParameters.ttt();
        }
        else
        {
            ArrayCopier.acrp(iv, (byte)0);
        }
        // Runs after iv is set, so the chain restarts from the new IV instead of the last block of
        // the previous message.
        Flush();
        if (parameters != null)
        {
            cipher.Init(encrypting, parameters);
        }
        else
        {
            // Null inner parameters keep the key the inner cipher already holds, which is allowed
            // only if the direction is unchanged.
            if (wasEncrypting != encrypting)
            {
                throw new System.ArgumentException(StringTable.xjd(-301809432));
            }
        }
    }
    public string AlgorithmName()
    {
        return cipher.AlgorithmName() + StringTable.xjd(-301809612);
    }
    public bool IsOpen()
    {
        return false;
    }
    public int Count()
    {
        return cipher.Count();
    }
    public int ProcessBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
    {
        if (!encrypting)
        {
            return DecryptBlock(input, inputOffset, output, outputOffset);
        }
        return EncryptBlock(input, inputOffset, output, outputOffset);
    }
    public void Flush()
    {
        System.Array.Copy(iv, 0, chainBlock, 0, iv.Length);
        // Clears the spare buffer, which decryption uses to hold the incoming ciphertext block.
        System.Array.Clear(nextChainBlock, 0, nextChainBlock.Length);
    }
    private int EncryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
    {
        ArgumentChecks.ThrowIfOutOfRange(input, inputOffset, blockSize, StringTable.xjd(-301825750));
        ArgumentChecks.ThrowIfInvalidRange(output, outputOffset, blockSize, StringTable.xjd(-301823028));
        for (int k = 0; k < blockSize; k++)
        {
            // XORs the plaintext into the chain block in place, so chainBlock holds the cipher
            // input for this step.
            chainBlock[k] ^= input[inputOffset + k];
        }
        int length = cipher.ProcessBlock(chainBlock, 0, output, outputOffset);
        // The ciphertext just written becomes the chain value for the next block.
        System.Array.Copy(output, outputOffset, chainBlock, 0, chainBlock.Length);
        return length;
    }
    private int DecryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
    {
        ArgumentChecks.ThrowIfOutOfRange(input, inputOffset, blockSize, StringTable.xjd(-301825750));
        ArgumentChecks.ThrowIfInvalidRange(output, outputOffset, blockSize, StringTable.xjd(-301823028));
        // Saves the ciphertext before decrypting, so chaining still works when input and output
        // are the same region.
        System.Array.Copy(input, inputOffset, nextChainBlock, 0, blockSize);
        int length = cipher.ProcessBlock(input, inputOffset, output, outputOffset);
        for (int k = 0; k < blockSize; k++)
        {
            output[outputOffset + k] ^= chainBlock[k];
        }
        // Swapping the buffers makes the saved ciphertext the next chain block without allocating.
        byte[] swap = chainBlock;
        chainBlock = nextChainBlock;
        nextChainBlock = swap;
        return length;
    }
}
