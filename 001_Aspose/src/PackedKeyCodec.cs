/*
 * Generates, packs and checks keys and signatures built from polynomials of degree 2^logSize. The
 * constructor derives the public key length, private key length and capacity from logSize.
 * GenerateKeyParts seeds a hash from 48 random bytes, lets the generator produce three small
 * polynomials and a public polynomial, and packs each one. EncodeBlock unpacks the three private
 * parts, derives a fourth polynomial, hashes a random nonce with the message into a target and
 * packs the sampled signature after a header byte and the nonce. DecodeBlock unpacks a public key
 * and signature and returns 0 when the check passes, or -1 on any parse or check failure.
 */
using System;

internal sealed class PackedKeyCodec
{
    private cyr encoder;

    private jyi verifier;

    private SampleNormChecker normChecker;

    private RandomSource3 random;

    private uint logSize;

    private uint outputLength;

    private int capacity;

    private int publicKeyLength;

    private int privateKeyLength;

    internal PackedKeyCodec(RandomSource3 random, uint logSize, uint outputLength)
    {
        this.logSize = logSize;
        this.encoder = new cyr();
        this.normChecker = new SampleNormChecker();
        this.verifier = new jyi(this.normChecker);
        this.random = random;
        this.outputLength = outputLength;
        // The degree is 2^logSize; for example, logSize 9 gives 512 coefficients.
        int degree = 1 << (int)logSize;
        // This allows 14 bits per coefficient plus one header byte; logSize 9 gives 1 + 896 = 897.
        this.publicKeyLength = 1 + 14 * degree / 8;
        // logSize 10 uses fixed sizes, and it is the only case with capacity 1330.
        if (logSize == 10U)
        {
            this.privateKeyLength = 2305;
            this.capacity = 1330;
            return;
        }
        // Example with logSize 9: 1 + 6*512*2/8 + 512 = 1 + 768 + 512 = 1281 bytes.
        if (logSize == 9U || logSize == 8U)
        {
            this.privateKeyLength = 1 + 6 * degree * 2 / 8 + degree;
            this.capacity = 690;
            return;
        }
        // Example with logSize 7: 1 + 7*128*2/8 + 128 = 1 + 224 + 128 = 353 bytes.
        if (logSize == 7U || logSize == 6U)
        {
            this.privateKeyLength = 1 + 7 * degree * 2 / 8 + degree;
            this.capacity = 690;
            return;
        }
        // Every other logSize uses 1 + 3*degree bytes; for example, logSize 2 gives 13.
        this.privateKeyLength = 1 + degree * 2 + degree;
        this.capacity = 690;
    }

    internal uint GetOutputLength()
    {
        return this.outputLength;
    }

    internal uint GetLogSize()
    {
        return this.logSize;
    }

    internal int GetCapacity()
    {
        return this.capacity;
    }

