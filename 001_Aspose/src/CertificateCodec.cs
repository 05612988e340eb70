/*
 * Stores an IndexedSequence as a byte array under key 14 of an extension dictionary and reads it
 * back. Encoding writes the indices and then the codes to one memory stream, and decoding reads
 * them in the same order, so the two methods must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal abstract class CertificateCodec
{
	protected CertificateCodec()
	{
	}

	public static void StoreCertificate(IDictionary<int, byte[]> extensions, IndexedSequence sequence)
	{
		extensions[14] = EncodeCertificate(sequence);
	}

	public static IndexedSequence LoadCertificate(IDictionary<int, byte[]> extensions)
	{
		byte[] data = BinaryHelper3.bhlu(extensions, 14);
		if (data != null)
		{
			return DecodeCertificate(data);
		}
		return null;
	}

	public static byte[] EncodeCertificate(IndexedSequence sequence)
	{
		if (sequence == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301659092));
		}
		MemoryStream stream = new MemoryStream();
		BinaryHelper3.bhlv(sequence.GetIndices(), stream);
		BinaryHelper3.bhlu(sequence.GetCodes(), stream);
		return stream.ToArray();
	}

	public static IndexedSequence DecodeCertificate(byte[] data)
	{
		if (data == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301659111));
		}
		MemoryStream stream = new MemoryStream(data, writable: false);
		int count = BinaryHelper3.bhlv(stream);
		// The count read back must be even and at least 2, and half of it is the number of indices
		// to read, so a count of 6 gives 3 indices; any other count throws ShortCodeException(50).
		if (count < 2 || (count & 1) != 0)
		{
			throw new ShortCodeException(50);
		}
		int[] indices = BinaryHelper3.bhma(count / 2, stream);
		byte[] codes = BinaryHelper3.bhlz(stream);
		StreamUtil2.bnyx(stream);
		return new IndexedSequence(indices, codes);
	}
}
