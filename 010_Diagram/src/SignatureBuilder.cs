/*
 * Produces one binary signature record for a VBA project from a DigitalSignatureCollection.
 * BuildContentInfo wraps the serialized project and two object identifiers in nested ASN.1 DER
 * structures, and the first signature's signer signs that content. WriteSignatureRecord places the
 * signed bytes and a separately built info block behind a header of lengths and offsets. The info
 * block carries the signer's enumerated hash inside a small length-prefixed hash block.
 */
using System.IO;
using Aspose.Diagram;
using Aspose.Diagram.DigitalSignatures;
using Aspose.Diagram.Vba;

internal sealed class SignatureBuilder
{
	private static readonly string digestAlgorithmOid = StringTable.GetString2(-231439069);

	private DigitalSignatureCollection signatures;

	[ConditionalWrite(true)]
	public SignatureBuilder(DigitalSignatureCollection signatureCollection)
	{
		if (signatureCollection == null)
		{
			throw new DiagramException(StringTable.GetString2(-231439038));
		}
		signatures = signatureCollection;
	}

	public byte[] WriteSignatures(VbaProject project)
	{
		// Only the first signature is used, because the loop returns on its first pass; an empty
		// collection gives null.
		foreach (DigitalSignature current in signatures)
		{
			byte[] contentInfo = BuildContentInfo(project, current);
			byte[] result = WriteSignatureRecord(current, contentInfo);
			return result;
		}
		return null;
	}

	public byte[] WriteSignatureRecord(DigitalSignature signature, byte[] content)
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			byte[] bytes = signature.GetSigner().Sign(content, StringTable.GetString2(-231439100), CompressionMode2.Level3);
			byte[] array = BuildSignatureInfo(signature);
			// The header holds lengths and running offsets: offsets start at 44 and grow by each
			// block's length. A 100-byte signature with a 60-byte info block writes 100, 44, 60,
			// 144, 0, 204, 0, 0 and 206.
			binaryWriter.Write((uint)bytes.Length);
			uint value = 44u;
			binaryWriter.Write(value);
			binaryWriter.Write((uint)array.Length);
			value = (uint)((ulong)value + (ulong)bytes.Length);
			binaryWriter.Write(value);
			binaryWriter.Write(0u);
			value = (uint)((ulong)value + (ulong)array.Length);
			binaryWriter.Write(value);
			binaryWriter.Write(0u);
			binaryWriter.Write(0u);
			value += 2;
			binaryWriter.Write(value);
			// The signed bytes and the info block follow the header in the order the offsets
			// assume, then two zero ushorts end the record.
			binaryWriter.Write(bytes, 0, bytes.Length);
			binaryWriter.Write(array, 0, array.Length);
			binaryWriter.Write((ushort)0);
			binaryWriter.Write((ushort)0);
			byte[] result = memoryStream.ToArray();
			memoryStream.Close();
			return result;
		}
	}

	private byte[] BuildHashBlock(DigitalSignature signature)
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			// Hash block layout is the values 32 and 1, the hash length, then the hash bytes, so a
			// 16-byte hash yields 28 bytes.
			binaryWriter.Write(32u);
			binaryWriter.Write(1u);
			byte[] authenticodeEnumeratedHash = signature.GetSigner().GetAuthenticodeEnumeratedHash();
			binaryWriter.Write((uint)authenticodeEnumeratedHash.Length);
			binaryWriter.Write(authenticodeEnumeratedHash, 0, authenticodeEnumeratedHash.Length);
			byte[] result = memoryStream.ToArray();
			memoryStream.Close();
			return result;
		}
	}

	private byte[] GetHashBlock(DigitalSignature signature)
	{
		return BuildHashBlock(signature);
	}

	private byte[] BuildSignatureInfo(DigitalSignature signature)
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			// Info layout is a zero uint, a constant uint, the hash block, then twelve zero bytes
			// from CreateReservedBytes.
			binaryWriter.Write(0u);
			binaryWriter.Write(1414677827u);
			byte[] array = GetHashBlock(signature);
			binaryWriter.Write(array, 0, array.Length);
			byte[] array2 = CreateReservedBytes();
			binaryWriter.Write(array2, 0, array2.Length);
			byte[] result = memoryStream.ToArray();
			memoryStream.Close();
			return result;
		}
	}

	private byte[] CreateReservedBytes()
	{
		byte[] array = new byte[12];
		return array;
	}

	private byte[] BuildContentInfo(VbaProject project, DigitalSignature signature)
	{
		string oid = StringTable.GetString2(-231438872);
		byte[] asnEncodedBytesFromOid = signature.GetSigner().GetAsnEncodedBytesFromOid(oid);
		MemoryStream memoryStream = new MemoryStream();
		// First element is a DER SEQUENCE (tag 48) of the encoded OID and an empty OCTET STRING
		// (bytes 4, 0). Its length byte adds 2 for that empty string, so a 12-byte OID gives 14.
		memoryStream.WriteByte(48);
		memoryStream.WriteByte((byte)(asnEncodedBytesFromOid.Length + 2));
		memoryStream.Write(asnEncodedBytesFromOid, 0, asnEncodedBytesFromOid.Length);
		memoryStream.WriteByte(4);
		memoryStream.WriteByte(0);
		oid = digestAlgorithmOid;
		byte[] array = signature.GetSigner().GetAsnEncodedBytesFromOid(oid);
		MemoryStream memoryStream2 = new MemoryStream();
		// Digest element is a SEQUENCE of the digest OID and a NULL (bytes 5, 0), with the same
		// plus-2 length.
		memoryStream2.WriteByte(48);
		memoryStream2.WriteByte((byte)(array.Length + 2));
		memoryStream2.Write(array, 0, array.Length);
		memoryStream2.WriteByte(5);
		memoryStream2.WriteByte(0);
		byte[] value = SerializeProject(project);
		MemoryStream memoryStream3 = new MemoryStream();
		// The serialized project becomes an OCTET STRING whose length is written as a single byte.
		memoryStream3.WriteByte(4);
		memoryStream3.WriteByte((byte)value.Length);
		memoryStream3.Write(value, 0, value.Length);
		MemoryStream memoryStream4 = new MemoryStream();
		// The digest element and the project string are wrapped together, and then the first
		// element and that pair form the outer SEQUENCE that is returned.
		memoryStream4.WriteByte(48);
		memoryStream4.WriteByte((byte)(memoryStream2.Length + memoryStream3.Length));
		memoryStream4.Write(memoryStream2.GetBuffer(), 0, (int)memoryStream2.Length);
		memoryStream4.Write(memoryStream3.GetBuffer(), 0, (int)memoryStream3.Length);
		memoryStream2.Close();
		memoryStream3.Close();
		MemoryStream memoryStream5 = new MemoryStream();
		memoryStream5.WriteByte(48);
		memoryStream5.WriteByte((byte)(memoryStream.Length + memoryStream4.Length));
		memoryStream5.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
		memoryStream5.Write(memoryStream4.GetBuffer(), 0, (int)memoryStream4.Length);
		memoryStream.Close();
		memoryStream4.Close();
		byte[] result = memoryStream5.ToArray();
		memoryStream5.Close();
		return result;
	}

	private byte[] SerializeProject(VbaProject project)
	{
		VbaProjectSerializer serializer = new VbaProjectSerializer(project);
		return serializer.Serialize();
	}
}
