/*
 * Writes a container header, and one framed image chunk per call, to a stream. WriteRiffHeader
 * emits a fixed tag followed by three little-endian fields. WriteImageChunk first writes a frame
 * header with length zero and then encodes the layer's pixels after it. It then seeks back to
 * rewrite the header with the real length, so the stream must support Position and seeking.
 */
using System;
using System.IO;

internal sealed class WebpContainerWriter
{
	private readonly Stream stream;

	public WebpContainerWriter(Stream output)
	{
		stream = output;
	}

	public void WriteRiffHeader(DeviceState state)
	{
		// Writes a big-endian 4-byte tag, the value 6, the state's limit in 4 bytes, and its code
		// in 2 bytes.
		stream.Write(ByteConversions.ToBytesBigEndian(1095649613), 0, 4);
		stream.Write(ByteConversions.ToBytesLittleEndian(6), 0, 4);
		stream.Write(ByteConversions.ToBytesLittleEndian(state.GetLimit()), 0, 4);
		stream.Write(ByteConversions.ToBytesLittleEndian(state.GetCode()), 0, 2);
	}

	public void WriteImageChunk(PixelLayer layer, DeviceState state)
	{
		long position = stream.Position;
		WriteFrameHeader(layer, 0);
		long dataStart = stream.Position;
		// When the state is ready, a PaletteEncoder with gptz set encodes the layer; otherwise
		// ByteSource2 writes its pixels. Either one is disposed even if encoding throws.
		if (state.IsReady())
		{
			RenderSettings9 settings = new RenderSettings9(default(AlphaMode))
			{
				gptz = true,
				gpuh = state.ResolveRatio(true)
			};
			PaletteEncoder encoder = new PaletteEncoder(stream, settings);
			try
			{
				encoder.Start(layer, layer.GetWidth(), layer.GetHeight());
			}
			finally
			{
				((IDisposable)encoder)?.Dispose();
			}
		}
		else
		{
			ByteSource2 source = new ByteSource2(stream, state.ResolveRatio(false));
			try
			{
				source.cdot((IIndexedValues)layer.GetPixels(), layer.GetWidth(), layer.GetHeight(), false);
			}
			finally
			{
				((IDisposable)source)?.Dispose();
			}
		}
		// Rewrites the header at the saved start with the number of bytes written after it, then
		// returns to the end.
		long position2 = stream.Position;
		stream.Position = position;
		WriteFrameHeader(layer, (int)(position2 - dataStart));
		stream.Position = position2;
	}

	private void WriteFrameHeader(PixelLayer layer, int dataLength)
	{
		stream.Write(ByteConversions.ToBytesBigEndian(1095650630), 0, 4);
		// The 16 counts the five 3-byte fields and the flags byte that follow; each 3-byte field
		// keeps the first three bytes of the 4-byte conversion.
		stream.Write(ByteConversions.ToBytesLittleEndian(dataLength + 16), 0, 4);
		// Offsets are stored halved, and width and height minus one, so a 100-pixel width is
		// stored as 99.
		stream.Write(ByteConversions.ToBytesLittleEndian(layer.GetOffsetX() / 2), 0, 3);
		stream.Write(ByteConversions.ToBytesLittleEndian(layer.GetOffsetY() / 2), 0, 3);
		stream.Write(ByteConversions.ToBytesLittleEndian(layer.GetWidth() - 1), 0, 3);
		stream.Write(ByteConversions.ToBytesLittleEndian(layer.GetHeight() - 1), 0, 3);
		stream.Write(ByteConversions.ToBytesLittleEndian(layer.GetAnchorX()), 0, 3);
		// Bit 0 is set when IsDirty, and bit 1 when not IsLocked, so a dirty, unlocked layer gives
		// 3.
		int flags = ((layer.IsDirty() ? 1 : 0) + (((!layer.IsLocked()) ? 1 : 0) << 1));
		stream.WriteByte((byte)flags);
	}
}
