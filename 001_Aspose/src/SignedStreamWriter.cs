/*
 * Builds a signature over streamed bytes by feeding every byte both to a signer and to a separate
 * digest. The constructor fixes the algorithms, and Init must run before Update or Generate
 * because it creates the signer. With signature type 1, Update rewrites line endings to CR LF
 * before hashing. Generate appends a five-byte trailer and packages the signature, the first two
 * digest bytes and the creation time into a version 3 signature packet.
 */
using System;

internal sealed class SignedStreamWriter
{
	public SignedStreamWriter(BinaryKindTag keyAlgorithm, HashKind hashAlgorithm)
	{
		// EdDsa is rejected here with an ArgumentException, so no instance ever holds that key
		// algorithm.
		if (keyAlgorithm == BinaryKindTag.EdDsa)
		{
			throw new ArgumentException(StringTable.GetString(-301793004), StringTable.GetString(-301792925));
		}
		this.keyAlgorithm = keyAlgorithm;
		this.hashAlgorithm = hashAlgorithm;
		this.digest = HashFactory.CreateDigest(hashAlgorithm);
	}

	public void Init(int signatureType, ObjectHandle key)
	{
		this.Init(signatureType, key, null);
	}

	public void Init(int signatureType, ObjectHandle key, RandomSource3 random)
	{
		this.key = key;
		this.signatureType = signatureType;
		FlagOperand keyParameters = key.GetDescriptor();
		this.signer = HashFactory.CreateSigner(this.keyAlgorithm, this.hashAlgorithm, keyParameters);
		try
		{
			// The signer is configured for signing with the key parameters wrapped together with
			// the random source, which is null in the two-argument overload. Signer setup failures
			// surface as ComputeException.
			this.signer.Configure(true, KeyConverter2.WithRandom(keyParameters, random));
		}
		catch (CustomException exception)
		{
			throw new ComputeException(StringTable.GetString(-301778946), exception);
		}
		this.digest.Flush();
		// Clearing lastByte stops a CR from before this Init from swallowing an LF at the start of
		// new input.
		this.lastByte = 0;
	}

	public void Update(byte value)
	{
		if (this.signatureType == 1)
		{
			this.UpdateCanonical(value);
			return;
		}
		this.UpdateRaw(value);
	}

	/// <summary>
	/// Turns CR, LF and CR LF each into a single CR LF: an LF right after a CR is dropped because
	/// the CR already wrote the pair. For example, "a\rb\n" becomes a CR LF b CR LF, and "\r\n"
	/// yields one CR LF.
	/// </summary>
	private void UpdateCanonical(byte value)
	{
		if (value != 13)
		{
			if (value != 10)
			{
				this.UpdateRaw(value);
			}
			else if (this.lastByte != 13)
			{
				this.WriteLineBreak();
			}
		}
		else
		{
			this.WriteLineBreak();
		}
		this.lastByte = value;
	}

	private void WriteLineBreak()
	{
		this.UpdateRaw(13);
		this.UpdateRaw(10);
	}

	private void UpdateRaw(byte value)
	{
		this.signer.WriteByte(value);
		this.digest.WriteByte(value);
	}

	public void Update(byte[] buffer)
	{
		this.Update(buffer, 0, buffer.Length);
	}

	public void Update(byte[] buffer, int offset, int count)
	{
		// Type 1 must go byte by byte so line endings are normalized; other types pass the block
		// through unchanged.
		if (this.signatureType == 1)
		{
			for (int i = 0; i < count; i++)
			{
				this.UpdateCanonical(buffer[offset + i]);
			}
			return;
		}
		this.signer.WriteBytes(buffer, offset, count);
		this.digest.WriteBytes(buffer, offset, count);
	}

	public OnePassSignature GenerateOnePassVersion(bool isNested)
	{
		return new OnePassSignature(new OnePassSignaturePacket(this.signatureType, this.hashAlgorithm, this.keyAlgorithm, this.key.GetHandleId(), isNested));
	}

	public SignedBlob Generate()
	{
		// The creation time is in whole seconds, and the trailer holds the type byte followed by
		// those seconds as a 32-bit value at offset 1. The packet receives seconds times 1000, so
		// 5,123 ms becomes 5 s and then 5,000 ms.
		long creationTime = UnixTime.UnixMilliseconds() / 1000L;
		byte[] trailer = new byte[5];
		trailer[0] = (byte)this.signatureType;
		ByteConverter2.WriteUInt32((uint)creationTime, trailer, 1);
		this.signer.WriteBytes(trailer, 0, trailer.Length);
		this.digest.WriteBytes(trailer, 0, trailer.Length);
		byte[] signature = this.signer.Buffer();
		byte[] hash = BinaryHelper.GetHash(this.digest);
		// Only the first two bytes of the digest are kept, as a quick check value stored in the
		// packet.
		byte[] hashPrefix = new byte[]
		{
			hash[0],
			hash[1]
		};
		// The RSA key kinds use the RSA signature encoding; every other allowed algorithm uses the
		// DSA encoding.
		FieldElement[] fields = (this.keyAlgorithm == BinaryKindTag.RsaSign || this.keyAlgorithm == BinaryKindTag.RsaGeneral) ? HashFactory.EncodeRsaSignature(signature) : HashFactory.EncodeDsaSignature(signature);
		return new SignedBlob(new SignaturePacket(3, this.signatureType, this.key.GetHandleId(), this.keyAlgorithm, this.hashAlgorithm, creationTime * 1000L, hashPrefix, fields));
	}

	private readonly BinaryKindTag keyAlgorithm;

	private readonly HashKind hashAlgorithm;

	private ObjectHandle key;

	private IBinaryChannel signer;

	private IByteStream digest;

	private int signatureType;

	private byte lastByte;
}
