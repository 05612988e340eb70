/*
 * Pairs a required certificate with an optional descriptor and encodes them as an ASN.1 sequence.
 * The pair can be built from the two parts directly or parsed back from a sequence element.
 */
using System;

internal sealed class KeyPair2
{
	private readonly TbsCertificate primaryKey;
	private readonly ResourceDescriptor secondaryKey;
	public KeyPair2(TbsCertificate certificate, ResourceDescriptor descriptor)
	{
		if (certificate == null)
		{
			// The certificate is required; a null descriptor is allowed and means the second part
			// is left out.
			throw new ArgumentMissingException(StringDecoder2.GetString(1581077979));
		}
		primaryKey = certificate;
		secondaryKey = descriptor;
	}
	public KeyPair2(AsnElement element)
	{
		primaryKey = new TbsCertificate(element[0]);
		// A second child is read only when the element has exactly two children; otherwise
		// secondaryKey stays null.
		if (element.GetChildCount() == 2L)
		{
			secondaryKey = new ResourceDescriptor(element[1]);
		}
	}
	public TbsCertificate PrimaryKey()
	{
		return primaryKey;
	}
	public ResourceDescriptor SecondaryKey()
	{
		return secondaryKey;
	}
	public AsnElement ToSequence()
	{
		AsnElement npd = new AsnElement(Asn1Tag.Sequence);
		npd.AddChild(primaryKey.ToAsn1());
		if (secondaryKey != null)
		{
			npd.AddChild(secondaryKey.GetSecondary());
		}
		return npd;
	}
	public byte[] ToBytes()
	{
		// Concatenates the encoded parts into one buffer that becomes the sequence content. With a
		// 10-byte certificate and a 6-byte descriptor, the content is 16 bytes.
		int num = 0;
		byte[] array = primaryKey.ToAsn1().GetEncodedBytes();
		num += array.Length;
		if (secondaryKey != null)
		{
			num += secondaryKey.GetSecondary().GetEncodedBytes().Length;
		}
		int num2 = 0;
		byte[] array2 = new byte[num];
		array.CopyTo(array2, num2);
		num2 += array.Length;
		if (secondaryKey != null)
		{
			secondaryKey.GetSecondary().GetEncodedBytes().CopyTo(array2, num2);
		}
		AsnElement npd = new AsnElement(Asn1Tag.Sequence, array2);
		return npd.GetEncodedBytes();
	}
}
