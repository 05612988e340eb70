/*
 * Cipher record limited to type 17 or 19 that pairs an id with a content blob. Serialize writes
 * the id, the blob and the package header into one buffer; LoadData reads the id and the remaining
 * bytes through a CipherStream, calls Decrypt with the certificate from LoadSignature, and stores
 * the bytes through WriteBytes. LoadHeader must come before Serialize, and LoadSignature before
 * LoadData.
 */
using System;
using System.IO;

internal sealed class EncodedDataRecord : CipherBase4
{
	protected IdBox id;

	protected ICipherStream PackageHeader;

	protected CertificateSource certificateSource;

	protected Content content;

	public EncodedDataRecord(int type) : this(type, null)
	{
	}

	public EncodedDataRecord(int type, IdBox identifier) : base(ValidateType(type))
	{
		id = identifier;
	}

	private static int ValidateType(int type)
	{
		if (type == 17 || type == 19)
		{
			return type;
		}
		// This runs as the base constructor argument, so a bad type fails before construction.
		throw new ArgumentException(StringTable.GetString(-301648005), StringTable.GetString(-301648741));
	}

	public override void LoadUnsupported()
	{
		throw new ShortCodeException(80);
	}

	public override void LoadHeader(ISourceAdapter source)
	{
		PackageHeader = BinaryHelper3.ReadCipher(source);
	}

	public override void LoadSignature(EncryptionOptions options)
	{
		certificateSource = options.GetCertificate(0);
	}

	public override bool IsSupported()
	{
		return true;
	}

	public override byte[] Serialize()
	{
		OutputBuffer val = new OutputBuffer();
		IdCodec.Write(id, val);
		// Content is created from id before WriteTo, which reads its blob.
		content = Services.GetContentFactory().Create(id).GetContent();
		WriteTo(val);
		BinaryHelper3.WriteHeader(Services, PackageHeader, val);
		return val.ToArray();
	}

	public override void LoadData(Stream input)
	{
		OutputBuffer buffer = new OutputBuffer();
		Stream val = new CipherStream(input, buffer);
		id = IdCodec.Read(Services, val);
		byte[] array = BinaryHelper3.ReadAll(val, 1);
		BinaryHelper3.Decrypt(Services, input, certificateSource, buffer);
		content = Services.GetContentFactory().Create(id).GetContent();
		WriteBytes(array);
	}

	public override short[] GetVersionSignature()
	{
		return new short[3] { 2, 64, 1 };
	}

	public override void ReadHeader(ISourceAdapter source)
	{
		BinaryHelper3.ReadCipher(source);
	}

	public override void ReadData(Stream input)
	{
		WriteTo(input);
	}

	public override void ReadBlock(Stream input)
	{
		WriteBytes(BinaryHelper3.ReadAll(input, 1));
	}

	public override Decoder GetPayload()
	{
		return content.Encoder();
	}

	protected void WriteTo(Stream output)
	{
		BinaryHelper3.WriteBytes(content.GetBlob(), output);
	}

	protected void WriteBytes(byte[] data)
	{
		byte[] val = id.GetId();
		// Uses both id and content, so Serialize or LoadData must have set them first.
		IdCodec.Apply(val, data);
		content.SetBlob(data);
	}
}
