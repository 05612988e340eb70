/*
 * Reads and writes a key entry made of an encoded object reference followed by a parameter blob,
 * and accepts only selector 11. The header constructor serves ReadFrom, which parses the reference
 * using that header; the node constructor serves GetEncoded. Both paths resolve keyParameters
 * through asma from the reference. WriteTo, ReadRaw and GetParameters therefore need one of them
 * to run first, or keyParameters is still null. Unsupported operations throw ShortCodeException
 * with code 80 or 10.
 */
using System;
using System.IO;

internal sealed class KeyEncodingWrapper : CipherBase4
{
	protected Header5 header;

	protected ObjectReference encodedKey;

	protected Content keyParameters;

	public KeyEncodingWrapper(int selector, Header5 state) : this(selector, state, null)
	{
	}

	public KeyEncodingWrapper(int selector, ObjectReference node) : this(selector, null, node)
	{
	}

	private KeyEncodingWrapper(int selector, Header5 paper, ObjectReference node) : base(ValidateSelector(selector))
	{
		header = paper;
		encodedKey = node;
	}

	/// <summary>
	/// Runs as the base constructor's argument, so any selector other than 11 throws
	/// ArgumentException before any field is set.
	/// </summary>
	private static int ValidateSelector(int selector)
	{
		if (selector == 11)
		{
			return selector;
		}
		throw new ArgumentException("a selected item is excess the protocol", "tag_selector");
	}

	public override void ClearKey()
	{
	}

	public override void ThrowUnsupportedAttribute(ISourceAdapter adapter)
	{
		throw new ShortCodeException((short)80);
	}

	public override void ThrowUnsupportedBlock(EncryptionOptions options)
	{
		throw new ShortCodeException((short)10);
	}

	public override bool IsReadOnly
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Writes the reference, then resolves keyParameters from it and appends its blob, so the
	/// output holds both parts in that order.
	/// </summary>
	public override byte[] GetEncoded()
	{
		MemoryStream memoryStream = new MemoryStream();
		gcv.baxh(encodedKey, memoryStream);
		keyParameters = asma.mub().lmm(encodedKey).anhg();
		BinaryHelper3.bhlv(keyParameters.GetBlob(), memoryStream);
		return memoryStream.ToArray();
	}

	/// <summary>
	/// Mirrors GetEncoded: the reference is read first, then the blob, which is stored into the
	/// parameters resolved from that reference.
	/// </summary>
	public override void ReadFrom(Stream stream)
	{
		encodedKey = gcv.baxh(asma, header, stream);
		byte[] packedByte = BinaryHelper3.bhlv(stream, 1);
		keyParameters = asma.mub().lmm(encodedKey).anhg();
		keyParameters.SetBlob(packedByte);
	}

	public override short[] GetEncodingTypes()
	{
		return null;
	}

	public override void ThrowUnsupportedWrite(ISourceAdapter adapter)
	{
		throw new ShortCodeException((short)80);
	}

	public override void WriteTo(Stream stream)
	{
		BinaryHelper3.bhlv(keyParameters.GetBlob(), stream);
	}

	public override void ThrowUnsupportedBlockWrite(EncryptionOptions options)
	{
		throw new ShortCodeException((short)10);
	}

	/// <summary>
	/// Replaces only the blob of the current keyParameters and leaves encodedKey as it is.
	/// </summary>
	public override void ReadRaw(Stream stream)
	{
		keyParameters.SetBlob(BinaryHelper3.bhlv(stream, 1));
	}

	public override Decoder GetParameters()
	{
		return keyParameters.Encoder();
	}
}
