/*
 * A CipherBase4 that accepts only length 1 and produces one Decoder per operation. OpenFrom sets a
 * signer and ApplyLoadSourceUnsupported sets a processor from key 0 of the options. SaveToStream
 * then uses the processor and ExportStream the signer, and GetInfo hands the stored Decoder out
 * once.
 */
using System;
using System.IO;

internal sealed class ContentHandler : CipherBase4
{
	protected IMessageSigner dataReader;

	protected CipherProcessor header;

	protected Decoder result;

	public ContentHandler(int length)
		: base(ValidateLength(length))
	{
	}

	private static int ValidateLength(int length)
	{
		// Any length other than 1 throws before the base constructor runs.
		if (length == 1)
		{
			return length;
		}
		throw new ArgumentException(StringTable.GetString(-301648005), StringTable.GetString(-301658958));
	}

	public override void Open()
	{
		throw new ShortCodeException(80);
	}

	public override void OpenFrom(ISourceAdapter source)
	{
		dataReader = BinaryHelper3.CreateSigner(source);
	}

	public override void ApplyLoadSourceUnsupported(EncryptionOptions options)
	{
		header = options.GetKey(0).CreateProcessor(3);
	}

	public override short[] GetRecordIds()
	{
		return new short[3] { 1, 2, 64 };
	}

	public override void SaveTo(ISourceAdapter source)
	{
		BinaryHelper3.Release(source);
	}

	public override void SaveToStream(Stream stream)
	{
		result = BinaryHelper3.Process(Algorithm, header, stream);
	}

	public override void ExportStream(Stream stream)
	{
		byte[] data = BinaryHelper3.Process(Algorithm, stream);
		// The stream is first processed into bytes, which the signer set by OpenFrom then signs.
		result = dataReader.Sign(new ViewAdapter(Algorithm), data);
	}

	public override Decoder GetInfo()
	{
		// Clears result, so a second call returns null until another save or export.
		Decoder decoder = result;
		result = null;
		return decoder;
	}
}
