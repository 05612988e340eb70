/*
 * Reads and writes a record in a fixed order: header, body, checksum. Reading checks the stream
 * against CreateHeader's header and throws FormatException on a mismatch before it fills the body
 * and checksum.
 */
using System;
using System.IO;

internal sealed class ChunkRecord : cbq
{
	private long checksum;
	private zak body = new zak();

	public ChunkRecord()
	{
	}

	public zak Body()
	{
		return this.body;
	}

	public void SetBody(zak value)
	{
		this.body = value;
	}

	public long Checksum()
	{
		return this.checksum;
	}

	public void SetChecksum(long value)
	{
		this.checksum = value;
	}

	/// <summary>
	/// A new header is built on each call, so reading and writing compare against the same values.
	/// </summary>
	public static xss CreateHeader()
	{
		xss header = new xss();
		header.gejw(0);
		header.gejt(0);
		header.gejv(61460);
		header.geju(8L);
		return header;
	}

	protected override void __n01b0bb7ccdc6ec4eae0ecfe9(BinaryReader reader)
	{
		if (!xss.gejx(CreateHeader(), reader)) throw new FormatException(StringDecoder.cnxq(-1296659251));
		Body().__nec8d0b1a0ff0cd9fa0c0e9e9(reader);
		SetChecksum(fiv.bulh(reader));
	}

	protected override void __n8bbedbf8df9ca598dae7faf9(BinaryWriter writer)
	{
		// Writing replaces any body set earlier with one derived from a fresh header.
		SetBody(CreateHeader().gejy());
		Body().__n102ec957cba1eabacb4417b0(writer);
		fiv.bulk(writer, Checksum());
	}
}
