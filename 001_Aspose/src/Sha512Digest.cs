/*
 * Runs a SHA-512-style hash core. Input bytes are gathered eight at a time into 64-bit words, and
 * sixteen words fill a 128-byte block. Compress folds each full block into the running values
 * HashA to HashH. ProcessByte and ProcessBytes feed the data, and FinishPadding appends the 0x80
 * byte, zero fill and the bit length before compressing the last block. Subclasses supply the
 * name, the output through DoFinal and state copying through Context, while the copy constructor
 * clones a running state with CopyStateFrom.
 */
using System;

internal abstract class Sha512Digest : IByteStream, CounterModeCipher
{
    /// <summary>
    /// Collects bytes until eight are present and then hands them to LoadWord as one word;
    /// wordBufferOffset counts the bytes held.
    /// </summary>
    private byte[] wordBuffer;

    private int wordBufferOffset;

    /// <summary>
    /// Counts all input bytes. AdjustByteCounts moves the part above 2^61 - 1 into byteCountHigh,
    /// so that byteCountLow &lt;&lt; 3 still fits in a long.
    /// </summary>
    private long byteCountLow;

    private long byteCountHigh;

    public abstract string AlgorithmName();

    public abstract int Position();

    public abstract int DoFinal(byte[] output, int outputOffset);

    public abstract CounterModeCipher Context();

    public abstract void Context(CounterModeCipher other);

    internal Sha512Digest()
    {
        wordBuffer = new byte[8];
        Flush();
    }

    internal Sha512Digest(Sha512Digest other)
    {
        wordBuffer = new byte[other.wordBuffer.Length];
        this.CopyStateFrom(other);
    }

    /// <summary>
    /// Message schedule: entries 0 to 15 are the current block, and Compress fills 16 to 79.
    /// </summary>
    private ulong[] words = new ulong[80];

    /// <summary>
    /// Running hash values, added to after each block; nothing in this class sets their starting
    /// values.
    /// </summary>
    internal ulong HashA;

    internal ulong HashB;

    internal ulong HashC;

    internal ulong HashD;

    internal ulong HashE;

    internal ulong HashF;

    internal ulong HashG;

    internal ulong HashH;

    /// <summary>
    /// Number of block words loaded into words so far; Compress runs when it reaches 16.
    /// </summary>
    private int wordIndex;

    internal static readonly ulong[] RoundConstants = new ulong[80]
    {
        4794697086780616226uL, 8158064640168781261uL, 13096744586834688815uL, 16840607885511220156uL,
        4131703408338449720uL, 6480981068601479193uL, 10538285296894168987uL, 12329834152419229976uL,
        15566598209576043074uL, 1334009975649890238uL, 2608012711638119052uL, 6128411473006802146uL,
        8268148722764581231uL, 9286055187155687089uL, 11230858885718282805uL, 13951009754708518548uL,
        16472876342353939154uL, 17275323862435702243uL, 1135362057144423861uL, 2597628984639134821uL,
        3308224258029322869uL, 5365058923640841347uL, 6679025012923562964uL, 8573033837759648693uL,
        10970295158949994411uL, 12119686244451234320uL, 12683024718118986047uL, 13788192230050041572uL,
        14330467153632333762uL, 15395433587784984357uL, 489312712824947311uL, 1452737877330783856uL,
        2861767655752347644uL, 3322285676063803686uL, 5560940570517711597uL, 5996557281743188959uL,
        7280758554555802590uL, 8532644243296465576uL, 9350256976987008742uL, 10552545826968843579uL,
        11727347734174303076uL, 12113106623233404929uL, 14000437183269869457uL, 14369950271660146224uL,
        15101387698204529176uL, 15463397548674623760uL, 17586052441742319658uL, 1182934255886127544uL,
        1847814050463011016uL, 2177327727835720531uL, 2830643537854262169uL, 3796741975233480872uL,
        4115178125766777443uL, 5681478168544905931uL, 6601373596472566643uL, 7507060721942968483uL,
        8399075790359081724uL, 8693463985226723168uL, 9568029438360202098uL, 10144078919501101548uL,
        10430055236837252648uL, 11840083180663258601uL, 13761210420658862357uL, 14299343276471374635uL,
        14566680578165727644uL, 15097957966210449927uL, 16922976911328602910uL, 17689382322260857208uL,
        500013540394364858uL, 748580250866718886uL, 1242879168328830382uL, 1977374033974150939uL,
        2944078676154940804uL, 3659926193048069267uL, 4368137639120453308uL, 4836135668995329356uL,
        5532061633213252278uL, 6448918945643986474uL, 6902733635092675308uL, 7801388544844847127uL
    };

