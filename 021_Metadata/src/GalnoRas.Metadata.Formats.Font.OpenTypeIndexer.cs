using System.IO;
using System.Text;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Font;
using GalnoRas.Metadata.Standards.Pkcs;

/// <summary>
/// Reads fonts from a big-endian ASCII stream and collects their digital signature data. All
/// getters return null, or false for the signature flag, until ReadFonts runs.
/// </summary>
internal sealed class FontSignatureReader : BinaryStreamBase
{
	private bool hasSignature;

	private OpenTypeDigitalSignatureFlags? signatureFlags;

	private Cms[] signatures;

	private OpenTypeFont[] fonts;

	public FontSignatureReader(Stream stream)
		: base(stream, Encoding.ASCII, ByteOrder.BigEndian)
	{
		SetHasSignature(value: false);
	}

	public bool HasSignature()
	{
		return hasSignature;
	}

	private void SetHasSignature(bool value)
	{
		hasSignature = value;
	}

	public OpenTypeDigitalSignatureFlags? GetSignatureFlags()
	{
		return signatureFlags;
	}

	private void SetSignatureFlags(OpenTypeDigitalSignatureFlags? value)
	{
		signatureFlags = value;
	}

	public Cms[] GetSignatures()
	{
		return signatures;
	}

	private void SetSignatures(Cms[] value)
	{
		signatures = value;
	}

	public OpenTypeFont[] GetFonts()
	{
		return fonts;
	}

	private void SetFonts(OpenTypeFont[] value)
	{
		fonts = value;
	}

	/// <summary>
	/// The writer gathers signature flags and signatures during parsing. HasSignature is set to
	/// true after any successful parse, even if no signatures were found.
	/// </summary>
	public void ReadFonts()
	{
		FontNameWriter writer = new FontNameWriter();
		OpenTypeFont[] store = new FontCollectionParser(((BinaryStreamBase)this).ActiveStream()).ParseFonts(writer);
		SetSignatureFlags(writer.DigitalSignatureFlags());
		SetSignatures(writer.Signatures());
		SetFonts(store);
		SetHasSignature(value: true);
	}
}
