/*
 * Builds and checks salted signatures over a message digest. Bytes written through WriteByte and
 * WriteBytes go into contentDigest. Buffer turns that hash plus a salt into a masked,
 * trailer-terminated block and runs it through the cipher. TryWrite reverses the cipher on a
 * signature and checks that block. Configure must run first: it initializes the cipher, sizes
 * block from the key's prime and, for signing, sets up the random source for fresh salts. block is
 * cleared before every Buffer and TryWrite result is returned.
 */
using System;

internal sealed class Iso9796Signer : IBinaryChannel
{
    private readonly IByteStream contentDigest;

    private readonly IByteStream digest;

    private readonly IByteStream mgfDigest;

    private readonly CipherBase5 cipher;

    private RandomSource3 random;

    private int hashLength;

    private int mgfHashLength;

    private int saltLength;

    private bool hasFixedSalt;

    /// <summary>
    /// Usable bits in the encoded block, one less than cjlc() of the key's prime; set in Configure.
    /// </summary>
    private int emBits;

    private byte[] salt;

    /// <summary>
    /// Layout is 8 zero bytes, then the content hash, then the salt; the hash of this buffer is
    /// what the encoded block carries.
    /// </summary>
    private byte[] mDash;

    private byte[] block;

    private byte trailer;

    /// <summary>
    /// Salt length defaults to the digest's output length, as reported by Position().
    /// </summary>
    public Iso9796Signer(CipherBase5 cipher, IByteStream digest) : this(cipher, digest, digest.Position())
    {
    }

	/// <summary>
	/// 188 is the default trailer, written as the last byte of every encoded block and required
	/// there on verification.
	/// </summary>
	public Iso9796Signer(CipherBase5 cipher, IByteStream digest, int saltLength) : this(cipher, digest, saltLength, (byte)188)
    {
    }

	/// <summary>
	/// A supplied salt fixes the salt length to its size and is used for every signature instead of
	/// random bytes.
	/// </summary>
	public Iso9796Signer(CipherBase5 cipher, IByteStream digest, byte[] salt) : this(cipher, digest, digest, digest, salt.Length, salt, (byte)188)
    {
    }

	public Iso9796Signer(CipherBase5 cipher, IByteStream digest, IByteStream mgfDigest, int saltLength) : this(cipher, digest, mgfDigest, saltLength, (byte)188)
    {
    }

	public Iso9796Signer(CipherBase5 cipher, IByteStream digest, IByteStream mgfDigest, byte[] salt) : this(cipher, digest, digest, mgfDigest, salt.Length, salt, (byte)188)
    {
    }

	public Iso9796Signer(CipherBase5 cipher, IByteStream digest, int saltLength, byte trailer) : this(cipher, digest, digest, saltLength, trailer)
    {
    }

	public Iso9796Signer(CipherBase5 cipher, IByteStream digest, IByteStream mgfDigest, int saltLength, byte trailer) : this(cipher, digest, digest, mgfDigest, saltLength, (byte[])null, trailer)
    {
    }

	/// <summary>
	/// Public constructors pass the same digest as both contentDigest and digest, while the static
	/// Create methods pass a separate content digest obtained from jur.bvey.
	/// </summary>
	private Iso9796Signer(CipherBase5 cipher, IByteStream contentDigest, IByteStream digest, IByteStream mgfDigest, int saltLength, byte[] salt, byte trailer)
    {
        this.cipher = cipher;
        this.contentDigest = contentDigest;
        this.digest = digest;
        this.mgfDigest = mgfDigest;
        hashLength = digest.Position();
        mgfHashLength = mgfDigest.Position();
        this.saltLength = saltLength;
        hasFixedSalt = salt != null;
		if (hasFixedSalt)
        {
            this.salt = salt;
        }
        else
        {
            this.salt = new byte[saltLength];
        }

		// The first 8 bytes are never written, so they stay zero; with a 32-byte hash and a
		// 32-byte salt the buffer is 72 bytes.
		mDash = new byte[8 + saltLength + hashLength];
        this.trailer = trailer;
    }

    public static Iso9796Signer Create(CipherBase5 cipher, IByteStream digest)
    {
        return new Iso9796Signer(cipher, (IByteStream)jur.bvey(digest), digest, digest, digest.Position(), (byte[])null, (byte)188);
    }

    public static Iso9796Signer CreateWithLength(CipherBase5 cipher, IByteStream digest, int saltLength)
    {
        return new Iso9796Signer(cipher, (IByteStream)jur.bvey(digest), digest, digest, saltLength, null, 188);
    }

    public static Iso9796Signer CreateWithOutput(CipherBase5 cipher, IByteStream digest, IByteStream mgfDigest, int saltLength, byte trailer)
    {
        return new Iso9796Signer(cipher, (IByteStream)jur.bvey(digest), digest, mgfDigest, saltLength, (byte[])null, trailer);
    }

