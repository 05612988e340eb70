/*
 * Blends a masked layer into a 32-bit-per-pixel bitmap one row at a time. BlendRows walks every
 * pixel in a rectangle, taking the target row and the matching mask row from their BitmapData. It
 * hands each pixel to BlendPixel, which rewrites the target bytes and may zero the pixel's local
 * alpha. Pixels whose alpha stays nonzero are passed on to the base-class helpers, and each row
 * ends with a call to engt that says whether any of its pixels did so.
 */
using System;
using System.Drawing.Imaging;

internal sealed class ImageBlendFilter : BlendFilterBase
{
	/// <summary>
	/// Mask bitmap read row by row alongside the target; each pixel uses the same 4-byte offset as
	/// the target pixel.
	/// </summary>
	protected BitmapData maskData;

	protected bool hasClipMask;

	protected bool clipMaskOpaque;

	protected ImageTools.ImageLayer layer;

	/// <summary>
	/// Both bounds are inclusive, so rows run 0..bottom-top and columns 0..right-left relative to
	/// the rectangle; for example, left=10 and right=12 visit three pixels at byte offsets 0, 4 and
	/// 8.
	/// </summary>
	public override void BlendRows(int top, int bottom, int left, int right)
	{
		for (int i = 0; i <= bottom - top; i++)
		{
			Span<byte> span = ImageTools.basu(engp, i);
			Span<byte> span2 = ImageTools.basu(maskData, i);
			// Becomes true once any pixel in this row keeps a nonzero alpha, and is reported
			// through engt after the row.
			bool flag = false;
			for (int j = 0; j <= right - left; j++)
			{
				int num = j * 4;
				// Byte 3 of each 4-byte pixel is alpha; BlendPixel may set this local copy to 0 so
				// the pixel is skipped below.
				byte alpha = span[num + 3];
				BlendPixel(ref alpha, num, span, span2);
				if (alpha != 0)
				{
					flag = true;
					enha(j, i, out ImageTools.LayerInfo layerInfo, out bool layerFlag);
					layerInfo.bawa(i);
					engu(num, layerInfo, layerFlag, num, span);
					engs(num, i);
				}
			}
			engt(flag, i);
		}
	}

	/// <summary>
	/// Only a zero mask alpha changes the caller's alpha, and it does so without writing the
	/// target; the other paths write target bytes but leave the local alpha at its original nonzero
	/// value.
	/// </summary>
	protected void BlendPixel(ref byte alpha, int offset, Span<byte> target, Span<byte> mask)
	{
		if (alpha == 0)
		{
			return;
		}
		if (mask[offset + 3] == 0)
		{
			alpha = 0;
			return;
		}
		if (this.hasClipMask)
		{
			// With an opaque clip mask the target alpha is forced to 255 and the mask's colour
			// bytes are ignored.
			if (this.clipMaskOpaque)
			{
				target[offset + 3] = byte.MaxValue;
				return;
			}
			byte maskAlpha = BlendFilterBase.engx(mask[offset], alpha);
			byte factor = ImageTools.bato(this.layer.bawz, mask, offset, maskAlpha, alpha);
			// All four bytes, colour and alpha, are scaled by the same factor from bato.
			for (int i = 0; i < 4; i++)
			{
				target[offset + i] = BlendFilterBase.engx(target[offset + i], factor);
			}
		}
		else
		{
			// Without a clip mask only the target alpha byte is replaced, using the mask's first
			// byte combined with the pixel's alpha.
			byte blended = BlendFilterBase.engx(mask[offset], alpha);
			target[offset + 3] = blended;
		}
	}

	public ImageBlendFilter(ImageTools.ImageData imageData, ImageTools.LayerInfo layerInfo, ImageTools.LayerInfo[] layerInfos, bool flag, int index, BitmapData bitmapData, BitmapData maskBitmap, ImageTools.ImageLayer imageLayer)
		: base(imageData, layerInfo, layerInfos, flag, index, bitmapData)
	{
		maskData = maskBitmap;
		this.layer = imageLayer;
		this.hasClipMask = imageLayer.bawz.bavk() != null;
		// The && short-circuit means baws is only called when bavk returned a non-null value.
		this.clipMaskOpaque = this.hasClipMask && imageLayer.bawz.bavk().baws();
	}
}
