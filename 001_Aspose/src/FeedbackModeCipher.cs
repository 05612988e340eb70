/*
 * Runs the wrapped block cipher in a feedback mode, one full block per ProcessBlock call, with a
 * two-byte resynchronisation after the first block. Init loads the IV and key and always sets the
 * inner cipher to encrypt. Flush restores the IV and restarts the block sequence. From the third
 * block on, each output block spans two keystream blocks, shifted by two bytes.
 */
using System;

internal sealed class FeedbackModeCipher : ICipherState, BlockCipher2
{
    private byte[] iv;
    private byte[] feedback;
    private byte[] encryptedFeedback;
    private readonly BlockCipher2 cipher;
    private readonly int blockSize;
    /// <summary>
    /// Counts bytes processed since the last Flush. It grows by one block only on the first and
    /// second calls, so afterwards it stays above blockSize and selects the steady-state path.
    /// </summary>
    private int count;
    private bool forEncryption;

    public FeedbackModeCipher(BlockCipher2 cipher)
    {
        this.cipher = cipher;
        blockSize = cipher.Count();
        iv = new byte[blockSize];
        feedback = new byte[blockSize];
        encryptedFeedback = new byte[blockSize];
    }

    public BlockCipher2 Inner
    {
        get
        {
            return cipher;
        }
    }

    public string AlgorithmName
    {
        get
        {
            return cipher.AlgorithmName + StringTable.xjd(-301801846);
        }
    }

    public bool IsOpen
    {
        get
        {
            return true;
        }
    }

    public int Count()
    {
        return cipher.Count();
    }

    public int ProcessBlock(byte[] input, int inOff, byte[] output, int outOff)
    {
        if (!forEncryption)
        {
            return DecryptBlock(input, inOff, output, outOff);
        }
        return EncryptBlock(input, inOff, output, outOff);
    }

    public void Flush()
    {
        count = 0;
        Array.Copy(iv, 0, feedback, 0, feedback.Length);
    }

    public void Init(bool forEncryption, CipherParameters parameters)
    {
        this.forEncryption = forEncryption;
        CipherKeyParameters withIv = parameters as CipherKeyParameters;
        if (withIv != null)
        {
            byte[] newIv = withIv.ttr();
            // A short IV is right-aligned and zero-padded on the left: with an 8-byte block and a
            // 6-byte IV, iv[0] and iv[1] are 0 and iv[2] to iv[7] hold the IV. A longer IV is cut
            // to its first blockSize bytes. When parameters carry no IV, the previous one is kept.
            if (newIv.Length < iv.Length)
            {
                Array.Copy(newIv, 0, iv, iv.Length - newIv.Length, newIv.Length);
                for (int i = 0; i < iv.Length - newIv.Length; i++)
                {
                    iv[i] = 0;
                }
            }
            else
            {
                Array.Copy(newIv, 0, iv, 0, iv.Length);
            }
            // The inner cipher is keyed with the parameters wrapped inside, without the IV.
            parameters = withIv.ttt();
        }
        Flush();
        // Always true, because decryption also needs the forward cipher to produce the keystream.
        cipher.Init(true, parameters);
    }

    /// <summary>
    /// XORs with the keystream byte at blockOffset; the same step serves both encryption and
    /// decryption.
    /// </summary>
    private byte EncryptByte(byte data, int blockOffset)
    {
        return (byte)(encryptedFeedback[blockOffset] ^ data);
    }