    public static Iso9796Signer CreateWithSalt(CipherBase5 cipher, IByteStream digest, IByteStream mgfDigest, byte[] salt, byte trailer)
    {
        return new Iso9796Signer(cipher, (IByteStream)jur.bvey(digest), digest, mgfDigest, salt.Length, salt, trailer);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string Label()
    {
        return mgfDigest.ReadText() + StringTable.xjd(-301857818);
    }

	public void Configure(bool forSigning, CipherParameters parameters)
    {
        cipher.Initialize(forSigning, parameters);
        CipherParameters keyParameters = KeyConverter2.akhe(parameters, out var randomSource);
        // A random source is kept only when signing, since only Buffer draws fresh salt.
        random = (forSigning ? QueryFactory.Create(randomSource) : null);
        // Domain parameters come from the secret key when one is given; otherwise the parameters
        // themselves are treated as the group parameters.
        PrimeGroupParameters groupParameters = ((!(keyParameters is SecretValueParameters secretParameters)) ? ((PrimeGroupParameters)keyParameters) : secretParameters.GetDomainParameters());
        emBits = groupParameters.GetPrime().cjlc() - 1;
		// The block must have room for the hash, the salt and the framing bytes; with a 32-byte
		// hash and salt, emBits must be at least 521.
		if (emBits < 8 * hashLength + 8 * saltLength + 9)
        {
            throw new ArgumentException(StringTable.xjd(-301857847));
        }

		// Rounds up to whole bytes, so emBits 1023 gives a 128-byte block.
		block = new byte[(emBits + 7) / 8];
    }

    private void ClearBlock(byte[] data)
    {
        Array.Clear(data, 0, data.Length);
    }

    /// <summary>
    /// Message bytes only feed contentDigest; the signature is made later by Buffer or checked by
    /// TryWrite.
    /// </summary>
    public void WriteByte(byte value)
    {
        contentDigest.WriteByte(value);
    }

	public void WriteBytes(byte[] input, int offset, int length)
    {
        contentDigest.WriteBytes(input, offset, length);
    }

	public int Position()
    {
        return cipher.Length();
    }

	public byte[] Buffer()
    {
        // The content digest's output size must match hashLength, otherwise an exception is thrown
        // and no signature is produced.
        if (contentDigest.Position() != hashLength)
        {
            throw new InvalidOperationException();
        }

		// The content hash goes right after the 8 zero bytes at the start of mDash.
		contentDigest.ReadBytes(mDash, mDash.Length - hashLength - saltLength);
        if (saltLength != 0)
        {
            if (!hasFixedSalt)
            {
                // Without a fixed salt, a new random salt is drawn for each signature, which needs
                // Configure(true, ...) beforehand.
                random.NextBytes(salt);
            }

			salt.CopyTo(mDash, (mDash.Length - saltLength));
        }

		byte[] hash = new byte[hashLength];
        digest.WriteBytes(mDash, 0, mDash.Length);
		digest.ReadBytes(hash, 0);

		// For a 128-byte block with a 32-byte hash and salt, the separator 1 goes to index 62. The
		// salt fills 63..94, the hash 95..126 and the trailer 127, and bytes 0..61 stay zero from
		// the last clear.
		block[((block.Length - saltLength) - 1) - hashLength - 1] = 1;
        salt.CopyTo(block, (block.Length - saltLength) - hashLength - 1);

		// The mask covers everything before the hash (95 bytes in that example) and is derived
		// from the hash, so the verifier can recompute it.
		byte[] mask = GenerateMask(hash, 0, hash.Length, (block.Length - hashLength) - 1);
        for (int i = 0; i != mask.Length; i++)
        {
			block[i] ^= mask[i];
        }

		hash.CopyTo(block, block.Length - hashLength - 1);
        // Clears the surplus high bits of the first byte: 1024 block bits with emBits 1023 give
        // 255 >> 1 = 127, dropping the top bit.
        uint firstByteMask = (uint)(255 >> block.Length * 8 - emBits);
        block[0] &= (byte)firstByteMask;
        block[block.Length - 1] = trailer;

		byte[] result = cipher.ProcessBlock(block, 0, block.Length);
		// Zeroing block lets the next call start again from an all-zero padding area.
		ClearBlock(block);
        return result;
    }

	public bool TryWrite(byte[] signature)
    {
        if (contentDigest.Position() != hashLength)
        {
            throw new InvalidOperationException();
        }

		contentDigest.ReadBytes(mDash, mDash.Length - hashLength - saltLength);
        // The decrypted value may be shorter than block, so it is right-aligned and the leading
        // bytes are set to 0 through ArrayCopier.acro.
        byte[] decrypted = cipher.ProcessBlock(signature, 0, signature.Length);
        ArrayCopier.acro(block, 0, block.Length - decrypted.Length, (byte)0);
        decrypted.CopyTo(block, block.Length - decrypted.Length);

		uint firstByteMask = (uint)(255 >> block.Length * 8 - emBits);
        // Rejects any block whose surplus top bits are set or whose last byte is not the trailer.
        if (block[0] != (byte)(block[0] & firstByteMask) || block[block.Length - 1] != trailer)
        {
			ClearBlock(block);
            return false;
        }

		// Regenerates the mask from the hash stored just before the trailer and strips it from the
		// leading part.
		byte[] mask = GenerateMask(block, block.Length - hashLength - 1, hashLength, (block.Length - hashLength) - 1);
		for (int i = 0; i != mask.Length; i++)
        {
            block[i] ^= mask[i];
        }

		block[0] &= (byte)firstByteMask;
        // Every byte before the separator must be zero, and the separator itself must equal 1.
        for (int j = 0; j != block.Length - hashLength - saltLength - 2; j++)
        {
            if (block[j] != 0)
            {
				ClearBlock(block);
                return false;
            }
        }

		if (block[block.Length - hashLength - saltLength - 2] != 1)
        {
			ClearBlock(block);
            return false;
        }

		// With a fixed salt the stored salt is used; otherwise the salt is read from the block
		// just before the hash.
		if (hasFixedSalt)
        {
			Array.Copy(salt, 0, mDash, mDash.Length - saltLength, saltLength);
        }
        else
        {
			Array.Copy(block, block.Length - saltLength - hashLength - 1, mDash, mDash.Length - saltLength, saltLength);
        }

		digest.WriteBytes(mDash, 0, mDash.Length);
        // The recomputed hash overwrites the tail of mDash and is compared byte by byte with the
        // hash in the block; any difference fails verification.
        digest.ReadBytes(mDash, mDash.Length - hashLength);
		int blockIndex = block.Length - hashLength - 1;
        for (int k = mDash.Length - hashLength; k != mDash.Length; k++)
        {
            if ((block[blockIndex] ^ mDash[k]) != 0)
            {
                ClearBlock(mDash);
				ClearBlock(block);
                return false;
            }

			blockIndex++;
        }

		ClearBlock(mDash);
        ClearBlock(block);
        return true;
    }

	public void Flush()
    {
		contentDigest.Flush();
	}

	/// <summary>
	/// Writes the counter as four big-endian bytes, so 2 becomes 00 00 00 02.
	/// </summary>
	private void WriteCounter(int value, byte[] output)
    {
        output[0] = (byte)((uint)value >> 24);
        output[1] = (byte)((uint)value >> 16);
        output[2] = (byte)((uint)value >> 8);
        output[3] = (byte)value;
    }

    private byte[] GenerateMask(byte[] input, int offset, int length, int maskLength)
    {
        // An IBlockStream digest yields a mask of any length in one read; other digests go through
        // the counter construction.
        if (mgfDigest is IBlockStream)
        {
            byte[] mask = new byte[maskLength];
            mgfDigest.WriteBytes(input, offset, length);
			((IBlockStream)mgfDigest).ReadBlock(mask, 0, mask.Length);
            return mask;
        }

		return GenerateMaskWithCounter(input, offset, length, maskLength);
    }

	/// <summary>
	/// Concatenates hash(input followed by counter) for counters 0, 1, 2 and so on. A 95-byte mask
	/// from a 32-byte digest takes two full blocks, then 31 bytes of a third block with counter 2.
	/// </summary>
	private byte[] GenerateMaskWithCounter(byte[] input, int offset, int length, int maskLength)
    {
        byte[] mask = new byte[maskLength];
        byte[] hashBuffer = new byte[mgfHashLength];
        byte[] counter = new byte[4];
        int j = 0;
        mgfDigest.Flush();
        for (; j < maskLength / mgfHashLength; j++)
        {
            WriteCounter(j, counter);
            mgfDigest.WriteBytes(input, offset, length);

			mgfDigest.WriteBytes(counter, 0, counter.Length);
			mgfDigest.ReadBytes(hashBuffer, 0);

			hashBuffer.CopyTo(mask, j * mgfHashLength);
        }

		if (j * mgfHashLength < maskLength)
        {
            WriteCounter(j, counter);
            mgfDigest.WriteBytes(input, offset, length);

			mgfDigest.WriteBytes(counter, 0, counter.Length);
			mgfDigest.ReadBytes(hashBuffer, 0);

			Array.Copy(hashBuffer, 0, mask, j * mgfHashLength, mask.Length - j * mgfHashLength);
        }

		return mask;
    }
}
