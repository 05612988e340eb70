/*
 * Chains several SymmetricAlgorithm instances into one algorithm whose key size is the sum of
 * theirs. The constructor sorts the ciphers by ascending block size and forces each into ECB with
 * no padding. BlockSize is the largest block size, but IVs must be the length of the smallest.
 * CreateEncryptor and CreateDecryptor check the key and IV lengths, then give the sorted array,
 * key and IV to a CascadeTransform, which copies input to output and transforms it there. Keys and
 * IVs cannot be generated, so callers must always pass both.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;

internal sealed partial class CascadeCipher
    : SymmetricAlgorithm
{
    /// <summary>
    /// Component ciphers in ascending block-size order, shared with every transform this instance
    /// creates.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly SymmetricAlgorithm[] algorithms;
    /// <summary>
    /// Smallest component block size in bits; the IV length check uses this, not BlockSize.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly int minBlockSize;

    public CascadeCipher(params SymmetricAlgorithm[] ciphers)
    {
        // Cloning copies only the array, so sorting leaves the caller's array in its order; the
        // cipher objects themselves are shared and get their Mode and Padding changed below.
        ciphers=(SymmetricAlgorithm[]) ciphers.Clone();
        // Ascending order puts the largest block size last, where BlockSize and the transform's
        // block length read it.
        Array.Sort<SymmetricAlgorithm>(ciphers,(left,right)=>left.BlockSize - right.BlockSize);
        this.algorithms=ciphers;
        int keySize=0;
        foreach(SymmetricAlgorithm cipher in ciphers)
        {
            keySize+=cipher.KeySize;
            cipher.Mode=CipherMode.ECB;
            cipher.Padding=PaddingMode.None;
        }
        // With zero ciphers the index is -1 and this throws. Example: ciphers with 64- and 128-bit
        // blocks and 128- and 256-bit keys give BlockSize 128 and KeySize 384, so keys must be 48
        // bytes and IVs 8 bytes.
        base.BlockSizeValue=ciphers[ciphers.Length-1].BlockSize;
        // Only one block size and one key size are legal, so the base class rejects setting
        // BlockSize or KeySize to any other value.
        base.LegalBlockSizesValue=new KeySizes[1]{new KeySizes(base.BlockSizeValue,base.BlockSizeValue,0)};
        base.KeySizeValue=keySize;
        base.LegalKeySizesValue=new KeySizes[1]{new KeySizes(keySize,keySize,0)};
        this.minBlockSize=ciphers[0].BlockSize;
        base.Mode=CipherMode.ECB;
        base.Padding=PaddingMode.None;
    }

    public int GetBlockSize()
    {
        return this.minBlockSize;
    }

    /// <summary>
    /// Reading before a value is set makes the base getter call GenerateIV, which throws here.
    /// </summary>
    public override byte[] IV
    {
        get
        { return base.IV; }
        set
        {
            // Stores a copy, so later edits to the caller's array do not change this cipher's IV.
            IVValue = (byte[])value.Clone();
        }
    }

    public override ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
    {
        return this.CreateTransform(key,iv,false);
    }

    public override ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
    {
        return this.CreateTransform(key,iv,true);
    }

    /// <summary>
    /// Both directions go through here; the flag decides whether the transform runs Encrypt or
    /// Decrypt.
    /// </summary>
    private ICryptoTransform CreateTransform(byte[] key, byte[] iv, bool encrypting)
    {
        // Key bytes times 8 must equal the summed key size exactly; the key is neither truncated
        // nor padded.
        if(key.Length * 8 != this.KeySize)
        {
            throw new ArgumentException(StringTable.GetString2(-231417710),StringTable.GetString2(-231417990));
        }
        // IV length is compared with the smallest block size from GetBlockSize, not with
        // BlockSize.
        if(iv.Length * 8 != this.GetBlockSize())
        {
            throw new ArgumentException(StringTable.GetString2(-231418035),StringTable.GetString2(-231418028));
        }
        return new CascadeTransform(this.algorithms,key,iv,encrypting);
    }

    /// <summary>
    /// Both generators throw, so the base Key and IV getters also throw until values are assigned.
    /// </summary>
    public override void GenerateIV()
    {
        throw new NotSupportedException();
    }

    public override void GenerateKey()
    {
        throw new NotSupportedException();
    }

    private sealed partial class CascadeTransform
        : ICryptoTransform,IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly byte[] key;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly byte[] iv;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly SymmetricAlgorithm[] algorithms;
        /// <summary>
        /// Per-cipher transforms: created on demand by EnsureTransforms, released by Dispose, and
        /// null before first use and after disposal.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICryptoTransform[] transforms;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool encrypting;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int blockBytes;

        public CascadeTransform(SymmetricAlgorithm[] algorithms, byte[] key, byte[] iv, bool encrypting)
        {
            this.key=key;
            this.iv=iv;
            this.algorithms=algorithms;
            this.encrypting=encrypting;
            // Input and output block length in bytes, taken from the last and therefore largest
            // block size.
            this.blockBytes=algorithms[algorithms.Length-1].BlockSize / 8;
        }

        public int InputBlockSize
        {
            get
            {
                return this.blockBytes;
            }
        }

        public int OutputBlockSize
        {
            get
            {
                return this.blockBytes;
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
        /// Disposes each created transform and then clears the array, so a second Dispose does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if(this.transforms != null)
            {
                foreach(ICryptoTransform transform in this.transforms)
                {
                    if(transform != null)
                    {
                        transform.Dispose();
                    }
                }
                this.transforms=null;
            }
        }

        /// <summary>
        /// Output is exactly count bytes: no padding is added or removed, so plaintext and
        /// ciphertext have equal length.
        /// </summary>
        public byte[] TransformFinalBlock(byte[] input, int offset, int count)
        {
            byte[] output=new byte[count];
            this.TransformBlock(input,offset,count,output,0);
            return output;
        }

        public int TransformBlock(byte[] input, int offset, int count, byte[] output, int outputOffset)
        {
            // Input is copied first so the cascade runs on the output buffer, leaving a separate
            // input buffer untouched.
            Buffer.BlockCopy(input,offset,output,outputOffset,count);
            // The per-cipher transforms must exist before either direction runs.
            this.EnsureTransforms();
            if(this.encrypting)
            {
                this.Encrypt(output,outputOffset,count);
            }else
            {
                this.Decrypt(output,outputOffset,count);
            }
            // Always reports count bytes written, which matches the copied length.
            return count;
        }
    }
}