    internal int GenerateKeyParts(out byte[] publicKey, out byte[] keyF, out byte[] keyG, out byte[] keyBigF)
    {
        byte[] privateKey = new byte[this.privateKeyLength];
        publicKey = new byte[this.publicKeyLength];
        int degree = 1 << (int)this.logSize;
        RandomSource4 hash = new RandomSource4();
        byte[] seed = null;
        sbyte[] polyF = new sbyte[degree];
        sbyte[] polyG = new sbyte[degree];
        sbyte[] polyBigF = new sbyte[degree];
        ushort[] publicPoly = new ushort[degree];
        seed = new byte[48];
        fmd generator = new fmd(this.encoder, this.verifier);
        this.random.NextBytes(seed);
        // The hash is driven in the same order everywhere in this class: the no-argument bfdk
        // call, then bfdk with the data, then bfdl, all before anything reads from it.
        hash.bfdk();
        hash.bfdk(seed, 0, seed.Length);
        hash.bfdl();
        generator.axwl(hash, polyF, 0, polyG, 0, polyBigF, 0, null, 0, publicPoly, 0, this.logSize);
        // The private key header is 80 + logSize, so logSize 9 gives 89.
        privateKey[0] = (byte)(80U + this.logSize);
        int offset = 1;
        // polyF and polyG are packed with the bit width from aivc[logSize], while polyBigF below
        // uses aivd. A return of 0 means packing failed and is turned into an exception.
        int written = this.encoder.aivf(privateKey, offset, this.privateKeyLength - offset, polyF, 0, this.logSize, (uint)this.encoder.aivc[(int)this.logSize]);
        if (written == 0)
        {
            throw new InvalidOperationException(StringTable.xjd(-301619926));
        }
        // Each returned piece is a copy of only the bytes just written, taken from offset up to
        // offset + written.
        keyF = ArrayCopier.acrq(privateKey, offset, offset + written);
        offset += written;
        written = this.encoder.aivf(privateKey, offset, this.privateKeyLength - offset, polyG, 0, this.logSize, (uint)this.encoder.aivc[(int)this.logSize]);
        if (written == 0)
        {
            throw new InvalidOperationException(StringTable.xjd(-301619940));
        }
        keyG = ArrayCopier.acrq(privateKey, offset, offset + written);
        offset += written;
        written = this.encoder.aivf(privateKey, offset, this.privateKeyLength - offset, polyBigF, 0, this.logSize, (uint)this.encoder.aivd[(int)this.logSize]);
        if (written == 0)
        {
            throw new InvalidOperationException(StringTable.xjd(-301619962));
        }
        keyBigF = ArrayCopier.acrq(privateKey, offset, offset + written);
        offset += written;
        // The header byte and the three packed pieces must fill privateKeyLength exactly.
        if (offset != this.privateKeyLength)
        {
            throw new InvalidOperationException(StringTable.xjd(-301619864));
        }
        // The public key header is logSize itself, and packing must fill every byte after it.
        publicKey[0] = (byte)this.logSize;
        written = this.encoder.aivf(publicKey, 1, this.publicKeyLength - 1, publicPoly, 0, this.logSize);
        if (written != this.publicKeyLength - 1)
        {
            throw new InvalidOperationException(StringTable.xjd(-301619889));
        }
        // The returned public key drops its header byte, so its length is publicKeyLength - 1. The
        // private header byte is not returned at all.
        publicKey = ArrayCopier.acrq(publicKey, 1, publicKey.Length);
        return 0;
    }

    internal byte[] EncodeBlock(bool compact, byte[] output, byte[] message, int messageOffset, uint messageLength, byte[] privateKey, int keyOffset)
    {
        int degree = 1 << (int)this.logSize;
        sbyte[] polyF = new sbyte[degree];
        sbyte[] polyG = new sbyte[degree];
        sbyte[] polyBigF = new sbyte[degree];
        sbyte[] polyBigG = new sbyte[degree];
        short[] signature = new short[degree];
        ushort[] hashed = new ushort[degree];
        byte[] seed = new byte[48];
        byte[] nonce = new byte[(int)this.outputLength];
        // This scratch buffer for the packed signature leaves room within capacity for the output
        // header byte and the nonce, plus one more byte.
        byte[] encoded = new byte[this.capacity - 2 - (int)this.outputLength];
        RandomSource4 hash = new RandomSource4();
        BinaryTransform transform = new BinaryTransform(this.normChecker);
        int offset = 0;
        // The three pieces are read in sequence starting at keyOffset. Because the check at 751
        // expects privateKeyLength - 1 bytes, the key must be the headerless concatenation keyF +
        // keyG + keyBigF that GenerateKeyParts returns.
        int read = this.encoder.aivf(polyF, 0, this.logSize, (uint)this.encoder.aivc[(int)this.logSize], privateKey, keyOffset + offset, this.privateKeyLength - offset);
        if (read == 0)
        {
            throw new InvalidOperationException(StringTable.xjd(-301614418));
        }
        offset += read;
        read = this.encoder.aivf(polyG, 0, this.logSize, (uint)this.encoder.aivc[(int)this.logSize], privateKey, keyOffset + offset, this.privateKeyLength - offset);
        if (read == 0)
        {
            throw new InvalidOperationException(StringTable.xjd(-301614448));
        }
        offset += read;
        read = this.encoder.aivf(polyBigF, 0, this.logSize, (uint)this.encoder.aivd[(int)this.logSize], privateKey, keyOffset + offset, this.privateKeyLength - offset);
        if (read == 0)
        {
            throw new InvalidOperationException(StringTable.xjd(-301614342));
        }
        offset += read;
        if (offset != this.privateKeyLength - 1)
        {
            throw new InvalidOperationException(StringTable.xjd(-301614356));
        }
        // Derives polyBigG from the other three polynomials using a 2*degree scratch array. A zero
        // result means the key parts are inconsistent.
        if (this.verifier.bvzq(polyBigG, 0, polyF, 0, polyG, 0, polyBigF, 0, this.logSize, new ushort[2 * degree], 0) == 0)
        {
            throw new InvalidOperationException(StringTable.xjd(-301614380));
        }
        // A fresh nonce of outputLength bytes is hashed together with the message slice to form
        // the target polynomial.
        this.random.NextBytes(nonce);
        hash.bfdk();
        hash.bfdk(nonce, 0, nonce.Length);
        hash.bfdk(message, messageOffset, (int)messageLength);
        hash.bfdl();
        this.normChecker.FillUniformSamples(hash, hashed, 0, this.logSize);
        // The hash is reseeded from a separate 48 random bytes before the sampler draws from it.
        this.random.NextBytes(seed);
        hash.bfdk();
        hash.bfdk(seed, 0, seed.Length);
        hash.bfdl();
        transform.alyx(signature, 0, hash, polyF, 0, polyG, 0, polyBigF, 0, polyBigG, 0, hashed, 0, this.logSize, new DoubleHolder[10 * degree], 0);
        int length;
        // In compact mode a header byte of 32 + logSize is placed inside the encoded part and
        // counted in its length; otherwise the signature is packed without a header.
        if (compact)
        {
            encoded[0] = (byte)(32U + this.logSize);
            length = this.encoder.aivf(encoded, 1, encoded.Length - 1, signature, 0, this.logSize);
            if (length == 0)
            {
                throw new InvalidOperationException(StringTable.xjd(-301614538));
            }
            length++;
        }
        else
        {
            length = this.encoder.aivf(encoded, 0, encoded.Length, signature, 0, this.logSize);
            if (length == 0)
            {
                throw new InvalidOperationException(StringTable.xjd(-301614538));
            }
        }
        // Output layout is header byte 48 + logSize, then the nonce, then the encoded signature.
        // For example, logSize 9, outputLength 40 and length 600 return 641 bytes. The output
        // array must hold at least that many.
        output[0] = (byte)(48U + this.logSize);
        Array.Copy(nonce, 0L, output, 1L, (long)((ulong)this.outputLength));
        Array.Copy(encoded, 0L, output, (long)(1U + this.outputLength), (long)length);
        return ArrayCopier.acrq(output, 0, 1 + (int)this.outputLength + length);
    }

