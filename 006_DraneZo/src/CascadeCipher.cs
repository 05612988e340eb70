/*
 * Chains several symmetric ciphers into one SymmetricAlgorithm whose transform does CBC-style
 * chaining by hand over raw ECB block ciphers. The constructor sorts the ciphers from largest to
 * smallest block, sets each to ECB without padding, and sums their key sizes into one combined key
 * that CreateEncryptor and CreateDecryptor must receive whole. CascadeTransform cuts that key into
 * per-cipher slices, encrypts as many blocks as fit with the largest cipher, then hands the
 * remaining tail to the next smaller one. One chaining buffer, seeded from the IV, is carried
 * across TransformBlock calls until TransformFinalBlock resets it.
 */
using System;
using System.Security.Cryptography;

internal sealed class CascadeCipher : SymmetricAlgorithm
{
    private readonly SymmetricAlgorithm[] algorithms;
    private readonly int firstBlockSize;

    public CascadeCipher(params SymmetricAlgorithm[] algorithms)
    {
        // Array.Clone is shallow, so the sorted order stays private, but the Mode and Padding set
        // below change the caller's own cipher objects.
        algorithms = (SymmetricAlgorithm[])algorithms.Clone();
        // Sorts by descending block size, and the key is later sliced in this same order, so the
        // combined key must hold each cipher's key bytes largest-block cipher first.
        Array.Sort(algorithms, (a, b) => b.BlockSize.CompareTo(a.BlockSize));
        this.algorithms = algorithms;
        int combinedKeySize = 0;
        SymmetricAlgorithm[] array = algorithms;
        foreach (SymmetricAlgorithm symmetricAlgorithm in array)
        {
            combinedKeySize += symmetricAlgorithm.KeySize;
            symmetricAlgorithm.Mode = CipherMode.ECB;
            symmetricAlgorithm.Padding = PaddingMode.None;
        }

        // The reported block size is the smallest cipher's, while firstBlockSize keeps the
        // largest, which is the size the IV length is checked against.
        BlockSizeValue = algorithms[^1].BlockSize;
        LegalBlockSizesValue = [new KeySizes(BlockSizeValue, BlockSizeValue, 0)];
        KeySizeValue = combinedKeySize;
        LegalKeySizesValue = [new KeySizes(combinedKeySize, combinedKeySize, 0)];
        firstBlockSize = algorithms[0].BlockSize;
        Mode = CipherMode.ECB;
        Padding = PaddingMode.None;
    }

    public int GetFirstBlockSize()
    {
        return firstBlockSize;
    }

    public override byte[] IV
    {
        get
        {
            // Reading before any IV is set goes through the base getter, which calls GenerateIV
            // and so throws here.
            return base.IV;
        }

        set
        {
            // Stores a copy, so later changes to the caller's array don't alter this cipher.
            IVValue = (byte[])value.Clone();
        }
    }

    public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
    {
        return CreateCascadeTransform(rgbKey, rgbIV, encrypt: false);
    }

    public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
    {
        return CreateCascadeTransform(rgbKey, rgbIV, encrypt: true);
    }

    private ICryptoTransform CreateCascadeTransform(byte[] key, byte[] iv, bool encrypt)
    {
        // The key length in bits must equal the sum of every cipher's KeySize, e.g. 128 + 64 = 192
        // bits, a 24-byte key.
        if (key.Length * 8 != KeySize)
            throw new ArgumentException(StringDecoder2.GetString(1580706964), StringDecoder2.GetString(1580707004));
        // The IV must match the largest block because it seeds the single chaining buffer that
        // every cipher XORs against.
        if (iv.Length * 8 != GetFirstBlockSize())
            throw new ArgumentException(StringDecoder2.GetString(1580706993), StringDecoder2.GetString(1580707678));
        return new CascadeTransform(algorithms, key, iv, encrypt);
    }

    public override void GenerateIV()
    {
        // Key and IV generation are unsupported, so callers must supply both explicitly.
        throw new NotSupportedException();
    }

    public override void GenerateKey()
    {
        throw new NotSupportedException();
    }

    private sealed class CascadeTransform : ICryptoTransform, IDisposable
    {
        private readonly byte[] key;
        private readonly byte[] iv;
        private readonly SymmetricAlgorithm[] algorithms;
        private ICryptoTransform[] transforms;
        private readonly bool encrypting;
        private readonly int blockSize;
        private byte[] chain;

        public CascadeTransform(SymmetricAlgorithm[] algorithms, byte[] key, byte[] iv, bool encrypting)
        {
            this.key = key;
            this.iv = iv;
            this.algorithms = algorithms;
            this.encrypting = encrypting;
            // Reported sizes are the largest block, so streamed data is split between ciphers as in one call.
            blockSize = algorithms[0].BlockSize / 8;
        }

        public int InputBlockSize => blockSize;

        public int OutputBlockSize => blockSize;

        public bool CanTransformMultipleBlocks => true;

        public bool CanReuseTransform => true;

