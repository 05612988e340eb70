using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal sealed class CertificateData
{
	private readonly ShapeQuad _issuerName;

	private readonly VersionedPayload _serialNumber;

	private readonly Asn1Node _content;

	private readonly Asn1Node _optionalNode;

	private readonly X509ExtensionCollection _customExtensions;

	/// <summary>
	/// Expects at least three children. With five or more, the fourth is kept as the optional node
	/// and the fifth's octet string becomes the only extension. With exactly four, a fourth tagged
	/// 0 is kept as the optional node, and any other fourth is read as its extensions, each from
	/// its nested identifier and value.
	/// </summary>
	public CertificateData(Asn1Node node)
	{
		_issuerName = new ShapeQuad(node[0]);
		_serialNumber = new VersionedPayload(node[1]);
		_content = node[2];
		if (node.GetSubVariantsCount() > 4)
		{
			_optionalNode = node[3];
			_customExtensions = new X509ExtensionCollection();
			_customExtensions.Add(new X509Extension(new AsnEncodedData(node[4].GetAsOctetString()), false));
		}
		else if (node.GetSubVariantsCount() > 3)
		{
			if (node[3].GetTagNumber() == 0)
			{
				_optionalNode = node[3];
				return;
			}
			_customExtensions = new X509ExtensionCollection();
			for (int i = 0; i < node[3][0].GetSubVariantsCount(); i++)
			{
				_customExtensions.Add(new X509Extension(new AsnEncodedData(node[3][0][i][0].GetObjectIdentifier(), node[3][0][i][1].GetAsOctetString()), false));
			}
		}
	}

	public ShapeQuad GetIssuerName()
	{
		return _issuerName;
	}

	public VersionedPayload GetSerialNumber()
	{
		return _serialNumber;
	}

	public X509ExtensionCollection GetExtensions()
	{
		return _customExtensions;
	}

	/// <summary>
	/// Children are written back in read order; the extension sequence is added only when it holds
	/// at least one extension.
	/// </summary>
	public Asn1Node Encode()
	{
		Asn1Node variant = new Asn1Node(Asn1Tag.Sequence);
		variant.AddSubVariant(_issuerName.ToPou());
		variant.AddSubVariant(_serialNumber.GetPayload());
		variant.AddSubVariant(_content);
		if (_optionalNode != null)
		{
			variant.AddSubVariant(_optionalNode);
		}
		if (_customExtensions != null)
		{
			Asn1Node variant2 = new Asn1Node(Asn1Tag.Sequence);
			foreach (X509Extension customExtension in _customExtensions)
			{
				variant2.AddSubVariant(new Asn1Node(customExtension.RawData));
			}
			if (variant2.GetSubVariantsCount() > 0)
			{
				variant.AddSubVariant(variant2);
			}
		}
		return variant;
	}

	/// <summary>
	/// Versions 0 and 1 map to known key values; any other version gives an unsupported value
	/// instead of throwing.
	/// </summary>
	public PublicKeyValue CreatePublicKey()
	{
		switch (GetSerialNumber().GetVersion())
		{
		case 0:
			return new DefaultKeyValue();
		case 1:
			return new EncodedKeyValue(new KeyPayloadReader(GetSerialNumber().GetPayload()));
		default:
			return new UnsupportedKeyValue();
		}
	}
}
