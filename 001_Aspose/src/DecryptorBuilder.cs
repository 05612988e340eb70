/*
 * Holds an algorithm identifier, salt, iteration count and digest, and builds Decryptor records
 * from them. Read parses these four fields in that order, and the algorithm's width sets the
 * digest length. Equality and hashing cover all four fields, and ComputeHash feeds the same fields
 * in the same order into a HashBuilder. Both CreateRecord overloads write salt, count, the 16-bit
 * RecordCipher2.bbly value and a payload into a writer created for the algorithm.
 */
using System.IO;

internal sealed class DecryptorBuilder
{
	private readonly AlgorithmId algorithm;

	private readonly byte[] salt;

	private readonly int count;

	private readonly byte[] digest;

	public DecryptorBuilder(AlgorithmId algorithm, byte[] salt, int count, byte[] digest)
	{
		this.algorithm = algorithm;
		this.salt = salt;
		this.count = count;
		this.digest = digest;
	}

	internal static DecryptorBuilder Read(BinaryReader reader)
	{
		AlgorithmId algorithmId = AlgorithmId.Read(reader);
		// The salt is always 16 bytes, and the count follows as a little-endian 32-bit integer.
		byte[] saltBytes = BinaryReaderExtensions.ReadExactBytes(reader, 16);
		int iterations = BinaryReaderExtensions.ReadInt32LittleEndian(reader);
		byte[] digestBytes = BinaryReaderExtensions.ReadExactBytes(reader, algorithmId.GetWidth());
		return new DecryptorBuilder(algorithmId, saltBytes, iterations, digestBytes);
	}

	/// <summary>
	/// Unlike SaltBytes, which returns the stored array reference, this goes through
	/// ArrayCopier.acrp.
	/// </summary>
	public byte[] GetSaltCopy()
	{
		return ArrayCopier.acrp(salt);
	}

	public byte[] GetDigestCopy()
	{
		return ArrayCopier.acrp(digest);
	}

	public AlgorithmId GetHeader()
	{
		return algorithm;
	}

	public int GetCount()
	{
		return count;
	}

	public override bool Equals(object obj)
	{
		if (this == obj)
		{
			return true;
		}
		if (!(obj is DecryptorBuilder other))
		{
			return false;
		}
		if (count == other.count && object.Equals(algorithm, other.algorithm) && ArrayCopier.acro(salt, other.salt))
		{
			return ArrayCopier.acro(digest, other.digest);
		}
		return false;
	}

	public override int GetHashCode()
	{
		// Combines the fields with multiplier 31 as ((count*31 + h(algorithm))*31 + h(salt))*31 +
		// h(digest), matching the fields Equals compares.
		int hash = count;
		hash = hash * 31 + LazyHelpers.HashOrZero(algorithm);
		hash = hash * 31 + ArrayCopier.acro(salt);
		return hash * 31 + ArrayCopier.acro(digest);
	}

	public byte[] ComputeHash()
	{
		HashBuilder builder = HashBuilder.aujl().aujl(algorithm.GetId()).aujl(salt).aujl(count)
			.aujl(digest);
		return builder.aujm();
	}

	/// <summary>
	/// The stream receives salt, count, the 16-bit RecordCipher2.bbly value and then the blob
	/// payload. The EncodedDataBlock overload differs only in taking the payload from the block's
	/// header.
	/// </summary>
	internal Decryptor CreateRecord(KeyBlob3 blob)
	{
		IByteStream stream = BigEndianWriters.CreateWriter(algorithm);
		BigEndianWriters.WriteBytes(salt, stream);
		BigEndianWriters.WriteInt32(count, stream);
		BigEndianWriters.WriteInt16((short)RecordCipher2.bbly, stream);
		BigEndianWriters.WriteBytes(blob.PayloadArray(), stream);
		return new Decryptor(this, blob, stream);
	}

	internal Decryptor CreateRecord(EncodedDataBlock block)
	{
		IByteStream stream = BigEndianWriters.CreateWriter(algorithm);
		BigEndianWriters.WriteBytes(salt, stream);
		BigEndianWriters.WriteInt32(count, stream);
		BigEndianWriters.WriteInt16((short)RecordCipher2.bbly, stream);
		BigEndianWriters.WriteBytes(block.GetHeader().PayloadArray(), stream);
		return new Decryptor(this, block, stream);
	}

	/// <summary>
	/// Returns the stored array itself, so changes made through it alter this object's equality,
	/// hash and later records.
	/// </summary>
	public byte[] SaltBytes()
	{
		return salt;
	}

	public byte[] DigestBytes()
	{
		return digest;
	}
}
