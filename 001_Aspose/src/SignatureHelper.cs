/*
 * Builds an EncryptedKeyInfo by running a container's signature bytes through an engine picked
 * from the container's issuer, and encodes integer values in one of three forms depending on their
 * kind.
 */
using System;
using System.Runtime.CompilerServices;

internal static partial class SignatureHelper
{
	private static readonly System.Collections.Generic.HashSet<ObjectIdentifier> childKeys = new System.Collections.Generic.HashSet<ObjectIdentifier>
	{
		PropertyKeys.ChildKey24,
		PropertyKeys.ChildKey25,
		PropertyKeys.ChildKey26,
		PropertyKeys.ChildKey27,
		PropertyKeys.ChildKey28
	};

	public static EncryptedKeyInfo Sign(FlagOperand operand)
	{
		return Sign(operand, (Chain)null);
	}

	public static EncryptedKeyInfo Sign(char[] password, CertificateContainer container)
	{
		return Sign(password, false, container);
	}

	public static EncryptedKeyInfo Sign(char[] password, bool flag, CertificateContainer container)
	{
		FunctionWrapper issuer = container.GetIssuer();
		// An engine that does not implement ICompressionEngine is treated like no engine, because
		// the as-cast gives null and the method throws.
		ICompressionEngine engine = SignerUtilities.GetEngine(issuer) as ICompressionEngine;
		if (engine == null)
		{
			throw new Exception(StringTable.Get(-301829202) + issuer.GetExpression()?.ToString());
		}
		CipherParameters parameters = SignerUtilities.GetParameters(issuer, password, flag);
		// Parameters come from the same issuer, password and flag, and the engine is configured
		// with false as its first argument before one Step over the signature bytes.
		engine.Configure(false, parameters);
		return EncryptedKeyInfo.FromObject(engine.Step(container.GetSignatureBytes()));
	}

	private static void WriteLittleEndian(byte[] buffer, int length, int offset, Org.BouncyCastle.Math.BigInteger value)
	{
		// Writes the lowest length bytes, least significant first, and zero-pads short values. For
		// example, 0x0102 with length 4 writes 02 01 00 00, while a longer value loses its high
		// bytes.
		byte[] array = value.ToByteArrayUnsigned();
		if (array.Length < length)
		{
			byte[] array2 = new byte[length];
			Array.Copy(array, 0, array2, array2.Length - array.Length, array.Length);
			array = array2;
		}
		for (int j = 0; j != length; j++)
		{
			buffer[offset + j] = array[array.Length - 1 - j];
		}
	}

	private static WritableContent Encode(EncodingTables2 tables)
	{
		// Plain gives the value alone, Tagged wraps the tagged value under tag 0, and any other
		// kind gives a sequence of the tagged value and then the value.
		switch (tables.GetKind())
		{
		case EncodingTables2.ValueKind.Plain:
			return new BigIntegerValue(tables.GetValue());
		case EncodingTables2.ValueKind.Tagged:
			return new TaggedObject(false, 0, new BigIntegerValue(tables.GetTaggedValue()));
		default:
			return new DerSequence(new BigIntegerValue(tables.GetTaggedValue()), new BigIntegerValue(tables.GetValue()));
		}
	}

	private static WritableContent Encode(CipherInput input)
	{
		// Same three layouts as the EncodingTables2 overload.
		switch (input.GetMode())
		{
		case CipherInput.CipherMode.Plain:
			return new BigIntegerValue(input.GetValue());
		case CipherInput.CipherMode.Tagged:
			return new TaggedObject(false, 0, new BigIntegerValue(input.GetTaggedValue()));
		default:
			return new DerSequence(new BigIntegerValue(input.GetTaggedValue()), new BigIntegerValue(input.GetValue()));
		}
	}
}
