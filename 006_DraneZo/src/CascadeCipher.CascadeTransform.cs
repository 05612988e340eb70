/*
 * Implements a cascade of block ciphers behind the SymmetricAlgorithm API. CreateEncryptor and
 * CreateDecryptor check the key and IV lengths, then hand the algorithm array zrx to a
 * CascadeTransform. The transform cuts its key into consecutive slices, one per algorithm, and
 * builds the inner transforms lazily on the first block. It chains blocks itself by XOR with a
 * running chain that starts from the IV, carries across TransformBlock calls and is reset by
 * TransformFinalBlock. Callers must supply the key and IV, because both generator methods throw.
 */
using System;
using System.Security.Cryptography;

internal sealed partial class CascadeCipher : SymmetricAlgorithm
{
    public int GetKeyBitSize() {
        return zry;
    }
    public override byte[] IV {
        get {
            return base.IV;
        }
        // The setter stores a copy, so later changes to the caller's array leave the IV unchanged;
        // its length is not checked here, only when a transform is created.
        set {
            IVValue = (byte[])value.Clone();
        }
    }
    public override ICryptoTransform CreateDecryptor(byte[] key, byte[] iv) {
        return CreateTransform(key, iv, false);
    }
    public override ICryptoTransform CreateEncryptor(byte[] key, byte[] iv) {
        return CreateTransform(key, iv, true);
    }
    private ICryptoTransform CreateTransform(byte[] key, byte[] iv, bool encrypt) {
        // Both lengths are compared in bits, so a 32-byte key passes only when KeySize is 256; the
        // IV is checked against GetKeyBitSize, not against BlockSize.
        if (key.Length * 8 != KeySize)
        {
            throw new ArgumentException(ResourceStrings.zpf(1901706293), ResourceStrings.zpf(1901706253));
        }
        if (iv.Length * 8 != GetKeyBitSize())
        {
            throw new ArgumentException(ResourceStrings.zpf(1901706264), ResourceStrings.zpf(1901707247));
        }
        return new CascadeTransform(zrx, key, iv, encrypt);
    }
    public override void GenerateIV() {
        throw new NotSupportedException();
    }
    public override void GenerateKey() {
        throw new NotSupportedException();
    }

    private sealed partial class CascadeTransform : IDisposable, ICryptoTransform
    {
        /// <summary>
        /// Chain block left by the previous TransformBlock call; null means the next call starts
        /// again from a fresh copy of the IV.
        /// </summary>
        private byte[] carriedChain;

        public CascadeTransform(SymmetricAlgorithm[] algorithms, byte[] key, byte[] iv, bool encrypt) {
            zsb = key;
            zsc = iv;
            zsd = algorithms;
            zsf = encrypt;
            // The block size comes from the first algorithm, the largest block, so streamed data
            // is split between the algorithms as in one call.
            zsg = algorithms[0].BlockSize / 8;
        }
        public int InputBlockSize {
            get {
                return zsg;
            }
        }
        public int OutputBlockSize {
            get {
                return zsg;
            }
        }
        public bool CanTransformMultipleBlocks => true;

        /// <summary>
        /// Reuse works because TransformFinalBlock clears carriedChain, so the next message
        /// restarts from the IV.
        /// </summary>
        public bool CanReuseTransform => true;