    /// <summary>
    /// The signature argument is only the encoded part that EncodeBlock places after the header
    /// byte and nonce, and the nonce is passed separately.
    /// </summary>
    internal int DecodeBlock(bool compact, byte[] signature, byte[] nonce, byte[] message, byte[] publicKey, int keyOffset)
    {
        int degree = 1 << (int)this.logSize;
        ushort[] publicPoly = new ushort[degree];
        ushort[] hashed = new ushort[degree];
        short[] signaturePoly = new short[degree];
        RandomSource4 hash = new RandomSource4();
        // The public key at keyOffset must be the headerless form, and decoding must consume
        // exactly publicKeyLength - 1 bytes.
        if (this.encoder.aivf(publicPoly, 0, this.logSize, publicKey, keyOffset, this.publicKeyLength - 1) != this.publicKeyLength - 1)
        {
            return -1;
        }
        // publicPoly is transformed in place before it is compared with the signature.
        this.verifier.bvzt(publicPoly, 0, this.logSize);
        int length = signature.Length;
        // In compact mode the first byte must be 32 + logSize and the rest must be consumed
        // exactly. Otherwise the whole array must be consumed. An empty signature returns -1 in
        // both modes.
        if (compact)
        {
            if (length < 1 || (int)signature[0] != 32 + (int)this.logSize)
            {
                return -1;
            }
            if (this.encoder.aivf(signaturePoly, 0, this.logSize, signature, 1, length - 1) != length - 1)
            {
                return -1;
            }
        }
        else if (length < 1 || this.encoder.aivf(signaturePoly, 0, this.logSize, signature, 0, length) != length)
        {
            return -1;
        }
        hash.bfdk();
        // Only the first outputLength bytes of nonce are hashed, while the whole message array is
        // hashed.
        hash.bfdk(nonce, 0, (int)this.outputLength);
        hash.bfdk(message, 0, message.Length);
        hash.bfdl();
        this.normChecker.FillUniformSamples(hash, hashed, 0, this.logSize);
        if (!this.verifier.bvzq(hashed, 0, signaturePoly, 0, publicPoly, 0, this.logSize, new ushort[degree], 0))
        {
            return -1;
        }
        return 0;
    }
}