    protected void CopyStateFrom(Sha512Digest other)
    {
        System.Array.Copy(other.wordBuffer, 0, wordBuffer, 0, other.wordBuffer.Length);
        wordBufferOffset = other.wordBufferOffset;
        byteCountLow = other.byteCountLow;
        byteCountHigh = other.byteCountHigh;
        HashA = other.HashA;
        HashB = other.HashB;
        HashC = other.HashC;
        HashD = other.HashD;
        HashE = other.HashE;
        HashF = other.HashF;
        HashG = other.HashG;
        HashH = other.HashH;
        System.Array.Copy(other.words, 0, words, 0, other.words.Length);
        wordIndex = other.wordIndex;
    }

    public void ProcessByte(byte input)
    {
        wordBuffer[wordBufferOffset++] = input;
        if (wordBufferOffset == wordBuffer.Length)
        {
            LoadWord(wordBuffer, 0);
            wordBufferOffset = 0;
        }

        byteCountLow++;
    }

    /// <summary>
    /// Works in three phases: it finishes a partly filled wordBuffer byte by byte, loads whole
    /// words straight from input, then buffers the tail. For example, with 3 bytes buffered and 20
    /// new ones, 5 go byte by byte, 8 load as one word and 7 are buffered.
    /// </summary>
    public void ProcessBytes(byte[] input, int offset, int length)
    {
        while (wordBufferOffset != 0 && length > 0)
        {
            ProcessByte(input[offset]);
            offset++;
            length--;
        }

        while (length >= wordBuffer.Length)
        {
            LoadWord(input, offset);
            offset += wordBuffer.Length;
            length -= wordBuffer.Length;
            byteCountLow += wordBuffer.Length;
        }

        while (length > 0)
        {
            ProcessByte(input[offset]);
            offset++;
            length--;
        }
    }

    public void FinishPadding()
    {
        AdjustByteCounts();
        // The lengths are taken before padding, because the padding bytes also pass through
        // ProcessByte and raise byteCountLow.
        long lowBitLength = byteCountLow << 3;
        long highBitLength = byteCountHigh;
        ProcessByte(128);
        while (wordBufferOffset != 0)
        {
            ProcessByte(0);
        }

        // Writes the 128-bit length into words 14 and 15 and compresses the final block.
        SetLength(lowBitLength, highBitLength);
        Compress();
    }

    /// <summary>
    /// Resets the counters, the partial word and the whole schedule, but leaves HashA to HashH as
    /// they are.
    /// </summary>
    public virtual void Flush()
    {
        byteCountLow = 0L;
        byteCountHigh = 0L;
        wordBufferOffset = 0;
        for (int i = 0; i < wordBuffer.Length; i++)
        {
            wordBuffer[i] = 0;
        }

        wordIndex = 0;
        Array.Clear(words, 0, words.Length);
    }

    /// <summary>
    /// Stores the word that ByteConverter2.bujp builds from the bytes at offset. The sixteenth word
    /// completes a 128-byte block and triggers Compress.
    /// </summary>
    internal void LoadWord(byte[] input, int offset)
    {
        words[wordIndex] = ByteConverter2.bujp(input, offset);
        int count = ++wordIndex;
        if (count == 16)
        {
            Compress();
        }
    }

    private void AdjustByteCounts()
    {
        // 2305843009213693951 is 2^61 - 1, and the bits above it become the high part of the bit
        // count. For example, a byteCountLow of 2^61 + 5 becomes high 1 and low 5.
        if (byteCountLow > 2305843009213693951L)
        {
            byteCountHigh += (long)((ulong)byteCountLow >> 61);
            byteCountLow &= 2305843009213693951L;
        }
    }

    internal void SetLength(long lowBitLength, long highBitLength)
    {
        // If 15 words are already loaded, word 14 is taken. That block is therefore compressed
        // first, and the length goes into a fresh, zeroed block.
        if (wordIndex > 14)
        {
            Compress();
        }

        words[14] = (ulong)highBitLength;
        words[15] = (ulong)lowBitLength;
    }

