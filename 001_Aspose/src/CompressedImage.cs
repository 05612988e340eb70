/*
 * Pairs a byte payload with an optional Codec so both can be read from a stream and written back
 * in the same order: the codec's own data first, then the payload.
 */
using System;
using System.IO;

internal sealed class CompressedImage
{
	private readonly Codec codec;

	private readonly byte[] data;

	public CompressedImage(Codec imageSize, byte[] fileContent)
	{
		// Only the payload is checked; a null codec is allowed.
		if (fileContent == null)
		{
			throw new ArgumentNullException(StringTable.xjd((-301650365)));
		}
		this.codec = imageSize;
		this.data = fileContent;
	}

	// 属性访问器
	public Codec GetEncoder()
	{
		return this.codec;
	}

	// 属性访问器
	public byte[] GetData()
	{
		return this.data;
	}

	public void WriteTo(Stream stream)
	{
		if (this.codec != null)
		{
			this.codec.calh(stream);
		}
		BinaryHelper3.bhlv(this.data, stream);
	}

	public static CompressedImage Create(ReadContext osType, Stream stream)
	{
		Codec imageSize = null;
		// The codec is read only when bhlx accepts the context. Otherwise it stays null and
		// WriteTo skips it.
		if (BinaryHelper3.bhlx(osType))
		{
			imageSize = Codec.cali(stream);
			if (imageSize.cali() == 0)
			{
				throw new ShortCodeException((short)47);
			}
		}
		byte[] fileContent = BinaryHelper3.bhma(stream);
		return new CompressedImage(imageSize, fileContent);
	}
}
