/*
 * Holds a one-pass signature packet: version, signature type, hash and key algorithms, key id and
 * a nested flag. They are read one after another from a BlockSource, or set directly with version
 * 3. WriteContent lays them out in 13 bytes: one byte each for the first four fields, the key id
 * at offset 4 and the nested flag in the last byte.
 */
using System.Reflection.Emit;
using System.Security;

internal sealed class OnePassSignaturePacket : BinaryWritable
{
	private readonly int version;

	private readonly int signatureType;

	private readonly HashKind hashAlgorithm;

	private readonly BinaryKindTag keyAlgorithm;

	private readonly ulong keyId;

	private readonly int nestedFlag;

	internal OnePassSignaturePacket(BlockSource source)
		: this(source, false)
	{
	}

	internal OnePassSignaturePacket(BlockSource source, bool flag)
		: base(BlockKey.OnePassSignature, flag)
	{
		version = source.bxqx();
		signatureType = source.bxqx();
		hashAlgorithm = (HashKind)source.bxqx();
		keyAlgorithm = (BinaryKindTag)source.bxqx();
		keyId = hou.biyn(source);
		nestedFlag = source.bxqx();
	}

	public OnePassSignaturePacket(int signatureType, HashKind hashAlgorithm, BinaryKindTag keyAlgorithm, long keyId, bool isNested)
		: base(BlockKey.OnePassSignature)
	{
		version = 3;
		this.signatureType = signatureType;
		this.hashAlgorithm = hashAlgorithm;
		this.keyAlgorithm = keyAlgorithm;
		// Casting long to ulong keeps the bits, so a negative id comes back unchanged through
		// GetKeyId.
		this.keyId = (ulong)keyId;
		// The stored byte is the inverse of the argument: nested stores 0 and not nested stores 1.
		nestedFlag = (isNested ? 0 : 1);
	}

	public int GetSignatureType()
	{
		return signatureType;
	}

	public BinaryKindTag GetKeyAlgorithm()
	{
		return keyAlgorithm;
	}

	public HashKind GetHashAlgorithm()
	{
		return hashAlgorithm;
	}

	public long GetKeyId()
	{
		return (long)keyId;
	}

	/// <summary>
	/// Each field is narrowed to one byte, so values above 255 lose their high bits.
	/// </summary>
	public override void WriteContent(EncodingWriter writer)
	{
		byte[] array = new byte[13];
		array[0] = (byte)version;
		array[1] = (byte)signatureType;
		array[2] = (byte)hashAlgorithm;
		array[3] = (byte)keyAlgorithm;
		ByteConverter2.bujj(keyId, array, 4);
		array[12] = (byte)nestedFlag;
		writer.bbjf(bmcv(), BlockKey.OnePassSignature, array);
	}
}
