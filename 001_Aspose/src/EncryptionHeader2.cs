/*
 * Holds a format preset, an algorithm id, a salt and a verifier, and uses them to create and check
 * decryptors. A header is built directly or parsed from a BinaryReader, a Stream or a byte array.
 * The getters return ArrayCopier.acrp of the arrays, while GetSaltReference hands out the stored
 * salt array itself. Equals, GetHashCode and the ToBytes fingerprint all read the same four
 * fields. Wrap turns raw bytes into a Decryptor after the algorithm check in
 * CreateDecryptorFromSource, and Unwrap hands this header and a decryptor to
 * MerkleTreeBuilder.VerifyTreeRoot.
 */
using System;
using System.IO;
using Aspose.Cells;

internal sealed partial class EncryptionHeader2 : BinaryBlockBase, IKeyWrapper
{
	public EncryptionHeader2(FormatPreset preset, AlgorithmId algorithm, byte[] verifier, byte[] salt) : base(false)
	{
		this.preset = preset;
		this.algorithm = algorithm;
		this.salt = ArrayCopier.acrp(salt);
		this.verifier = ArrayCopier.acrp(verifier);
	}

	/// <summary>
	/// Chooses by the runtime type of source: an existing header is returned as is, a BinaryReader
	/// or Stream is parsed, and a byte array goes through FromBytes. Null and every other type fall
	/// through to the ArgumentException.
	/// </summary>
	public static EncryptionHeader2 FromObject(object source)
	{
		EncryptionHeader2 header = source as EncryptionHeader2;
		if (header != null)
		{
			return header;
		}
		BinaryReader binaryReader = source as BinaryReader;
		if (binaryReader != null)
		{
			return EncryptionHeader2.ReadFrom(binaryReader);
		}
		Stream stream = source as Stream;
		if (stream != null)
		{
			return EncryptionHeader2.ouf(stream);
		}
		byte[] array = source as byte[];
		if (array != null)
		{
			return EncryptionHeader2.FromBytes(array);
		}
		throw new ArgumentException(string.Format(aze.xjd(-301614885), source));
	}

	/// <summary>
	/// Reads the fields in a fixed order: preset, algorithm id, exactly 16 salt bytes, then a
	/// verifier whose length is preset.GetDepth(). The verifier comes after the salt in the data
	/// even though the constructor takes it first.
	/// </summary>
	internal static EncryptionHeader2 ReadFrom(BinaryReader reader)
	{
		FormatPreset preset = FormatPreset.Read(reader);
		AlgorithmId algorithm = AlgorithmId.aibw(reader);
		byte[] salt = BinaryReaderExtensions.ReadExactBytes(reader, 16);
		byte[] verifier = BinaryReaderExtensions.ReadExactBytes(reader, preset.GetDepth());
		return new EncryptionHeader2(preset, algorithm, verifier, salt);
	}

	internal static EncryptionHeader2 FromBytes(byte[] data)
	{
		return EncryptionHeader2.ouf(data, 0, data.Length);
	}

	public override byte[] ToBytes()
	{
		return this.BuildFingerprint();
	}

	public FormatPreset GetVersionInfo()
	{
		return this.preset;
	}

	public AlgorithmId GetAlgorithm()
	{
		return this.algorithm;
	}

	public SourceTargetPair CreateKeyReader()
	{
		return new SourceTargetPair(this.GetVersionInfo(), this.GetAlgorithm());
	}

	public byte[] GetEncryptedVerifier()
	{
		return ArrayCopier.acrp(this.verifier);
	}

	internal bool VerifyVerifier(byte[] candidate)
	{
		return ArrayCopier.acrq(this.verifier, candidate);
	}

	public byte[] GetSalt()
	{
		return ArrayCopier.acrp(this.salt);
	}

	internal byte[] GetSaltReference()
	{
		return this.salt;
	}

	public override bool Equals(object obj)
	{
		if (this == obj)
		{
			return true;
		}
		EncryptionHeader2 other = obj as EncryptionHeader2;
		return other != null && this.preset.Equals(other.preset) && this.algorithm.Equals(other.algorithm) && ArrayCopier.acro(this.salt, other.salt) && ArrayCopier.acro(this.verifier, other.verifier);
	}

	public override int GetHashCode()
	{
		int hash = this.preset.GetHashCode();
		// Folds the four parts with the multiply-by-31 scheme over the same fields Equals
		// compares, so headers that compare equal get the same hash.
		hash = 31 * hash + this.algorithm.GetHashCode();
		hash = 31 * hash + ArrayCopier.acro(this.salt);
		return 31 * hash + ArrayCopier.acro(this.verifier);
	}

	/// <summary>
	/// ToBytes returns this result, so the order of the four appends (preset key, algorithm id,
	/// salt, verifier) defines its output.
	/// </summary>
	internal byte[] BuildFingerprint()
	{
		HashBuilder builder = HashBuilder.aujl();
		HashBuilder builder2 = builder.aujl(this.preset.GetKey());
		HashBuilder builder3 = builder2.aujl(this.algorithm.aibw());
		HashBuilder builder4 = builder3.aujl(this.salt);
		HashBuilder builder5 = builder4.aujl(this.verifier);
		return builder5.aujm();
	}

	/// <summary>
	/// An IOException from decoding or building is rethrown as a new IOException with a fixed
	/// message and the original as inner exception. The ArgumentException for an algorithm mismatch
	/// passes through as is.
	/// </summary>
	public Decryptor Wrap(byte[] data)
	{
		try
		{
			return this.CreateDecryptorFromSource(EncodedDataBlock.bcnx(data));
		}
		catch (IOException ex)
		{
			throw new IOException(aze.xjd(-301614603), ex);
		}
	}

	/// <summary>
	/// Rejects a block whose header algorithm id differs from this header's. Otherwise it builds
	/// the decryptor from that algorithm, the stored salt and the block's index.
	/// </summary>
	internal Decryptor CreateDecryptorFromSource(EncodedDataBlock block)
	{
		int algorithmId = this.GetAlgorithm().aibw();
		if (block.GetHeader().bkgq().aibw() != algorithmId)
		{
			throw new ArgumentException(aze.xjd(-301613250));
		}
		return new DecryptorBuilder(AlgorithmId.aibw(algorithmId), this.salt, block.GetIndex(), null).yrh(block);
	}

	public bool Unwrap(Decryptor decryptor)
	{
		return MerkleTreeBuilder.VerifyTreeRoot(this, decryptor);
	}

	private FormatPreset preset;

	private AlgorithmId algorithm;

	private byte[] salt;

	private byte[] verifier;
}
