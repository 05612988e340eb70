/*
 * Precomputes six encoded parameter blocks, one per SHA-256, SHA-384 and SHA-512 digest in two
 * forms, and uses them to check whether a cipher descriptor's encoded parent matches a signature
 * kind. Each block is a BorderSpec built from a digest wrapper, a ChartKey009 wrapper around that
 * digest, a KeyLength integer and BorderSpec.DefaultGap, then encoded with one fixed string-table
 * format. The remaining predicates only test the cipher's object identifier.
 */
using System;
using System.IO;

internal abstract class CryptoPolicy
{
	/// <summary>
	/// Each pair of fields differs only in whether the digest wrapper got
	/// ByteBufferFactory.Instance as its second argument, and MatchesSignature accepts either form.
	/// </summary>
	private static readonly byte[] sha256Encoding;

	private static readonly byte[] sha384Encoding;

	private static readonly byte[] sha512Encoding;

	private static readonly byte[] sha256EncodingWithParams;

	private static readonly byte[] sha384EncodingWithParams;

	private static readonly byte[] sha512EncodingWithParams;

	static CryptoPolicy()
	{
		FunctionWrapper euq = new FunctionWrapper(BinaryKeyProvider.Sha256);
		FunctionWrapper euq2 = new FunctionWrapper(BinaryKeyProvider.Sha384);
		FunctionWrapper euq3 = new FunctionWrapper(BinaryKeyProvider.Sha512);
		FunctionWrapper euq4 = new FunctionWrapper(BinaryKeyProvider.Sha256, ByteBufferFactory.Instance);
		FunctionWrapper euq5 = new FunctionWrapper(BinaryKeyProvider.Sha384, ByteBufferFactory.Instance);
		FunctionWrapper euq6 = new FunctionWrapper(BinaryKeyProvider.Sha512, ByteBufferFactory.Instance);
		// KeyLength indexes 4, 5 and 6 pair with SHA-256, SHA-384 and SHA-512 in that order, and
		// every spec shares DefaultGap.
		Asn1Integer gqo = Asn1Integer.Create(KeyLength.Get(4));
		Asn1Integer gqo2 = Asn1Integer.Create(KeyLength.Get(5));
		Asn1Integer gqo3 = Asn1Integer.Create(KeyLength.Get(6));
		Asn1Integer emn = BorderSpec.DefaultGap;
		FunctionWrapper euq7 = new FunctionWrapper(ChartRecordKeys.ChartKey009, euq);
		FunctionWrapper euq8 = new FunctionWrapper(ChartRecordKeys.ChartKey009, euq2);
		FunctionWrapper euq9 = new FunctionWrapper(ChartRecordKeys.ChartKey009, euq3);
		FunctionWrapper euq10 = new FunctionWrapper(ChartRecordKeys.ChartKey009, euq4);
		FunctionWrapper euq11 = new FunctionWrapper(ChartRecordKeys.ChartKey009, euq5);
		FunctionWrapper euq12 = new FunctionWrapper(ChartRecordKeys.ChartKey009, euq6);
		try
		{
			sha256Encoding = new BorderSpec(euq, euq7, gqo, emn).ToBytesOf(StringTable.GetString(-301979465));
			sha384Encoding = new BorderSpec(euq2, euq8, gqo2, emn).ToBytesOf(StringTable.GetString(-301979465));
			sha512Encoding = new BorderSpec(euq3, euq9, gqo3, emn).ToBytesOf(StringTable.GetString(-301979465));
			sha256EncodingWithParams = new BorderSpec(euq4, euq10, gqo, emn).ToBytesOf(StringTable.GetString(-301979465));
			sha384EncodingWithParams = new BorderSpec(euq5, euq11, gqo2, emn).ToBytesOf(StringTable.GetString(-301979465));
			sha512EncodingWithParams = new BorderSpec(euq6, euq12, gqo3, emn).ToBytesOf(StringTable.GetString(-301979465));
		}
		catch (IOException ex)
		{
			// Only the message is kept; thrown from a static constructor, it is wrapped in a
			// TypeInitializationException and the type stays unusable afterwards.
			throw new InvalidOperationException(ex.Message);
		}
	}

	/// <summary>
	/// True for either ChartKey002 or CipherFamily.Pss; IsRsaCipher accepts only the first.
	/// </summary>
	public static bool IsSupportedCipher(FunctionWrapper cipher)
	{
		ObjectIdentifier exa = cipher.GetExpression();
		return ChartRecordKeys.ChartKey002.IsSameAs(exa) || CipherFamily.Pss.IsSameAs(exa);
	}

	/// <summary>
	/// Kinds outside 9 to 11 always give false; a missing parent, or one that is ByteBufferFactory,
	/// matches any kind in that range without comparing bytes.
	/// </summary>
	public static bool MatchesSignature(short kind, FunctionWrapper cipher)
	{
		ObjectIdentifier exa = cipher.GetExpression();
		if (!ChartRecordKeys.ChartKey011.IsSameAs(exa))
		{
			return false;
		}
		WritableContent fvi = cipher.GetParent();
		if ((object)fvi == null || (object)(fvi as ByteBufferFactory) != null)
		{
			if (kind >= 9 && kind <= 11)
			{
				return true;
			}
			return false;
		}
		byte[] array;
		try
		{
			// Any failure while encoding the parent counts as no match rather than propagating.
			array = fvi.Open().ToBytesOf(StringTable.GetString(-301979465));
		}
		catch (Exception)
		{
			return false;
		}
		byte[] array2;
		byte[] array3;
		switch (kind)
		{
		default:
			return false;
		case 9:
			array2 = sha256Encoding;
			array3 = sha256EncodingWithParams;
			break;
		case 10:
			array2 = sha384Encoding;
			array3 = sha384EncodingWithParams;
			break;
		case 11:
			array2 = sha512Encoding;
			array3 = sha512EncodingWithParams;
			break;
		}
		if (ArrayCopier.AreEqual(array2, array))
		{
			return true;
		}
		return ArrayCopier.AreEqual(array3, array);
	}

	public static bool IsRsaCipher(FunctionWrapper cipher)
	{
		ObjectIdentifier exa = cipher.GetExpression();
		return ChartRecordKeys.ChartKey002.IsSameAs(exa);
	}
}
