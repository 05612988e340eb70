/*
 * Parses ASN data through the base class and pulls out two values by key. The payload drops the
 * first byte of its stored content. The trailer keeps its content unchanged.
 */
using System;

internal sealed class EmbeddedBlob2 : AsnElement
{
	private byte[] payload;

	private byte[] trailer;

	private string payloadKey = StringDecoder2.GetString(1581108129);

	private string trailerKey = StringDecoder2.GetString(1581108152);

	public EmbeddedBlob2(byte[] data)
		: base(data)
	{
		// The payload content needs at least one byte. For example, 5 content bytes leave a 4-byte
		// payload.
		int length = this[payloadKey].EncodeContent().Length - 1;
		payload = new byte[length];
		Array.Copy(this[payloadKey].EncodeContent(), 1, payload, 0, length);
		trailer = this[trailerKey].EncodeContent();
	}

	public byte[] GetPayload()
	{
		return payload;
	}

	public byte[] GetTrailer()
	{
		return trailer;
	}
}
