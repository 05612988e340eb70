/*
 * Chains several SymmetricAlgorithm instances into one cipher whose key size is the sum of theirs.
 * The constructor copies the stages, sorts them with AlgorithmOrderComparer, forces each stage to
 * ECB with no padding, and takes its block size from the last stage after sorting. CreateEncryptor
 * and CreateDecryptor both go through CreateTransform with a direction flag. The resulting
 * CascadeTransform copies input to output, then runs Encrypt or Decrypt in place on the output
 * buffer. GenerateKey and GenerateIV throw, so the key and IV must come from the caller.
 */
using System;
using System.Security.Cryptography;

internal sealed partial class CascadeSymmetricAlgorithm : SymmetricAlgorithm
{
    private readonly SymmetricAlgorithm[] stages;
    private readonly int firstBlockSize;

    public CascadeSymmetricAlgorithm(params SymmetricAlgorithm[] algorithms)
    {
        // Works on a clone so the sort below does not reorder the caller's array.
        algorithms = (SymmetricAlgorithm[])algorithms.Clone();
        // The comparison delegate is cached in a static field the first time and reused after
        // that.
        Array.Sort(algorithms, AlgorithmOrderComparer.SortComparison ?? (AlgorithmOrderComparer.SortComparison = AlgorithmOrderComparer.Instance.Compare));
        stages = algorithms;
        int keySize = 0;
        // Sums the key sizes: for example, a 256-bit stage and a 128-bit stage give a 384-bit
        // combined key. Each stage is also set to ECB with no padding.
        foreach (SymmetricAlgorithm algorithm in algorithms)
        {
            keySize += algorithm.KeySize;
            algorithm.Mode = CipherMode.ECB;
            algorithm.Padding = PaddingMode.None;
        }
        // The block size comes from the last stage after sorting. The legal block size and legal
        // key size are each one fixed value with a skip of 0.
        BlockSizeValue = algorithms[algorithms.Length - 1].BlockSize;
        LegalBlockSizesValue = new[] { new KeySizes(BlockSizeValue, BlockSizeValue, 0) };
        KeySizeValue = keySize;
        LegalKeySizesValue = new[] { new KeySizes(keySize, keySize, 0) };
        // The first stage's block size is kept separately from the cascade's overall block size.
        firstBlockSize = algorithms[0].BlockSize;
        Mode = CipherMode.ECB;
        Padding = PaddingMode.None;
    }

    public override byte[] IV
    {
        get { return base.IV; }
        // Stores a clone, so later changes to the caller's array do not affect this instance.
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

    /// <summary>
    /// Throws NotSupportedException. The IV reaches the transform only through the rgbIV arguments
    /// or the IV setter.
    /// </summary>
    public override void GenerateIV()
    {
        throw new NotSupportedException();
    }

    public override void GenerateKey()
    {
        throw new NotSupportedException();
    }

    [Serializable]
    private sealed partial class AlgorithmOrderComparer
    {
        /// <summary>
        /// Cached delegate, filled by the constructor from Instance.Compare on first use.
        /// </summary>
        public static Comparison<SymmetricAlgorithm> SortComparison;
        public static readonly AlgorithmOrderComparer Instance = new AlgorithmOrderComparer();
    }

    private sealed partial class CascadeTransform : ICryptoTransform, IDisposable
    {
        private readonly byte[] key;
        private readonly byte[] iv;
        private readonly SymmetricAlgorithm[] algorithms;
        /// <summary>
        /// Created by EnsureTransforms on demand and set back to null by Dispose.
        /// </summary>
        private ICryptoTransform[] transforms;
        private readonly bool encrypt;
        private readonly int blockSize;

        /// <summary>
        /// Keeps references to key, iv and the stage array without copying them. The byte block
        /// size is the last stage's bit size divided by 8, so 128 bits gives 16.
        /// </summary>
        public CascadeTransform(SymmetricAlgorithm[] algorithms, byte[] key, byte[] iv, bool encrypt)
        {
            this.key = key;
            this.iv = iv;
            this.algorithms = algorithms;
            this.encrypt = encrypt;
            blockSize = algorithms[algorithms.Length - 1].BlockSize / 8;
        }

        public int InputBlockSize
        {
            get { return blockSize; }
        }

        public int OutputBlockSize
        {
            get { return blockSize; }
        }

        public bool CanTransformMultipleBlocks
        {
            get { return true; }
        }

        public bool CanReuseTransform
        {
            get { return true; }
        }

        /// <summary>
        /// Disposes every non-null stage transform and clears the array. EnsureTransforms runs
        /// again on the next TransformBlock.
        /// </summary>
        public void Dispose()
        {
            if (transforms != null)
            {
                foreach (ICryptoTransform transform in transforms)
                {
                    if (transform != null)
                    {
                        transform.Dispose();
                    }
                }
                transforms = null;
            }
        }

        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
        {
            // The output is exactly inputCount bytes, because padding is None at every stage.
            byte[] output = new byte[inputCount];
            TransformBlock(inputBuffer, inputOffset, inputCount, output, 0);
            return output;
        }

        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
        {
            // Copies the input into the output buffer first, so the stage transforms then work in
            // place there.
            Buffer.BlockCopy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);
            EnsureTransforms();
            if (encrypt)
            {
                Encrypt(outputBuffer, outputOffset, inputCount);
            }
            else
            {
                Decrypt(outputBuffer, outputOffset, inputCount);
            }
            // Reports inputCount as the number of bytes written.
            return inputCount;
        }
    }
}
