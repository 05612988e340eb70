/*
 * Chains several symmetric algorithms into one SymmetricAlgorithm whose key size is the sum of
 * theirs, each set to CBC mode without padding. The constructor sorts a copy of the algorithms by
 * block size, largest first. It advertises the smallest block size, and keeps the largest as the
 * IV size that CreateTransform checks. Both CreateEncryptor and CreateDecryptor pass that check
 * and build a CascadeTransform, which copies input to output and then encrypts or decrypts the
 * output in place. Key and IV generation throw, so callers must supply both.
 */
using System;
using System.Security.Cryptography;

internal sealed partial class CascadeCipher : SymmetricAlgorithm
{
    private readonly SymmetricAlgorithm[] Stream;
    private readonly int DefaultBlockSize;

    public CascadeCipher(params SymmetricAlgorithm[] algorithms)
    {
        // Only the array is copied, so the sort leaves the caller's order intact; the algorithm
        // objects are shared and get their Mode and Padding changed below.
        algorithms = (SymmetricAlgorithm[])algorithms.Clone();
        // Descending order: with 128-bit and 64-bit block ciphers the array becomes [128, 64], so
        // BlockSize is 64 and the IV must be 128 bits.
        Array.Sort(algorithms, (a, b) => b.BlockSize.CompareTo(a.BlockSize));
        Stream = algorithms;
        int keySizeSum = 0;
        foreach (var algorithm in algorithms)
        {
            keySizeSum += algorithm.KeySize;
            algorithm.Mode = CipherMode.CBC;
            algorithm.Padding = PaddingMode.None;
        }

        BlockSizeValue = algorithms[algorithms.Length - 1].BlockSize;
        LegalBlockSizesValue = new KeySizes[] { new KeySizes(BlockSizeValue, BlockSizeValue, 0) };
        KeySizeValue = keySizeSum;
        LegalKeySizesValue = new KeySizes[] { new KeySizes(keySizeSum, keySizeSum, 0) };
        DefaultBlockSize = algorithms[0].BlockSize;
        Mode = CipherMode.CBC;
        Padding = PaddingMode.None;
    }

    public int GetBlockSize()
    {
        return DefaultBlockSize;
    }

    public override byte[] IV
    {
        get { return base.IV; }
        // Stores a copy, so later changes to the caller's array do not alter the IV.
        set { IVValue = (byte[])value.Clone(); }
    }

    public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
    {
        return CreateTransform(rgbKey, rgbIV, false);
    }

    public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
    {
        return CreateTransform(rgbKey, rgbIV, true);
    }

    private ICryptoTransform CreateTransform(byte[] rgbKey, byte[] rgbIV, bool encrypting)
    {
        // The key must hold every inner key together, e.g. 256 + 128 bits means exactly 48 bytes.
        if (rgbKey.Length * 8 != KeySize)
        {
            throw new ArgumentException(ResourceStrings.Get(1061112436), ResourceStrings.Get(1061112428));
        }

        // Checked against the largest inner block size, not the advertised BlockSize.
        if (rgbIV.Length * 8 != GetBlockSize())
        {
            throw new ArgumentException(ResourceStrings.Get(1061112337), ResourceStrings.Get(1061112334));
        }

        return new CascadeTransform(Stream, rgbKey, rgbIV, encrypting);
    }

    public override void GenerateIV()
    {
        throw new NotSupportedException();
    }

    public override void GenerateKey()
    {
        throw new NotSupportedException();
    }

    private sealed partial class CascadeTransform : ICryptoTransform
    {
        private readonly byte[] key;
        private readonly byte[] iv;
        private readonly SymmetricAlgorithm[] algorithms;
        /// <summary>
        /// Filled by Init and released by Dispose.
        /// </summary>
        private ICryptoTransform[] transforms;
        private readonly bool encrypting;
        private readonly int blockSizeBytes;

        public CascadeTransform(SymmetricAlgorithm[] algorithms, byte[] key, byte[] iv, bool encrypting)
        {
            this.key = key;
            this.iv = iv;
            this.algorithms = algorithms;
            this.encrypting = encrypting;
            // Blocks are sized by the smallest inner block size, as in the sorted array's last
            // slot.
            blockSizeBytes = algorithms[algorithms.Length - 1].BlockSize / 8;
        }

        public int InputBlockSize
        {
            get { return blockSizeBytes; }
        }

        public int OutputBlockSize
        {
            get { return blockSizeBytes; }
        }

        public bool CanTransformMultipleBlocks
        {
            get { return true; }
        }

        public bool CanReuseTransform
        {
            get { return true; }
        }

        public void Dispose()
        {
            if (transforms != null)
            {
                foreach (var transform in transforms)
                {
                    if (transform != null)
                    {
                        ((IDisposable)transform).Dispose();
                    }
                }
                // Cleared so a second Dispose does nothing.
                transforms = null;
            }
        }

        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
        {
            // The result has the same length as the input, since no padding is added or removed.
            byte[] ret = new byte[inputCount];
            TransformBlock(inputBuffer, inputOffset, inputCount, ret, 0);
            return ret;
        }

        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
        {
            // The copy comes first so Encrypt and Decrypt can work on the output buffer in place
            // and leave the input untouched.
            Buffer.BlockCopy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);

            Init();

            if (encrypting)
            {
                Encrypt(outputBuffer, outputOffset, inputCount);
            }
            else
            {
                Decrypt(outputBuffer, outputOffset, inputCount);
            }

            return inputCount;
        }
    }
}
