/*
 * Pairs a tag with a non-null payload and rejects any tag that BinaryHelper3.bhly refuses. WriteTo
 * emits the tag and then the payload through BinaryHelper3, and ReadFrom reads them back in that
 * same order after checking the context.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Permissions;

internal sealed class TaggedPayload
{
	private readonly int tag;

	private readonly byte[] payload;

	public TaggedPayload(int tag, byte[] payload)
	{
		if (!BinaryHelper3.bhly(tag))
		{
			throw new ArgumentException("opcode=");
		}
		if (payload == null)
		{
			throw new ArgumentNullException("data=null");
		}
		this.tag = tag;
		this.payload = payload;
	}

	public int Tag()
	{
		return tag;
	}

	public byte[] Payload()
	{
		return payload;
	}

	public void WriteTo(Stream stream)
	{
		BinaryHelper3.bhlv(tag, stream);
		BinaryHelper3.bhlv(payload, stream);
	}

	public static TaggedPayload ReadFrom(ReadContext context, Stream stream)
	{
		if (!BinaryHelper3.bhly(context))
		{
			throw new InvalidOperationException();
		}
		int tag = BinaryHelper3.bhlv(stream);
		byte[] payload = BinaryHelper3.bhma(stream);
		return new TaggedPayload(tag, payload);
	}
}
