/*
 * Wraps a header or an object reference in a container whose mode must be 3 or 5. Open(Stream)
 * reads a reference and a blob through a CipherStream, and ToBytes writes the reference, blob and
 * cipher stream into one buffer. Other members rely on stored state: certificates from
 * Open(EncryptionOptions), cipherStream from Open(ISourceAdapter), and content, which WriteTo,
 * ReadFrom and GetTrailer dereference.
 */
using System;
using Aspose.Cells;

internal sealed class CryptoContainer : CipherBase4
{
	protected Header5 header;

	protected ObjectReference reference;

	protected ICipherStream cipherStream;

	protected CertificateSource certificates;

	protected Content content;

	public override bool CanRead()
	{
		return true;
	}

	public CryptoContainer(int mode, Header5 header)
		: this(mode, header, null)
	{
	}

	public CryptoContainer(int mode, ObjectReference reference)
		: this(mode, null, reference)
	{
	}

	private CryptoContainer(int mode, Header5 header, ObjectReference reference)
		: base(ValidateMode(mode))
	{
		this.header = header;
		this.reference = reference;
	}

	private static int ValidateMode(int mode)
	{
		if (mode != 3 && mode != 5)
		{
			throw new ArgumentException(StringTable.xjd(-301648005), StringTable.xjd(-301648060));
		}
		return mode;
	}

	public override void Open()
	{
		// The parameterless overload always throws ShortCodeException with code 80.
		throw new ShortCodeException((short)80);
	}

	public override void Open(ISourceAdapter source)
	{
		cipherStream = BinaryHelper3.bhlw(source);
	}

	public override void Open(EncryptionOptions options)
	{
		certificates = options.bbxf(0);
	}

	public override byte[] ToBytes()
	{
		fiz buffer = new fiz();
		gcv.baxh(reference, buffer);
		content = asma.mub().lmm(reference).anhg();
		BinaryHelper3.bhlv(content.GetBlob(), buffer);
		BinaryHelper3.bhlu(asma, cipherStream, buffer);
		return buffer.ToArray();
	}

	public override void Open(System.IO.Stream stream)
	{
		fiz buffer = new fiz();
		System.IO.Stream decrypting = new CipherStream(stream, buffer);
		// The reference is read from the decrypting wrapper, while bhlu afterwards gets the raw
		// stream together with the same buffer.
		reference = gcv.baxh(asma, header, decrypting);
		byte[] blob = BinaryHelper3.bhlv(decrypting, 1);
		BinaryHelper3.bhlu(asma, stream, certificates, buffer);
		content = asma.mub().lmm(reference).anhg();
		content.SetBlob(blob);
	}

	public override short[] GetFlags()
	{
		return new short[3] { 2, 64, 1 };
	}

	public override void WriteTo(ISourceAdapter source)
	{
		BinaryHelper3.bhlw(source);
	}

	public override void WriteTo(System.IO.Stream stream)
	{
		BinaryHelper3.bhlv(content.GetBlob(), stream);
	}

	public override void ReadFrom(System.IO.Stream stream)
	{
		content.SetBlob(BinaryHelper3.bhlv(stream, 1));
	}

	public override Decoder GetTrailer()
	{
		return content.Encoder();
	}
}
