/*
 * Acts as a stream filter that decodes a JPEG source and copies the decoded bytes to a
 * destination; it reports itself as not reversible.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

#nullable disable

internal sealed partial class StreamCodec : IStreamFilter2
{
	[SpecialName]
	public ObjectKind3 CreateContext()
	{
		return ObjectKind3.Jpeg;
	}

	public void Transform(Stream source, Stream destination, int format, params object[] args)
	{
		// Both streams must support seeking; reading and writing start at offset 0.
		source.Seek(0L, SeekOrigin.Begin);
		destination.Seek(0L, SeekOrigin.Begin);
		_ = Environment.OSVersion;
		JpegDecodeStream decoder = new JpegDecodeStream(source);
		int endMarker = -1;
		decoder.DecodeImage();
		int value;
		// The loop stops at the end marker, which is not written to the destination.
		do
		{
			value = decoder.NextOutputByte();
			if (value != endMarker)
				destination.WriteByte((byte)value);
		}
		while (value != endMarker);
	}

	[SpecialName]
	public bool IsReversible()
	{
		return false;
	}
}
