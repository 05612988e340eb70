using System;
using System.IO;
using System.Runtime.CompilerServices;

#nullable disable

internal sealed class StreamCodec : IStreamFilter2
{
	[SpecialName]
	public ObjectKind3 CreateContext()
	{
		return ObjectKind3.Jpeg;
	}

	public void Transform(Stream source, Stream destination, int format, params object[] args)
	{
		// Both streams are rewound first, so they must be seekable, and output always overwrites
		// from the start.
		source.Seek(0L, SeekOrigin.Begin);
		destination.Seek(0L, SeekOrigin.Begin);
		_ = Environment.OSVersion;
		JpegDecodeStream decoder = new JpegDecodeStream(source);
		int endMarker = -1;
		decoder.DecodeImage();
		int value;
		// The end marker itself is written before the loop stops, so the destination ends with one
		// byte cast from -1.
		do
		{
			value = decoder.NextOutputByte();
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
