/*
 * Writes a WebP image into a container at the stream's current position. Callers run WriteHeader,
 * then WritePixels, then FinalizeSize. The header picks the encoding type that WritePixels
 * switches on, and FinalizeSize patches the size field once all data is written. The BinaryWriter
 * and the encoders share one stream, so a position set here moves all of them.
 */
using System;
using System.IO;
using Aspose.Html.Drawing.WebP.Internal.Codec.Enums;

internal sealed class WebPContainerWriter
{
	private readonly Stream stream;

	private readonly BinaryWriter writer;

	private readonly long startPosition;

	private WebPImageInfo imageInfo;

	public WebPContainerWriter(Stream stream, WebPImageInfo webp)
	{
		this.stream = stream;
		startPosition = stream.Position;
		writer = new BinaryWriter(this.stream);
		SetImageInfo(webp);
	}

	internal WebPImageInfo GetImageInfo()
	{
		return imageInfo;
	}

	internal void SetImageInfo(WebPImageInfo info)
	{
		imageInfo = info;
	}

	public void WriteHeader()
	{
		if (GetImageInfo().IsLossless())
		{
			GetImageInfo().SetVp8Type(Vp8Type.Lossless);
		}
		else
		{
			GetImageInfo().SetVp8Type(Vp8Type.Lossy);
		}
		// Animation or an ICC profile needs the extended layout, which overrides the lossy or
		// lossless choice.
		if (GetImageInfo().IsAnimated() || GetImageInfo().HasIccProfile())
		{
			GetImageInfo().SetVp8Type(Vp8Type.Extended);
		}
		stream.Position = startPosition;
		writer.Write(1179011410);
		// A zero size placeholder, which FinalizeSize overwrites.
		writer.Write(PixelMath.SwapBytes(0));
		writer.Write(1346520407);
		if (GetImageInfo().GetVp8Type() == Vp8Type.Extended)
		{
			writer.Write(PixelMath.SwapBytes((int)GetImageInfo().GetVp8Type()));
			// The chunk size of 10 matches what WriteExtendedHeader writes: one flag byte, three
			// zero bytes and two three-byte dimensions.
			writer.Write(10);
			WriteExtendedHeader();
			WriteIccProfile();
			// A still image is set back to Lossless or Lossy so WritePixels encodes one frame;
			// only an animation keeps Extended and is written as frames.
			if (GetImageInfo().IsAnimated())
			{
				WebPAnimationWriter animationWriter = new WebPAnimationWriter(stream);
				animationWriter.WriteAnimationHeader(GetImageInfo());
			}
			else if (GetImageInfo().IsLossless())
			{
				GetImageInfo().SetVp8Type(Vp8Type.Lossless);
			}
			else
			{
				GetImageInfo().SetVp8Type(Vp8Type.Lossy);
			}
		}
	}

	public void WritePixels(PixelImage image)
	{
		switch (GetImageInfo().GetVp8Type())
		{
		case Vp8Type.Lossy:
		{
			using (LossyEncoder encoder = new LossyEncoder(stream, GetImageInfo().GetQuality(false)))
			{
				encoder.Encode((IIndexable)image.GetPixelBuffer(), GetImageInfo().GetWidth(), GetImageInfo().GetHeight());
			}
			break;
		}
		case Vp8Type.Lossless:
		{
			LosslessEncoderOptions options = new LosslessEncoderOptions(LosslessEncodingMode.Default)
			{
				IsLossless = true,
				Quality = GetImageInfo().GetQuality(true)
			};
			// Above ten million pixels, Method is set to 0; 4000 by 3000 is 12,000,000 pixels, so
			// it qualifies.
			if (GetImageInfo().GetHeight() * GetImageInfo().GetWidth() > 10000000)
			{
				options.Method = 0;
			}
			using (LosslessEncoder encoder = new LosslessEncoder(stream, options))
			{
				encoder.Encode(image, GetImageInfo().GetWidth(), GetImageInfo().GetHeight());
			}
			break;
		}
		case Vp8Type.Extended:
		{
			WebPAnimationWriter animationWriter = new WebPAnimationWriter(stream);
			animationWriter.WriteFrames(image, GetImageInfo());
			break;
		}
		}
	}

	public void FinalizeSize()
	{
		stream.Position = startPosition + 4;
		// The size counts the bytes after the first eight, so a container written from position 0
		// that ends at 1000 bytes records 992.
		writer.Write((int)(stream.Length - startPosition - 8));
		stream.Position = stream.Length;
	}

	private void WriteExtendedHeader()
	{
		writer.Write(new byte[1] { GetImageInfo().GetFeatureFlags() });
		writer.Write(new byte[3]);
		// Dimensions are stored minus one in the first three bytes of BitConverter output, which
		// are the low-order bytes on a little-endian machine; a width of 640 stores 639.
		byte[] bytes = BitConverter.GetBytes(GetImageInfo().GetWidth() - 1);
		writer.Write(bytes, 0, 3);
		bytes = BitConverter.GetBytes(GetImageInfo().GetHeight() - 1);
		writer.Write(bytes, 0, 3);
	}

	private void WriteIccProfile()
	{
		if (!GetImageInfo().HasIccProfile())
		{
			return;
		}
		// A profile flag with a null or empty profile writes nothing.
		if (GetImageInfo().GetIccProfile() == null || GetImageInfo().GetIccProfile().Length == 0)
		{
			return;
		}
		writer.Write(PixelMath.ToBigEndianBytes(1229144912), 0, 4);
		writer.Write(GetImageInfo().GetIccProfileLength());
		writer.Write(GetImageInfo().GetIccProfile(), 0, GetImageInfo().GetIccProfileLength());
	}
}
