/*
 * Chains several SymmetricAlgorithm instances into one algorithm whose key size is the sum of the
 * member key sizes. The constructor copies and sorts the member array, forces each member and
 * itself into ECB with no padding, and takes the block sizes from the members. CreateEncryptor and
 * CreateDecryptor check the key and IV lengths, then hand the sorted chain to a CascadeTransform.
 * That transform copies input to output and runs a pass on the output buffer chosen by the
 * direction flag. The caller must supply the key and IV, since generating them is not supported.
 */
using System;
using System.Security.Cryptography;

internal sealed partial class CascadeCipher : SymmetricAlgorithm
{
    [Serializable]
    private sealed partial class ComparerCache
    {
        /// <summary>
        /// Set on the first construction and reused by every later construction.
        /// </summary>
        public static Comparison<SymmetricAlgorithm> sortComparison;

        public static readonly ComparerCache instance = new ComparerCache();
    }

    private sealed partial class CascadeTransform : ICryptoTransform, IDisposable
    {
        private readonly bool encrypting;

        private readonly byte[] key;

        private readonly byte[] iv;

        private readonly SymmetricAlgorithm[] algorithms;

        private ICryptoTransform[] transforms;

        private readonly int blockSizeBytes;

        /// <summary>
        /// Keeps the chain by reference. The block size comes from the last cipher: a 128-bit
        /// BlockSize gives 16 bytes for both InputBlockSize and OutputBlockSize.
        /// </summary>
        public CascadeTransform(SymmetricAlgorithm[] chain, byte[] keyBytes, byte[] ivBytes, bool encrypt)
        {
            key = keyBytes;
            iv = ivBytes;
            algorithms = chain;
            encrypting = encrypt;
            blockSizeBytes = chain[chain.Length - 1].BlockSize / 8;
        }

        public int InputBlockSize
        {
            get
            {
                return blockSizeBytes;
            }
        }

        public int OutputBlockSize
        {
            get
            {
                return blockSizeBytes;
            }
        }

        public bool CanTransformMultipleBlocks
        {
            get
            {
                return true;
            }
        }

        public bool CanReuseTransform
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Disposes each non-null inner transform and then clears the array, so a second Dispose
        /// call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (transforms != null)
            {
                ICryptoTransform[] array = transforms;
                foreach (ICryptoTransform cryptoTransform in array)
                {
                    if (cryptoTransform != null)
                    {
                        cryptoTransform.Dispose();
                    }
                }

                transforms = null;
            }
        }

        /// <summary>
        /// Returns a new array of exactly inputCount bytes; no padding is added or removed, so
        /// output length equals input length.
        /// </summary>
        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
        {
            byte[] array = new byte[inputCount];
            TransformBlock(inputBuffer, inputOffset, inputCount, array, 0);
            return array;
        }

        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
        {
            // Input is copied into the output first so that the passes below can work on the
            // output buffer in place.
            Buffer.BlockCopy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);
            bqp();
            if (encrypting)
            {
                bqp(outputBuffer, outputOffset, inputCount);
            }
            else
            {
                bqq(outputBuffer, outputOffset, inputCount);
            }

            // Reports every input byte as processed, matching the copy above.
            return inputCount;
        }
    }

    private readonly SymmetricAlgorithm[] chain;

    private readonly int firstBlockSize;

    public CascadeCipher(params SymmetricAlgorithm[] ciphers)
    {
        // Cloned so that the sort below does not reorder the caller's array.
        ciphers = (SymmetricAlgorithm[])ciphers.Clone();
        SymmetricAlgorithm[] array = ciphers;
        Comparison<SymmetricAlgorithm> obj = ComparerCache.sortComparison;
        if (obj == null)
        {
            obj = new Comparison<SymmetricAlgorithm>(ComparerCache.instance.bqi);
            ComparerCache.sortComparison = obj;
        }

        // The sorted order decides which member is first and which is last, and so which block
        // sizes are used below.
        Array.Sort(array, obj);
        chain = ciphers;
        int num = 0;
        // Key sizes are summed. Members of 256 and 128 bits give a 384-bit key, so CreateTransform
        // later requires a 48-byte key.
        foreach (SymmetricAlgorithm symmetricAlgorithm in ciphers)
        {
            num += symmetricAlgorithm.KeySize;
            symmetricAlgorithm.Mode = CipherMode.ECB;
            symmetricAlgorithm.Padding = PaddingMode.None;
        }

        // Only one block size and one key size are legal, both fixed by the members.
        BlockSizeValue = ciphers[ciphers.Length - 1].BlockSize;
        LegalBlockSizesValue = new KeySizes[1]
        {
            new KeySizes(BlockSizeValue, BlockSizeValue, 0)
        };
        KeySizeValue = num;
        LegalKeySizesValue = new KeySizes[1]
        {
            new KeySizes(num, num, 0)
        };
        firstBlockSize = ciphers[0].BlockSize;
        Mode = CipherMode.ECB;
        Padding = PaddingMode.None;
    }

    /// <summary>
    /// Returns the first sorted member's BlockSize in bits, as that property reports it;
    /// CreateTransform compares it with the IV length in bits.
    /// </summary>
    public int GetBlockSizeBytes()
    {
        return firstBlockSize;
    }

    public override byte[] IV
    {
        get
        {
            return base.IV;
        }

        // Stores a copy, so later edits to the caller's array do not change the stored IV.
        set
        {
            IVValue = (byte[])value.Clone();
        }
    }

    public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
    {
        return CreateTransform(rgbKey, rgbIV, false);
    }

    public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
    {
        return CreateTransform(rgbKey, rgbIV, true);
    }

    /// <summary>
    /// Throws ArgumentException in two cases: the key length in bits differs from the summed
    /// KeySize, or the IV length in bits differs from the first member's block size. For example, a
    /// 128-bit first block needs a 16-byte IV.
    /// </summary>
    private ICryptoTransform CreateTransform(byte[] keyBytes, byte[] ivBytes, bool encrypt)
    {
        if (keyBytes.Length * 8 != KeySize)
        {
            throw new ArgumentException(StringTable.GetTagName(-510264864), StringTable.GetTagName(-510264840));
        }

        if (ivBytes.Length * 8 != GetBlockSizeBytes())
        {
            throw new ArgumentException(StringTable.GetTagName(-510264891), StringTable.GetTagName(-510264866));
        }

        return new CascadeTransform(chain, keyBytes, ivBytes, encrypt);
    }

    /// <summary>
    /// Keys and IVs cannot be generated here; callers must pass them to CreateEncryptor or
    /// CreateDecryptor.
    /// </summary>
    public override void GenerateIV()
    {
        throw new NotSupportedException();
    }

    public override void GenerateKey()
    {
        throw new NotSupportedException();
    }
}
