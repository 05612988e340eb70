/*
 * Presents one channel of a CompositeImageSource as encoder input. The constructor copies the
 * source's size, then hands InitializeBuffer a BufferView over that same source and channel;
 * reading from a stream is refused.
 */
using System;
using System.IO;

internal sealed class ImageBufferAdapter : ImageEncoderBase
{
	private CompositeImageSource source;
	private int channelIndex;
	private int height;
	private int width;
	private int stride;

	public ImageBufferAdapter(CompositeImageSource source, int channelIndex)
	{
		this.source = source;
		this.channelIndex = channelIndex;
		// Width and height are taken from the source's Width and Height, so the adapter's
		// dimensions match the source.
		width = source.Width;
		height = source.Height;
		InitializeBuffer(new BufferView(this.source, this.channelIndex));
	}

	public int GetChannelIndex()
	{
		return channelIndex;
	}

	public ImageDirectory GetPalette()
	{
		return source.GetDirectory();
	}

	public override int Height
	{
		get { return height; }
	}

	public override int Width
	{
		get { return width; }
	}

	public override int Stride
	{
		get { return stride; }
	}

	/// <summary>
	/// Height comes first in the parameters, then width; this replaces the size copied from the
	/// source.
	/// </summary>
	protected override void SetDimensions(int height, int width)
	{
		this.height = height;
		this.width = width;
	}

	/// <summary>
	/// Data arrives only through the source, so stream loading is not offered.
	/// </summary>
	protected override void LoadFromStream(Stream stream)
	{
		throw new NotSupportedException(StringTable.GetString(-75432262));
	}
}