        /// <summary>
        /// Inner transforms are disposed and dropped; a later TransformBlock builds new ones
        /// through EnsureTransforms.
        /// </summary>
        public void Dispose() {
            if (zse != null)
            {
                foreach (ICryptoTransform transform in zse)
                {
                    if (transform != null)
                    {
                        transform.Dispose();
                    }
                }
                zse = null;
            }
        }
        /// <summary>
        /// Each algorithm takes the next KeySize/8 bytes of the key in array order. For example,
        /// 128-bit and 256-bit algorithms get key bytes 0–15 and 16–47. Each gets a zero-filled IV
        /// of its own block size, while chaining comes from EncryptBlocks and DecryptBlocks; the
        /// set is built once and kept until Dispose.
        /// </summary>
        private void EnsureTransforms() {
            SymmetricAlgorithm[] algorithms = zsd;
            int count = algorithms.Length;
            if (zse == null)
            {
                ICryptoTransform[] transforms = new ICryptoTransform[count];
                int keyOffset = 0;
                for (int index = 0; index < count; index++)
                {
                    SymmetricAlgorithm algorithm = algorithms[index];
                    int keyLength = algorithm.KeySize / 8;
                    byte[] partKey = new byte[keyLength];
                    Buffer.BlockCopy(zsb, keyOffset, partKey, 0, keyLength);
                    keyOffset += keyLength;
                    byte[] zeroIv = new byte[algorithm.BlockSize / 8];
                    transforms[index] = zsf ? algorithm.CreateEncryptor(partKey, zeroIv) : algorithm.CreateDecryptor(partKey, zeroIv);
                }
                zse = transforms;
            }
        }
        /// <summary>
        /// The output is exactly as long as the input, with no padding added or removed here;
        /// clearing the chain afterwards ends the message.
        /// </summary>
        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount) {
            byte[] output = new byte[inputCount];
            TransformBlock(inputBuffer, inputOffset, inputCount, output, 0);
            carriedChain = null;
            return output;
        }
        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset) {
            // The input is copied first and the ciphers then work in place on the output buffer,
            // so inputBuffer stays unchanged unless it is the same array.
            Buffer.BlockCopy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);
            EnsureTransforms();
            if (zsf)
            {
                EncryptBlocks(outputBuffer, outputOffset, inputCount);
            }
            else
            {
                DecryptBlocks(outputBuffer, outputOffset, inputCount);
            }
            return inputCount;
        }
        /// <summary>
        /// Per block: XOR with the chain, encrypt in place, then the ciphertext becomes the chain.
        /// The chain must hold at least as many bytes as each block size used.
        /// </summary>
        private void EncryptBlocks(byte[] buffer, int offset, int count) {
            byte[] chain = carriedChain ??= (byte[])zsc.Clone();
            int done = 0;
            foreach (ICryptoTransform transform in zse)
            {
                int blockSize = transform.InputBlockSize;
                // Takes as many whole blocks of this transform's size as fit in the remaining
                // count; the mask needs a power-of-two block size. Example: count 40 with block
                // sizes 16 then 8 gives 32 bytes to the first transform, 8 to the second, then
                // stops.
                int length = count - done & ~(blockSize - 1);
                int end = done + length;
                int position = done;
                while (position < end)
                {
                    int index = position + offset;
                    XorBlock(buffer, index, chain, 0, blockSize);
                    transform.TransformBlock(buffer, index, blockSize, buffer, index);
                    Buffer.BlockCopy(buffer, index, chain, 0, blockSize);
                    position += blockSize;
                }
                done = end;
                // Stops once every byte is covered; bytes too few to fill a block of any transform
                // stay as copied from the input.
                if (end == count)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Decryption mirrors the split used for encryption, and the chain carries over between
        /// calls as it does there.
        /// </summary>
        private void DecryptBlocks(byte[] buffer, int offset, int count) {
            byte[] chain = carriedChain ??= (byte[])zsc.Clone();
            byte[] saved = new byte[chain.Length];
            int done = 0;
            foreach (ICryptoTransform transform in zse)
            {
                int blockSize = transform.InputBlockSize;
                int length = count - done & ~(blockSize - 1);
                int end = done + length;
                int position = done;
                while (position < end)
                {
                    int index = position + offset;
                    // The ciphertext is saved before the in-place decrypt because it becomes the
                    // chain for the next block, after the output is XORed with the current chain.
                    Buffer.BlockCopy(buffer, index, saved, 0, blockSize);
                    transform.TransformBlock(buffer, index, blockSize, buffer, index);
                    XorBlock(buffer, index, chain, 0, blockSize);
                    Buffer.BlockCopy(saved, 0, chain, 0, blockSize);
                    position += blockSize;
                }
                done = end;
                if (end == count)
                {
                    break;
                }
            }
        }
        private static void XorBlock(byte[] target, int targetOffset, byte[] mask, int maskOffset, int length) {
            for (int index = 0; index < length; index++)
            {
                target[targetOffset + index] ^= mask[maskOffset + index];
            }
        }
    }

    [Serializable]
    private sealed partial class BlockSizeComparer
    {
        static BlockSizeComparer() {
            zsl = new BlockSizeComparer();
        }
        /// <summary>
        /// Comparing y against x puts larger block sizes first, for example 128 before 64.
        /// </summary>
        internal int Compare(SymmetricAlgorithm x, SymmetricAlgorithm y) {
            return y.BlockSize.CompareTo(x.BlockSize);
        }
    }
}
