/// <summary>
/// Collects a CA flag and X.509 extensions, then builds a CertificateRequest around a DigestInfo
/// made from a hash algorithm OID and digest bytes. Set the flag and add extensions before calling
/// CreateRequest, because it passes the current field values to CertificateBuilder.
/// </summary>
internal sealed class CertificateExtensionBuilder
{
	private readonly AsnElement subject;
	private AsnElement caFlag;
	private readonly System.Security.Cryptography.X509Certificates.X509ExtensionCollection extensions = new System.Security.Cryptography.X509Certificates.X509ExtensionCollection();

	internal void SetCaFlag(bool isCa)
	{
		// DER encodes BOOLEAN true as the single byte 0xFF and false as 0x00.
		byte b1 = isCa ? (byte)255 : (byte)0;
		this.caFlag = new AsnElement(Asn1Tag.Boolean, new byte[] { b1 });
	}

	internal void AddExtension(string oid, bool critical, AsnElement value)
	{
		AddExtension(oid, critical, value.GetEncodedBytes());
	}

	internal void AddExtension(string oid, bool critical, byte[] value)
	{
		this.extensions.Add(new System.Security.Cryptography.X509Certificates.X509Extension(oid, value, critical));
	}

	internal CertificateRequest CreateRequest(string oid, byte[] digest, byte[] serial)
	{
		if (oid == null)
		{
			throw new ErrorCodeException(StringDecoder2.GetString(1581078153));
		}
		DigestInfo digestInfo = new DigestInfo(new AsnElement(new AsnElement(Asn1Tag.ObjectIdentifier, AsnEncoding.EncodeObjectIdentifier(oid))), digest);

		// A null serial is passed on as a null element rather than as an empty INTEGER.
		AsnElement serialElement = ((serial == null) ? null : new AsnElement(Asn1Tag.Integer, serial));

		return new CertificateRequest(new CertificateBuilder(digestInfo, this.subject, serialElement, this.caFlag, this.extensions));
	}

	internal CertificateRequest CreateRequest(string oid, byte[] digest, BindingResult serial)
	{
		return CreateRequest(oid, digest, serial.GetBytes());
	}
}
