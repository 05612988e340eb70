/*
 * SynchSafe packs an integer into four bytes of seven bits each, unpacks it again, and drops a
 * zero byte that follows 0xFF. XmpPacketStore reads the document's XMP metadata through the
 * container as UTF-8 text and parses it into a packet. Writing serializes a packet, after
 * overwriting some of its producer fields, and passes it to the container. Removal passes an empty
 * stream.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Standards.Xmp;
internal static class SynchSafe
{
	internal static byte[] Encode(int value)
	{
		byte[] array = new byte[4];
		// Only the low 28 bits are kept. For example, 200 encodes as 0, 0, 1, 0x48, because 200 =
		// 1*128 + 72.
		array[0] = (byte)((value & 0xFE00000) >> 21);
		array[1] = (byte)((value & 0x1FC000) >> 14);
		array[2] = (byte)((value & 0x3F80) >> 7);
		array[3] = (byte)(value & 0x7F);
		return array;
	}

	internal static int Decode(byte[] data)
	{
		// Each byte's top bit is ignored, so Decode(Encode(v)) returns v for any v from 0 to
		// 2^28-1.
		const int lowSevenBits = 127;
		return ((data[0] & lowSevenBits) << 21) + ((data[1] & lowSevenBits) << 14) + ((data[2] & lowSevenBits) << 7) + (data[3] & lowSevenBits);
	}

	internal static byte[] RemoveUnsynchronization(byte[] data)
	{
		List<byte> list = new List<byte>(data.Length);
		for (int i = 0; i < data.Length; i++)
		{
			list.Add(data[i]);
			// A 0xFF followed by 0x00 keeps the 0xFF and skips the 0x00, so FF 00 E0 becomes FF
			// E0. A trailing 0xFF is kept as it is.
			if (data[i] == 255 && i + 1 < data.Length && data[i + 1] == 0)
			{
				i++;
			}
		}
		return list.ToArray();
	}
}
internal sealed class XmpPacketStore : IPackageHandler
{
	private readonly DocumentContainer container;
	private static readonly System.Text.Encoding encoding = System.Text.Encoding.UTF8;
	public bool HasPacket()
	{
		return ReadPacket() != null;
	}

	public XmpPacketWrapper GetPacket()
	{
		return ReadPacket();
	}

	public void SetPacket(XmpPacketWrapper packet)
	{
		// When the packet has this package and a non-null value, that value is replaced with a
		// fixed table string before serialization.
		if (packet.ContainsPackage(StringTable.GetTagName(-510286331)) && packet.Schemes.Pdf.Producer != null)
		{
			packet.Schemes.Pdf.Producer = StringTable.GetTagName(-510286358);
		}
		if (packet.ContainsPackage(StringTable.GetTagName(-510286397)) && packet.Schemes.XmpBasic.CreatorTool != null)
		{
			packet.Schemes.XmpBasic.CreatorTool = StringTable.GetTagName(-510286358);
		}
		string xmpRepresentation = packet.GetXmpRepresentation();
		// The serialized text is UTF-8 encoded, the same encoding ReadPacket uses to decode.
		System.IO.MemoryStream metadataStream = new System.IO.MemoryStream(encoding.GetBytes(xmpRepresentation));
		container.WriteXmp(metadataStream);
	}

	public XmpPacketStore(DocumentContainer container)
	{
		this.container = container;
	}

	public bool RemoveMetadata()
	{
		// Clears metadata by handing the container Stream.Null, and only when a packet could be
		// read; otherwise returns false.
		if (HasPacket())
		{
			container.WriteXmp(System.IO.Stream.Null);
			return true;
		}
		return false;
	}

	private XmpPacketWrapper ReadPacket()
	{
		using (var stream = new System.IO.MemoryStream())
		{
			try
			{
				container.GetDocument().GetXmpMetadata(stream);
			}
			catch (NullReferenceException)
			{
				return null;
			}
			byte[] array;
			if ((array = stream.ToArray()) == null || array.Length == 0)
			{
				return null;
			}
			// Each HasPacket or GetPacket call reads and parses the document again, so no packet
			// is cached.
			XmpPacketReader reader = new XmpPacketReader(encoding.GetString(array));
			return reader.Read();
		}
	}
}