    private int EncryptBlock(byte[] input, int inOff, byte[] output, int outOff)
    {
        ArgumentChecks.bmux(input, inOff, blockSize, StringTable.xjd(-301825750));
        ArgumentChecks.bmuy(output, outOff, blockSize, StringTable.xjd(-301823028));
        // Steady state: the first two bytes use the last two keystream bytes left from the
        // previous call. Those two ciphertext bytes complete the feedback, which is encrypted
        // again, and the remaining bytes use keystream offsets 0 to blockSize-3.
        if (count > blockSize)
        {
            feedback[blockSize - 2] = output[outOff] = EncryptByte(input[inOff], blockSize - 2);
            feedback[blockSize - 1] = output[outOff + 1] = EncryptByte(input[inOff + 1], blockSize - 1);
            cipher.ProcessBlock(feedback, 0, encryptedFeedback, 0);
            for (int n = 2; n < blockSize; n++)
            {
                feedback[n - 2] = output[outOff + n] = EncryptByte(input[inOff + n], n - 2);
            }
        }
        else if (count == 0)
        {
            // First block after Flush: plain feedback over the IV, and the whole ciphertext block
            // becomes the next feedback.
            cipher.ProcessBlock(feedback, 0, encryptedFeedback, 0);
            for (int n = 0; n < blockSize; n++)
            {
                feedback[n] = output[outOff + n] = EncryptByte(input[inOff + n], n);
            }
            count += blockSize;
        }
        else if (count == blockSize)
        {
            // Second block: the first two bytes use keystream from the previous ciphertext. The
            // feedback is then shifted left by two with those ciphertext bytes appended, and the
            // rest uses fresh keystream. For an 8-byte block, bytes 2 to 7 use keystream 0 to 5,
            // leaving 6 and 7 for the next call.
            cipher.ProcessBlock(feedback, 0, encryptedFeedback, 0);
            output[outOff] = EncryptByte(input[inOff], 0);
            output[outOff + 1] = EncryptByte(input[inOff + 1], 1);
            Array.Copy(feedback, 2, feedback, 0, blockSize - 2);
            Array.Copy(output, outOff, feedback, blockSize - 2, 2);
            cipher.ProcessBlock(feedback, 0, encryptedFeedback, 0);
            for (int n = 2; n < blockSize; n++)
            {
                feedback[n - 2] = output[outOff + n] = EncryptByte(input[inOff + n], n - 2);
            }
            count += blockSize;
        }
        return blockSize;
    }

    private int DecryptBlock(byte[] input, int inOff, byte[] output, int outOff)
    {
        ArgumentChecks.bmux(input, inOff, blockSize, StringTable.xjd(-301825750));
        ArgumentChecks.bmuy(output, outOff, blockSize, StringTable.xjd(-301823028));
        byte inVal;
        // Mirrors the encrypt path, but the feedback is filled from the input ciphertext. Each
        // input byte is read before output is written, so input and output may share one buffer.
        if (count > blockSize)
        {
            inVal = input[inOff];
            feedback[blockSize - 2] = inVal;
            output[outOff] = EncryptByte(inVal, blockSize - 2);
            inVal = input[inOff + 1];
            feedback[blockSize - 1] = inVal;
            output[outOff + 1] = EncryptByte(inVal, blockSize - 1);
            cipher.ProcessBlock(feedback, 0, encryptedFeedback, 0);
            for (int n = 2; n < blockSize; n++)
            {
                inVal = input[inOff + n];
                feedback[n - 2] = inVal;
                output[outOff + n] = EncryptByte(inVal, n - 2);
            }
        }
        else if (count == 0)
        {
            cipher.ProcessBlock(feedback, 0, encryptedFeedback, 0);
            for (int n = 0; n < blockSize; n++)
            {
                feedback[n] = input[inOff + n];
                output[outOff + n] = EncryptByte(input[inOff + n], n);
            }
            count += blockSize;
        }
        else if (count == blockSize)
        {
            cipher.ProcessBlock(feedback, 0, encryptedFeedback, 0);
            // The two ciphertext bytes are saved first, because an in-place write to output would
            // overwrite them before they go into the feedback.
            byte first = input[inOff];
            byte second = input[inOff + 1];
            output[outOff] = EncryptByte(first, 0);
            output[outOff + 1] = EncryptByte(second, 1);
            Array.Copy(feedback, 2, feedback, 0, blockSize - 2);
            feedback[blockSize - 2] = first;
            feedback[blockSize - 1] = second;
            cipher.ProcessBlock(feedback, 0, encryptedFeedback, 0);
            for (int n = 2; n < blockSize; n++)
            {
                byte value = input[inOff + n];
                feedback[n - 2] = value;
                output[outOff + n] = EncryptByte(value, n - 2);
            }
            count += blockSize;
        }
        return blockSize;
    }
}
