/*
 * Wraps and unwraps key material with a block cipher, using a six-round scheme that chains an
 * 8-byte check value through every 8-byte block and verifies that value on unwrap. Init has to run
 * first: it fixes the direction and supplies the key and check value, which is either the default
 * bytes or an 8-byte IV from the parameters. Wrap and TransformBlock each refuse to run in the
 * other direction and re-initialize the engine themselves, encrypting when wrapping unless the
 * constructor asked for the reverse direction.
 */
using System;

internal class KeyWrapper : IWrapper
{
    private readonly BlockCipher2 engine;
    private readonly bool wrapCipherMode;
    private ByteBuffer9 key;
    public KeyWrapper(BlockCipher2 engine) : this(engine, false)
    {
    }

    /// <summary>
    /// Check value placed in front of the data on wrap and compared against the recovered value on
    /// unwrap; Init overwrites it.
    /// </summary>
    private readonly byte[] iv = new byte[8];
    private bool forWrapping = true;
    private static readonly byte[] DefaultIv = new byte[] { 166, 166, 166, 166, 166, 166, 166, 166 };
    public KeyWrapper(BlockCipher2 engine, bool useReverseDirection)
    {
        this.engine = engine;
        wrapCipherMode = !useReverseDirection;
    }

    public virtual string AlgorithmName()
    {
        return engine.AlgorithmName();
    }

    /// <summary>
    /// Parameters inside a CipherAlgorithm are unwrapped to the inner parameters first. A bare
    /// ByteBuffer9 is taken as the key with the default check value, a CipherKeyParameters must
    /// carry an IV of exactly 8 bytes, and anything else throws.
    /// </summary>
    public virtual void Init(bool forWrapping, CipherParameters parameters)
    {
        this.forWrapping = forWrapping;
        if (parameters is CipherAlgorithm)
        {
            CipherAlgorithm algorithm = (CipherAlgorithm)parameters;
            parameters = algorithm.GetParameters();
        }

        if (parameters is ByteBuffer9)
        {
            key = (ByteBuffer9)parameters;
            Array.Copy(DefaultIv, 0, iv, 0, 8);
            return;
        }
        else if (parameters is CipherKeyParameters)
        {
            CipherKeyParameters keyParameters = (CipherKeyParameters)parameters;
            byte[] keyIv = keyParameters.GetIV();
            if (keyIv.Length != 8)
            {
                throw new ArgumentException(StringTable.GetString(-301799894), StringTable.GetString(-301799925));
            }

            key = (ByteBuffer9)keyParameters.GetParameters();
            Array.Copy(keyIv, 0, iv, 0, 8);
            return;
        }

        throw new ArgumentException(StringTable.GetString(-301799936) + AlgorithmName() + StringTable.GetString(-301799835) + StringHelpers.GetTypeName(parameters));
    }

    public virtual byte[] Wrap(byte[] input, int offset, int length)
    {
        if (!forWrapping)
        {
            throw new InvalidOperationException(StringTable.GetString(-301799766));
        }

        if (length < 8)
        {
            throw new ProcessingBaseException(StringTable.GetString(-301799850));
        }

        // Input must be a whole number of 8-byte blocks, at least one; the output is 8 bytes
        // longer because the check value is prepended.
        int blockCount = length / 8;
        if (blockCount * 8 != length)
        {
            throw new ProcessingBaseException(StringTable.GetString(-301799507));
        }

        engine.Init(wrapCipherMode, key);
        byte[] block = new byte[length + 8];
        Array.Copy(iv, 0, block, 0, 8);
        Array.Copy(input, offset, block, 8, length);
        // A single block is processed once as the 16-byte pair of check value and data, instead of
        // going through the rounds.
        if (blockCount == 1)
        {
            engine.ProcessBlock(block, 0, block, 0);
        }
        else
        {
            byte[] buffer = new byte[16];
            for (int round = 0; round != 6; round++)
            {
                for (int index = 1; index <= blockCount; index++)
                {
                    Array.Copy(block, 0, buffer, 0, 8);
                    Array.Copy(block, 8 * index, buffer, 8, 8);
                    engine.ProcessBlock(buffer, 0, buffer, 0);
                    // The step counter blockCount*round+index is XORed big-endian into the check
                    // half; with 2 blocks in round 1, block 2 gives 4, so only buffer[7] changes.
                    uint counter = (uint)(blockCount * round + index);
                    int shift = 1;
                    while (counter != 0)
                    {
                        buffer[8 - shift] ^= (byte)counter;
                        counter >>= 8;
                        shift++;
                    }

                    Array.Copy(buffer, 0, block, 0, 8);
                    Array.Copy(buffer, 8, block, 8 * index, 8);
                }
            }
        }

        return block;
    }

    public virtual byte[] TransformBlock(byte[] input, int offset, int length)
    {
        if (forWrapping)
        {
            throw new InvalidOperationException(StringTable.GetString(-301798607));
        }

        if (length < 16)
        {
            throw new PaddingException(StringTable.GetString(-301820531));
        }

        // The length includes the check block, so blockCount is later decremented to the number of
        // data blocks; 24 bytes of input give 2 data blocks and 16 bytes of output.
        int blockCount = length / 8;
        if (blockCount * 8 != length)
        {
            throw new PaddingException(StringTable.GetString(-301799425));
        }

        engine.Init(!wrapCipherMode, key);
        int index;
        byte[] block = new byte[length - 8];
        byte[] check = new byte[8];
        byte[] buffer = new byte[16];
        blockCount--;
        if (blockCount == 1)
        {
            engine.ProcessBlock(input, offset, buffer, 0);
            Array.Copy(buffer, 0, check, 0, 8);
            Array.Copy(buffer, 8, block, 0, 8);
        }
        else
        {
            Array.Copy(input, offset, check, 0, 8);
            Array.Copy(input, offset + 8, block, 0, length - 8);
            // Rounds and blocks run in reverse, and the counter XOR is undone before decrypting,
            // so each step inverts the matching wrap step.
            for (int round = 5; round >= 0; round--)
            {
                for (index = blockCount; index >= 1; index--)
                {
                    Array.Copy(check, 0, buffer, 0, 8);
                    Array.Copy(block, 8 * (index - 1), buffer, 8, 8);
                    uint counter = (uint)(blockCount * round + index);
                    int shift = 1;
                    while (counter != 0)
                    {
                        buffer[8 - shift] ^= (byte)counter;
                        counter >>= 8;
                        shift++;
                    }

                    engine.ProcessBlock(buffer, 0, buffer, 0);
                    Array.Copy(buffer, 0, check, 0, 8);
                    Array.Copy(buffer, 8, block, 8 * (index - 1), 8);
                }
            }
        }

        // A recovered check value that differs from iv means a wrong key or altered data, and is
        // reported as a PaddingException.
        if (!ArrayCopier.AreEqual(check, iv))
        {
            throw new PaddingException(StringTable.GetString(-301798549));
        }

        return block;
    }
}