        public void Dispose()
        {
            // Nulling the array lets EnsureTransforms rebuild the inner transforms if this object
            // is used again.
            if (transforms != null)
            {
                ICryptoTransform[] array = transforms;
                foreach (ICryptoTransform cryptoTransform in array)
                    cryptoTransform?.Dispose();
                transforms = null;
            }
        }

        private void EnsureTransforms()
        {
            SymmetricAlgorithm[] array = algorithms;
            int num = array.Length;
            // Inner transforms are built on first use and reused by every later call.
            if (transforms == null)
            {
                ICryptoTransform[] array2 = new ICryptoTransform[num];
                int num2 = 0;
                for (int i = 0; i < num; i++)
                {
                    SymmetricAlgorithm obj = array[i];
                    int num3 = obj.KeySize / 8;
                    byte[] array3 = new byte[num3];
                    // Each cipher takes the next KeySize/8 bytes of the combined key in sorted
                    // order, and num2 tracks the running offset.
                    Buffer.BlockCopy(key, num2, array3, 0, num3);
                    num2 += num3;
                    // In ECB mode this zero IV is ignored, and chaining is done in EncryptBlocks
                    // and DecryptBlocks.
                    byte[] obj2 = new byte[obj.BlockSize / 8];
                    ICryptoTransform cryptoTransform = encrypting ? obj.CreateEncryptor(array3, obj2) : obj.CreateDecryptor(array3, obj2);
                    array2[i] = cryptoTransform;
                }

                transforms = array2;
            }
        }

        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
        {
            byte[] array = new byte[inputCount];
            TransformBlock(inputBuffer, inputOffset, inputCount, array, 0);
            // Clearing the chain makes the next message start again from the IV.
            chain = null;
            return array;
        }

        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
        {
            // Data is copied to the output first and transformed in place there, so the input
            // buffer is left untouched.
            Buffer.BlockCopy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);
            EnsureTransforms();
            if (encrypting)
                EncryptBlocks(outputBuffer, outputOffset, inputCount);
            else
                DecryptBlocks(outputBuffer, outputOffset, inputCount);
            return inputCount;
        }

        private void EncryptBlocks(byte[] buffer, int offset, int count)
        {
            // The chain persists across calls, so a message split over several TransformBlock
            // calls chains as if processed at once.
            byte[] array = chain ??= (byte[])iv.Clone();
            int num = 0;
            ICryptoTransform[] array2 = transforms;
            foreach (ICryptoTransform cryptoTransform in array2)
            {
                int inputBlockSize = cryptoTransform.InputBlockSize;
                // Rounds the remaining byte count down to whole blocks of this cipher, which holds
                // for power-of-two block sizes. With 16- and 8-byte ciphers and 40 bytes, the
                // first pass covers 32 bytes, the second covers the last 8, and the loop stops.
                int num2 = (count - num) & ~(inputBlockSize - 1);
                int num3 = num + num2;
                for (int j = num; j < num3; j += inputBlockSize)
                {
                    int num4 = j + offset;
                    // XORs the plaintext with the first inputBlockSize bytes of the chain,
                    // encrypts in place, then copies the ciphertext to the chain head, so a
                    // smaller cipher uses only the front of the chain.
                    XorInto(buffer, num4, array, 0, inputBlockSize);
                    cryptoTransform.TransformBlock(buffer, num4, inputBlockSize, buffer, num4);
                    Buffer.BlockCopy(buffer, num4, array, 0, inputBlockSize);
                }

                num = num3;
                // Stops once every byte is covered, and any bytes short of the smallest block
                // after the last cipher keep their copied values.
                if (num3 == count)
                    break;
            }
        }

        private void DecryptBlocks(byte[] buffer, int offset, int count)
        {
            byte[] array = chain ??= (byte[])iv.Clone();
            byte[] array2 = new byte[array.Length];
            int num = 0;
            ICryptoTransform[] array3 = transforms;
            foreach (ICryptoTransform cryptoTransform in array3)
            {
                int inputBlockSize = cryptoTransform.InputBlockSize;
                int num2 = (count - num) & ~(inputBlockSize - 1);
                int num3 = num + num2;
                for (int j = num; j < num3; j += inputBlockSize)
                {
                    int num4 = j + offset;
                    // The ciphertext is saved before the in-place decrypt because it becomes the
                    // next chain value after the XOR.
                    Buffer.BlockCopy(buffer, num4, array2, 0, inputBlockSize);
                    cryptoTransform.TransformBlock(buffer, num4, inputBlockSize, buffer, num4);
                    XorInto(buffer, num4, array, 0, inputBlockSize);
                    Buffer.BlockCopy(array2, 0, array, 0, inputBlockSize);
                }

                num = num3;
                if (num3 == count)
                    break;
            }
        }

        private static void XorInto(byte[] target, int targetOffset, byte[] source, int sourceOffset, int count)
        {
            for (int i = 0; i < count; i++)
                target[targetOffset + i] ^= source[sourceOffset + i];
        }
    }
}
