/// <summary>
/// Decode wraps bytes in an OctetString node; Encode returns them unchanged.
/// </summary>
internal sealed class OctetStringWriter : IBinaryCodec
{
	public Asn1Node Decode(byte[] bytes)
	{
		return new Asn1Node(Asn1Tag.OctetString, bytes);
	}

	public byte[] Encode(byte[] bytes)
	{
		return bytes;
	}
}