    internal void Compress()
    {
        AdjustByteCounts();
        // Expands the 16 block words into the remaining 64 schedule entries.
        for (int i = 16; i <= 79; i++)
        {
            words[i] = Sigma1(words[i - 2]) + words[i - 7] + Sigma0(words[i - 15]) + words[i - 16];
        }

        ulong a = HashA;
        ulong b = HashB;
        ulong c = HashC;
        ulong d = HashD;
        ulong e = HashE;
        ulong f = HashF;
        ulong g = HashG;
        ulong h = HashH;
        int t = 0;
        // Ten passes of eight rounds give 80 rounds. Each round shifts which local plays which
        // role instead of moving values between variables.
        for (int j = 0; j < 10; j++)
        {
            h += Sum1(e) + Ch(e, f, g) + RoundConstants[t] + words[t++];
            d += h;
            h += Sum0(a) + Maj(a, b, c);
            g += Sum1(d) + Ch(d, e, f) + RoundConstants[t] + words[t++];
            c += g;
            g += Sum0(h) + Maj(h, a, b);
            f += Sum1(c) + Ch(c, d, e) + RoundConstants[t] + words[t++];
            b += f;
            f += Sum0(g) + Maj(g, h, a);
            e += Sum1(b) + Ch(b, c, d) + RoundConstants[t] + words[t++];
            a += e;
            e += Sum0(f) + Maj(f, g, h);
            d += Sum1(a) + Ch(a, b, c) + RoundConstants[t] + words[t++];
            h += d;
            d += Sum0(e) + Maj(e, f, g);
            c += Sum1(h) + Ch(h, a, b) + RoundConstants[t] + words[t++];
            g += c;
            c += Sum0(d) + Maj(d, e, f);
            b += Sum1(g) + Ch(g, h, a) + RoundConstants[t] + words[t++];
            f += b;
            b += Sum0(c) + Maj(c, d, e);
            a += Sum1(f) + Ch(f, g, h) + RoundConstants[t] + words[t++];
            e += a;
            a += Sum0(b) + Maj(b, c, d);
        }

        HashA += a;
        HashB += b;
        HashC += c;
        HashD += d;
        HashE += e;
        HashF += f;
        HashG += g;
        HashH += h;
        // Resets the block position and zeros words 0 to 15, so that padding and length land in a
        // clean block.
        wordIndex = 0;
        Array.Clear(words, 0, 16);
    }

    private static ulong Ch(ulong x, ulong y, ulong z)
    {
        return (x & y) ^ (~x & z);
    }

    private static ulong Maj(ulong x, ulong y, ulong z)
    {
        return (x & y) ^ (x & z) ^ (y & z);
    }

    /// <summary>
    /// Sum0, Sum1, Sigma0 and Sigma1 build 64-bit right rotations from pairs of shifts; Sigma0 and
    /// Sigma1 also mix in a plain right shift.
    /// </summary>
    private static ulong Sum0(ulong x)
    {
        return ((x << 36) | (x >> 28)) ^ ((x << 30) | (x >> 34)) ^ ((x << 25) | (x >> 39));
    }

    private static ulong Sum1(ulong x)
    {
        return ((x << 50) | (x >> 14)) ^ ((x << 46) | (x >> 18)) ^ ((x << 23) | (x >> 41));
    }

    private static ulong Sigma0(ulong x)
    {
        return ((x << 63) | (x >> 1)) ^ ((x << 56) | (x >> 8)) ^ (x >> 7);
    }

    private static ulong Sigma1(ulong x)
    {
        return ((x << 45) | (x >> 19)) ^ ((x << 3) | (x >> 61)) ^ (x >> 6);
    }

    public int Length()
    {
        return 128;
    }

    /// <summary>
    /// The IByteStream members map onto the digest: ReadText gives the algorithm name, the write
    /// methods feed data and ReadBytes finishes through DoFinal.
    /// </summary>
    string IByteStream.ReadText()
    {
        return AlgorithmName();
    }

    void IByteStream.WriteByte(byte input)
    {
        ProcessByte(input);
    }

    int IByteStream.ReadBytes(byte[] output, int outputOffset)
    {
        return DoFinal(output, outputOffset);
    }

    void IByteStream.WriteBytes(byte[] input, int offset, int length)
    {
        ProcessBytes(input, offset, length);
    }
}
