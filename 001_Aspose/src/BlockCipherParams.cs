/*
 * An abstract base that validates and derives the sizing values for a block-processing scheme,
 * with three nested subclasses that each add their own working state. The base constructor accepts
 * a modulus of only 16 or 256 and a width of at most 256. From these it derives a word size, a
 * header length, a prefix length chosen by width band, an entry length, bytes per round and a
 * total work size. Each subclass passes all seven arguments unchanged to the base constructor. The
 * abstract members are the initialise, encrypt, decrypt and block or stream processing operations
 * that every concrete subclass must supply.
 */
using System;

internal abstract partial class BlockCipherParams
{
    internal sealed partial class CipherWorkspace : BlockCipherParams
    {
        /// <summary>
        /// The constructor does not assign these three public fields, so they stay null until set
        /// from outside.
        /// </summary>
        public ghr primaryState;
        public Digest32Writer secondaryState;
        public BufferedBlockWriter tertiaryState;

        public CipherWorkspace(bool enabled, int width, uint modulus, uint rounds, int depth, int paddingSize, uint totalBytes) : base(enabled, width, modulus, rounds, depth, paddingSize, totalBytes)
        {
        }
    }

    internal sealed partial class DualTableState : BlockCipherParams
    {
        private IBlockStream firstTable;
        private IBlockStream secondTable;

        public DualTableState(bool enabled, int width, uint modulus, uint rounds, int depth, int paddingSize, uint totalBytes) : base(enabled, width, modulus, rounds, depth, paddingSize, totalBytes)
        {
            // Both tables are created with the same size argument of 256 when the object is built.
            this.firstTable = new SizedDigest(256);
            this.secondTable = new SizedDigest(256);
        }
    }

    internal sealed partial class KeyScheduleState : BlockCipherParams
    {
        private StreamCodec codec;
        private CounterModeTransform transform;
        private byte[] codecBuffer;
        private IByteStream innerHash;
        private byte[] innerBuffer;
        private int blockSize;
        private IByteStream outerHash;
        private byte[] outerBuffer;
        private CounterModeCipher firstCipher;
        private CounterModeCipher secondCipher;

        public KeyScheduleState(bool enabled, int width, uint modulus, uint rounds, int depth, int paddingSize, uint totalBytes) : base(enabled, width, modulus, rounds, depth, paddingSize, totalBytes)
        {
            // The outer hash is always a CipherTwo, whatever the width, and its buffer is sized
            // from whatever Position() reports on the fresh instance.
            this.outerHash = new CipherTwo();
            this.outerBuffer = new byte[this.outerHash.Position()];
            // A width of exactly 16 selects CipherTwo for the inner hash, codec and transform,
            // with a block size of 64. Every other width selects CipherOne, with a block size of
            // 128.
            if (width == 16)
            {
                this.innerHash = new CipherTwo();
                this.codec = new StreamCodec(new CipherTwo());
                this.transform = new CounterModeTransform(new CipherTwo());
                this.blockSize = 64;
            }
            else
            {
                this.innerHash = new CipherOne();
                this.codec = new StreamCodec(new CipherOne());
                this.transform = new CounterModeTransform(new CipherOne());
                this.blockSize = 128;
            }
            // These buffers are sized after the branch because their lengths depend on which codec
            // and inner hash were just chosen.
            this.codecBuffer = new byte[this.codec.ncz()];
            this.innerBuffer = new byte[this.innerHash.Position()];
        }
    }

    internal readonly bool isEnabled;
    internal readonly int width;
    internal readonly uint modulus;
    /// <summary>
    /// The word size is 4 when the modulus is 16 and 8 when it is 256; it divides the header
    /// length.
    /// </summary>
    internal readonly int wordSize;
    internal readonly int entryLength;
    internal readonly int headerLength;
    /// <summary>
    /// The prefix length depends on the width band. For modulus 16 it is 2 up to width 8, 3 up to
    /// 136 and 4 up to 256. For modulus 256 it is 1 up to width 1 and 2 up to 256.
    /// </summary>
    internal readonly int prefixLength;
    internal readonly uint rounds;
    internal readonly int depth;
    internal readonly int paddingSize;
    internal readonly uint totalBytes;
    /// <summary>
    /// This uses integer division, so any remainder of totalBytes / rounds is dropped.
    /// </summary>
    internal readonly uint bytesPerRound;
    internal readonly int workSize;

    public abstract void Initialize(byte[] p0);

    public abstract byte[] Encrypt(byte[] p0, FixedRecordBuffer p1, byte[] p2);

    public abstract void EncryptWithTags(byte[] p0, FixedRecordBuffer p1, byte[] p2, byte[] p3, byte[] p4);

    public abstract ChunkInfo ProcessBlocks(byte[] p0, int p1, byte[] p2, byte[] p3, byte[] p4, int p5, int p6);

    public abstract void Decrypt(byte[] p0, FixedRecordBuffer p1, byte[] p2, byte[] p3);

    public abstract void DecryptBlock(byte[] p0, byte[] p1, FixedRecordBuffer p2, byte[] p3, int p4);

    public abstract void ProcessStream(byte[] p0, byte[] p1, byte[] p2, int p3, int p4, byte[] p5, int p6);

    /// <summary>
    /// Worked example with modulus 16 and width 32: wordSize 4, headerLength 8*32/4 = 64,
    /// prefixLength 3, entryLength 67. With modulus 256 and width 32: wordSize 8, headerLength 32,
    /// prefixLength 2, entryLength 34.
    /// </summary>
    internal BlockCipherParams(bool enabled, int width, uint modulus, uint rounds, int depth, int paddingSize, uint totalBytes)
    {
        this.width = width;
        if (modulus == 16U)
        {
            this.wordSize = 4;
            this.headerLength = 8 * this.width / this.wordSize;
            if (this.width <= 8)
            {
                this.prefixLength = 2;
            }
            else if (this.width <= 136)
            {
                this.prefixLength = 3;
            }
            else
            {
                if (this.width > 256)
                {
                    throw new ArgumentException(StringTable.xjd(-301858777));
                }
                this.prefixLength = 4;
            }
        }
        else
        {
            // Any modulus other than 16 or 256 is rejected here, before any field is set.
            if (modulus != 256U)
            {
                throw new ArgumentException(StringTable.xjd(-301858714));
            }
            this.wordSize = 8;
            this.headerLength = 8 * this.width / this.wordSize;
            if (this.width <= 1)
            {
                this.prefixLength = 1;
            }
            else
            {
                if (this.width > 256)
                {
                    throw new ArgumentException(StringTable.xjd(-301858777));
                }
                this.prefixLength = 2;
            }
        }
        this.modulus = modulus;
        this.entryLength = this.headerLength + this.prefixLength;
        this.isEnabled = enabled;
        this.rounds = rounds;
        this.depth = depth;
        this.paddingSize = paddingSize;
        this.totalBytes = totalBytes;
        // A rounds value of zero makes this unsigned division throw DivideByZeroException.
        this.bytesPerRound = totalBytes / rounds;
        // Example with width 32, entryLength 34, paddingSize 1, depth 2, totalBytes 10 and rounds
        // 2: (1 + 1*3 + 10 + 2*34) * 32 = 82 * 32 = 2624.
        this.workSize = (1 + paddingSize * (1 + depth) + (int)totalBytes + (int)rounds * this.entryLength) * width;
    }
}
