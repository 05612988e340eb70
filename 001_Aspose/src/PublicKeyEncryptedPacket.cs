/// <summary>
/// Session-key packet with a version, a 64-bit key id, an algorithm tag and one or two key parts.
/// The reading constructor takes these from a BlockSource and chooses the parts by tag: two
/// FieldElements for either ElGamal tag, one for either RSA tag, one raw array for ECDH; any other
/// tag throws IOException. The building constructor fixes version 3 and copies each part through
/// ArrayCopier. WriteContent declares a length of 10 header bytes plus all part lengths, writes
/// version, key id from byte 1 and algorithm at byte 9, then the raw parts.
/// </summary>
internal sealed class PublicKeyEncryptedPacket : BinaryWritable
{
	private readonly int version;

	private readonly ulong keyId;

	private readonly BinaryKindTag algorithm;

	private readonly byte[][] sessionKeyParts;

	internal PublicKeyEncryptedPacket(BlockSource source)
		: this(source, oldFormat: false)
	{
	}

	internal PublicKeyEncryptedPacket(BlockSource source, bool oldFormat)
		: base(BlockKey.PublicKeyEncryptedSession, oldFormat)
	{
		version = source.bxqx();
		keyId = BufferUtil.biyn(source);
		algorithm = (BinaryKindTag)source.bxqx();
		switch (algorithm)
		{
		case BinaryKindTag.ElGamalEncrypt:
		case BinaryKindTag.ElGamalGeneral:
		{
			FieldElement first = new FieldElement(source);
			FieldElement second = new FieldElement(source);
			sessionKeyParts = new byte[2][] { first.mtu(), second.mtu() };
			break;
		}
		case BinaryKindTag.RsaEncrypt:
		case BinaryKindTag.RsaGeneral:
			sessionKeyParts = new byte[1][] { new FieldElement(source).mtu() };
			break;
		case BinaryKindTag.ECDH:
			sessionKeyParts = new byte[1][] { StreamUtil.axgf(source) };
			break;
		default:
			throw new System.IO.IOException(StringTable.xjd(-301791325));
		}
	}

	public PublicKeyEncryptedPacket(long id, BinaryKindTag kind, byte[][] parts)
		: base(BlockKey.PublicKeyEncryptedSession)
	{
		version = 3;
		keyId = (ulong)id;
		algorithm = kind;
		sessionKeyParts = new byte[parts.Length][];
		for (int i = 0; i < parts.Length; i++)
		{
			sessionKeyParts[i] = ArrayCopier.acrp(parts[i]);
		}
	}

	public int GetVersion()
	{
		return version;
	}

	public long GetKeyId()
	{
		return (long)keyId;
	}

	public BinaryKindTag GetAlgorithm()
	{
		return algorithm;
	}

	public byte[][] GetSessionKeyParts()
	{
		return sessionKeyParts;
	}

	public override void WriteContent(EncodingWriter writer)
	{
		uint length = 10u;
		byte[][] parts = sessionKeyParts;
		foreach (byte[] part in parts)
		{
			length += (uint)part.Length;
		}
		writer.bbjf(bmcv(), BlockKey.PublicKeyEncryptedSession, length);
		byte[] header = new byte[10]
		{
			(byte)version,
			0,
			0,
			0,
			0,
			0,
			0,
			0,
			0,
			(byte)algorithm
		};
		ByteConverter2.bujj(keyId, header, 1);
		writer.yza(header);
		byte[][] body = sessionKeyParts;
		foreach (byte[] part in body)
		{
			writer.Write(part, 0, part.Length);
		}
	}
}
