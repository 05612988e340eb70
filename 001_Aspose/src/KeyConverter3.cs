internal sealed partial class KeyConverter3
{
	internal static BodyBlock ToPublicKeyInfo(FlagOperand c)
	{
		return ToPublicKeyInfo(EcPointEncoder.lbg(c));
	}

	/// <summary>
	/// Every BodyBlock overload ends here: FlagOperand goes through EcPointEncoder.lbg and
	/// DataSource through c.xlf().lom(). The Inner().atmq() bytes are then digested and wrapped in
	/// a BigIntegerValue.
	/// </summary>
	internal static BodyBlock ToPublicKeyInfo(ValueWrapper c)
	{
		return new BigIntegerValue(GetKeyDigest(c));
	}

	internal static BodyBlock ToPublicKeyInfo(DataSource c)
	{
		return ToPublicKeyInfo(c.xlf().lom());
	}

	private static byte[] GetKeyDigest(ValueWrapper c)
	{
		return ComputeDigest(c.Inner().atmq());
	}

	private static byte[] ComputeDigest(byte[] data)
	{
		return BinaryHelper.kyx(CoreMembers.bzrx, data);
	}

	public static KeyParameters4 ToSubjectKey(FlagOperand c)
	{
		return new KeyParameters4(ToPublicKeyInfo(c));
	}

	public static KeyParameters4 ToSubjectKey(FlagOperand c, ElementCollection3 elements, Org.BouncyCastle.Math.BigInteger value)
	{
		return new KeyParameters4(ToPublicKeyInfo(c), elements, new Asn1Integer(value));
	}

	public static KeyParameters4 ToPublicKeyInfo(ByteReader reader)
	{
		// Unlike the other overloads, the reader's bytes are wrapped through bbqz directly, with
		// no digest step.
		BodyBlock info = BigIntegerValue.bbqz(reader.bzgs());
		return new KeyParameters4(info);
	}

	public static KeyParameters4 ToPrivateKeyInfo(ValueWrapper c)
	{
		return new KeyParameters4(ToPublicKeyInfo(c));
	}

	public static KeyParameters4 ToPublicKeyInfo(ValueWrapper c, ElementCollection3 elements, Asn1Integer value)
	{
		return new KeyParameters4(ToPublicKeyInfo(c), elements, value);
	}

	public static KeyParameters4 ToPrivateKeyInfo(DataSource c)
	{
		// The key bytes come from GetKeyBytesFromIdentity, so an identity that bvjs can read
		// overrides the digest.
		BodyBlock info = GetKeyBytesFromIdentity(c);
		ElementCollection3 elements = new ElementCollection3(new ByteBuffer7(c.xlk()));
		Asn1Integer value = c.xlf().log();
		return new KeyParameters4(info, elements, value);
	}

	public static ByteReader ToEcPoint(FlagOperand c)
	{
		return new ByteReader(ToPublicKeyInfo(c));
	}

	public static ByteReader ToEcPoint(ValueWrapper c)
	{
		return new ByteReader(ToPublicKeyInfo(c));
	}

	public static ByteReader ToCompressedPoint(ValueWrapper c)
	{
		byte[] digest = GetKeyDigest(c);
		// Keeps the last 8 digest bytes, so the digest needs at least 8. The first kept byte keeps
		// its low four bits and gets high bits 0100; for example, 0xAB becomes 0x4B.
		byte[] tail = ArrayCopier.acrq(digest, digest.Length - 8, digest.Length);
		tail[0] &= 15;
		tail[0] |= 64;
		return new ByteReader(tail);
	}

	internal static BodyBlock GetKeyBytesFromIdentity(DataSource c)
	{
		// The cast throws InvalidCastException unless c also implements ISymbolTable. A null
		// reader falls back to the digest of c.
		ByteReader reader = bvjs((ISymbolTable)c);
		if (reader != null)
		{
			return BigIntegerValue.bbqz(reader.bzgs());
		}
		return ToPublicKeyInfo(c);
	}

	public static BinaryObject DecodeKeyInfo(BodyBlock c)
	{
		return BinaryObject.FromBytes(c.annh());
	}
}
