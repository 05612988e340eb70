/*
 * Removes page content that falls inside a rectangular region: text is cut out of text elements or
 * fragments, the overlapped part of each image placement is painted with a color, and annotations
 * centred in the region are deleted along with any matching form field. RedactPage runs these
 * steps in order: text, then images, then annotations. The image step first detaches images used
 * more than once. It then converts the rectangle into each image's pixel grid, clears the same
 * area in any attached mask, and re-encodes the edited bitmap into the image stream. Edited
 * bitmaps are kept in the page's bitmap cache, so later regions over the same image build on
 * earlier edits.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using SelneNo.FileFormats.Tiff;
using SelneNo.FileFormats.Tiff.Enums;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using Matrix = DraneZo.Matrix;
using Rectangle = DraneZo.Rectangle;

internal sealed class PageRedactor
{
	/// <summary>
	/// Reads the four values in the order lower-left X, lower-left Y, upper-right X, upper-right Y,
	/// so the array needs at least four entries.
	/// </summary>
	private static Rectangle ToRectangle(double[] coordinates)
	{
		return new Rectangle(coordinates[0], coordinates[1], coordinates[2], coordinates[3], true);
	}

	public static void RedactPageText(Page page, Rectangle region)
	{
		// Shrinks the region by one unit on every side, so text that only touches the edge is
		// kept; for example, (10,10,50,50) becomes (11,11,49,49).
		region = new Rectangle(region.LowerLeftX + 1.0, region.LowerLeftY + 1.0, region.UpperRightX - 1.0, region.UpperRightY - 1.0, true);
		ContentProcessor3 processor = new ContentProcessor3(page);
		// The elements are copied into a list first, so RemoveFromContent below runs only after
		// enumeration of the container has finished.
		List<TextElement2> elements = new List<TextElement2>();
		foreach (TextElement2 item in processor.GetTextContainer().GetElements())
		{
			elements.Add(item);
		}
		foreach (TextElement2 element in elements)
		{
			string text = element.GetContent().GetString();
			// The box over the whole string is checked first; elements that miss the region are
			// skipped without the per-character scans.
			if (ToRectangle(element.GetCharRangeBox(0, text.Length - 1, true)).IsIntersect(region))
			{
				int first = 0;
				// Grows a prefix box one character at a time until it first reaches the region,
				// which gives the first redacted index. If nothing intersects, first ends at
				// text.Length.
				do
				{
					if (ToRectangle(element.GetCharRangeBox(0, first, true)).IsIntersect(region))
					{
						break;
					}
					first++;
				}
				while (first < text.Length);
				int last = text.Length - 1;
				// Scans from the end the same way, widening a suffix box leftwards, to find the
				// last redacted index.
				do
				{
					if (ToRectangle(element.GetCharRangeBox(last, text.Length - 1, true)).IsIntersect(region))
					{
						break;
					}
					last--;
				}
				while (last >= 0);
				TextElement2 before;
				TextElement2 after;
				// The characters outside first..last come back as before and after; the original
				// element is then removed below.
				element.SplitAround(first, last, out before, out after);
				if (after != null)
				{
					// Moves the trailing piece to the coordinates of its own first character,
					// measured from the descender.
					after.MoveTo((float)after.GetCharX(0), (float)after.GetCharY(0), CoordinateOrigin.Descender);
				}
				element.RemoveFromContent();
			}
		}
	}

	private static void RedactTextFragments(TextFragmentAbsorber absorber, Rectangle region)
	{
		foreach (TextFragment textFragment in absorber.TextFragments)
		{
			List<TextSegment> addedSegments = new List<TextSegment>();
			foreach (TextSegment current in textFragment.Segments)
			{
				// Segments that do not meet the region are left untouched. A segment lying wholly
				// inside it keeps neither side and ends with empty text at the bottom of the loop.
				if (!current.Rectangle.IsIntersect(region))
				{
					continue;
				}
				string text = current.Text;
				string leftText = string.Empty;
				int parts = 0;
				if (current.Rectangle.LowerLeftX < region.LowerLeftX)
				{
					double leftWidth = region.LowerLeftX - current.Rectangle.LowerLeftX;
					int index = 0;
					// Adds characters while the measured prefix still fits, so the loop stops on
					// the first character that pushes it past leftWidth. For example, with
					// leftWidth 10 and 4-unit characters, it adds 4, then 8, then 12, and keeps
					// "abc".
					while (index < text.Length && !(current.TextState.MeasureString(leftText) > leftWidth))
					{
						leftText += text[index].ToString();
						index++;
					}
					parts++;
				}
				TextSegment rightSegment = null;
				if (current.Rectangle.UpperRightX > region.UpperRightX)
				{
					double rightWidth = current.Rectangle.UpperRightX - region.UpperRightX;
					string rightText = string.Empty;
					// Builds the right-hand text backwards from the last character and stops once
					// its measured width exceeds rightWidth.
					for (int index = text.Length - 1; index >= 0; index--)
					{
						rightText = text[index].ToString() + rightText;
						if (current.TextState.MeasureString(rightText) > rightWidth)
						{
							break;
						}
					}
					rightSegment = current;
					// When a left part was kept, the right part needs a new segment; otherwise the
					// current segment itself is reused for the right text.
					if (parts > 0)
					{
						rightSegment = new TextSegment();
						addedSegments.Add(rightSegment);
					}
					else
					{
						leftText = rightText;
					}
					// Right-aligns the kept text to the segment's old right edge. X is that edge
					// minus the measured width, and the baseline indent is unchanged.
					rightSegment.Position = new Position(current.Rectangle.UpperRightX - current.TextState.MeasureString(rightText), current.Position.YIndent);
					rightSegment.Text = rightText;
					parts++;
				}
				if (current != rightSegment)
				{
					current.Text = leftText;
				}
			}
			// New right-hand segments are added only after the segment loop, so the collection
			// being enumerated is not changed during the loop.
			foreach (TextSegment item in addedSegments)
			{
				int count = textFragment.Segments.Count;
				textFragment.Segments[count].GetLine().Block.Invalidate();
				textFragment.Segments.Add(item);
			}
		}
	}

	public static void RedactPageText(XForm form, Rectangle region)
	{
		TextFragmentAbsorber textFragmentAbsorber = new TextFragmentAbsorber();
		textFragmentAbsorber.Visit(form);
		RedactTextFragments(textFragmentAbsorber, region);
	}

	public static void RedactTextFragments(Page page, Rectangle region)
	{
		TextFragmentAbsorber textFragmentAbsorber = new TextFragmentAbsorber();
		textFragmentAbsorber.Visit(page);
		RedactTextFragments(textFragmentAbsorber, region);
	}

	private static bool IsIndexedOrGray(Bitmap bitmap)
	{
		// Only 1-, 4- and 8-bit indexed and 16-bit grayscale formats are accepted; the clearing
		// switch below handles just those bit depths.
		if (bitmap.PixelFormat != PixelFormat.Format1bppIndexed && bitmap.PixelFormat != PixelFormat.Format4bppIndexed && bitmap.PixelFormat != PixelFormat.Format8bppIndexed)
		{
			return bitmap.PixelFormat == PixelFormat.Format16bppGrayScale;
		}
		return true;
	}

	private static void ClearGrayMaskRegion(IFlowNode mask, Rectangle region, Rectangle imageRectangle)
	{
		XImage maskImage = new XImage(mask.GetAppearance());
		Bitmap bitmap = maskImage.ToBitmap();
		if (!IsIndexedOrGray(bitmap))
		{
			bitmap.Dispose();
			throw new NotSupportedException(StringTable5.Lookup(-844180975));
		}
		// Pixels per page unit. Row 0 of the bitmap is the top, so Y is measured down from the top
		// edge. Example: a 200-unit-tall image rendered 400 pixels tall gives scaleY 2, and a
		// region top of 150 maps to row (200-150)*2 = 100.
		double scaleX = (double)bitmap.Width / imageRectangle.Width;
		double scaleY = (double)bitmap.Height / imageRectangle.Height;
		System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
		System.Drawing.Rectangle area = new System.Drawing.Rectangle((int)(region.LowerLeftX * scaleX), (int)((imageRectangle.Height - region.UpperRightY) * scaleY), (int)(region.Width * scaleX), (int)(region.Height * scaleY));
		BitmapData bitmapData = bitmap.LockBits(bounds, ImageLockMode.ReadWrite, bitmap.PixelFormat);
		// Bottom-up bitmaps report a negative stride. The buffer uses its absolute value, while
		// each source row is still found with the signed stride, so the rows land top-first.
		int stride = (bitmapData.Stride < 0) ? -bitmapData.Stride : bitmapData.Stride;
		byte[] pixels = new byte[stride * bounds.Height];
		IntPtr scan0 = bitmapData.Scan0;
		for (int row = 0; row < bitmap.Height; row++)
		{
			Marshal.Copy((IntPtr)((long)scan0 + row * bitmapData.Stride), pixels, row * stride, stride);
		}
		int pixelFormatSize = Image.GetPixelFormatSize(bitmap.PixelFormat);
		for (int y = area.Top; y < area.Bottom; y++)
		{
			for (int x = area.Left; x < area.Right; x++)
			{
				int offset = y * stride + (x * pixelFormatSize >> 3);
				switch (pixelFormatSize)
				{
				case 1:
					// One bit per pixel, most significant bit first: x = 10 clears the bit for
					// mask 128 >> 2 = 32 in byte 1.
					pixels[offset] &= (byte)~(128 >> (x & 7));
					break;
				case 4:
					// Two pixels per byte: an even x clears the high nibble by keeping 15, and an
					// odd x clears the low nibble by keeping 240.
					pixels[offset] &= (byte)((x % 2 == 0) ? 15 : 240);
					break;
				case 8:
					pixels[offset] = 0;
					break;
				case 16:
					pixels[offset] = 0;
					pixels[offset + 1] = 0;
					break;
				}
			}
		}
		// The cleared values exist only in the pixels array; the samples below are built from that
		// array, not from the bitmap.
		bitmap.UnlockBits(bitmapData);
		// One byte per pixel, the pixel's value widened to 8 bits, matching the 8 bits per
		// component declared below.
		byte[] samples = new byte[bitmap.Width * bitmap.Height];
		for (int row = 0; row < bitmap.Height; row++)
		{
			for (int column = 0; column < bitmap.Width; column++)
			{
				int sample = pixels[row * stride + (column * pixelFormatSize >> 3)];
				if (pixelFormatSize == 1)
				{
					// Takes the pixel's bit from the most significant end and widens it to 0 or
					// 255.
					sample = ((sample >> (7 - (column & 7))) & 1) * 255;
				}
				else if (pixelFormatSize == 4)
				{
					// Widens a nibble to a byte by multiplying by 17, so 15 becomes 255 and 10
					// becomes 170.
					sample = ((column % 2 == 0) ? (sample >> 4) : (sample & 15)) * 17;
				}
				samples[row * bitmap.Width + column] = (byte)sample;
			}
		}
		MemoryStream stream = new MemoryStream(samples);
		// The samples are LZW-encoded through the transform, then written into the mask appearance
		// together with the matching codec and decode parameters.
		ICodec2 codec = ArrayFactory.Create(FilterKind.Lzw);
		IBlockTransform transform = CipherFactory.Create(FilterKind.Lzw);
		INamedNodeCollection decodeParameters = new PdfDictionary((INodeContainer)mask);
		byte[] buffer = transform.Transform(stream.ToArray(), new object[] { decodeParameters });
		mask.GetAppearance().GetContentWriter().SetData(codec, decodeParameters, new MemoryStream(buffer));
		mask.GetDictionary().Add(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-845082739)));
		mask.GetDictionary().Add(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-845004206)));
		// The dictionary is given the bitmap's own width and height, and the component depth is
		// written as 8 to match the widened samples.
		mask.GetDictionary().Add(StringTable5.Lookup(-844737428), new PdfNumber((double)bitmap.Width));
		mask.GetDictionary().Add(StringTable5.Lookup(-844739764), new PdfNumber((double)bitmap.Height));
		mask.GetDictionary().Add(StringTable5.Lookup(-845037446), new PdfName(StringTable5.Lookup(-844685079)));
		mask.GetDictionary().Add(StringTable5.Lookup(-845034253), new PdfNumber(8.0));
		bitmap.Dispose();
	}

	private static void ClearBitMaskRegion(IFlowNode mask, Rectangle region, Rectangle imageRectangle)
	{
		XImage maskImage = new XImage(mask.GetAppearance());
		Bitmap bitmap = maskImage.ToBitmap();
		double scaleX = (double)bitmap.Width / imageRectangle.Width;
		double scaleY = (double)bitmap.Height / imageRectangle.Height;
		System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
		BitmapData bitmapData = bitmap.LockBits(bounds, ImageLockMode.ReadWrite, bitmap.PixelFormat);
		// Uses the signed stride directly and copies the whole block with one call; each pixel is
		// addressed as a single bit, x >> 3 bytes into its row.
		byte[] pixels = new byte[bitmapData.Stride * bounds.Height];
		Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);
		System.Drawing.Rectangle area = new System.Drawing.Rectangle((int)(region.LowerLeftX * scaleX), (int)((imageRectangle.Height - region.UpperRightY) * scaleY), (int)(region.Width * scaleX), (int)(region.Height * scaleY));
		for (int y = area.Top; y < area.Bottom; y++)
		{
			for (int x = area.Left; x < area.Right; x++)
			{
				pixels[y * bitmapData.Stride + (x >> 3)] &= (byte)~(1 << 7 - (x & 7));
			}
		}
		Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
		bitmap.UnlockBits(bitmapData);
		MemoryStream memoryStream = new MemoryStream();
		// The cleared bitmap goes through JPEG and is then binarized back into the mask with the
		// default threshold options.
		bitmap.Save(memoryStream, ImageFormat.Jpeg);
		XImageCollection.TryWriteBinarizedImage(memoryStream, mask, new XImageCollection.ThresholdOptions(), mask.GetAppearance());
	}

	public static void PaintImageRegions(Page page, Rectangle region, Color color)
	{
		bool blackIsOne = false;
		ImagePlacementAbsorber imagePlacementAbsorber = new ImagePlacementAbsorber();
		imagePlacementAbsorber.Visit(page);
		foreach (ImagePlacement placement in imagePlacementAbsorber.ImagePlacements)
		{
			if (!placement.Rectangle.IsIntersect(region))
			{
				continue;
			}
			// Shared images are detached before editing, so painting one placement does not change
			// every other use of the same image.
			DetachSharedImage(imagePlacementAbsorber, placement);
			blackIsOne = placement.Image.ImageMask;
			Rectangle area = new Rectangle(placement.Rectangle.LowerLeftX, placement.Rectangle.LowerLeftY, placement.Rectangle.UpperRightX, placement.Rectangle.UpperRightY, true);
			// Keeps only the overlap between the placement and the region. The lines below then
			// move it into coordinates relative to the placement's lower-left corner.
			area.IntersectInPlace(region);
			area = new Rectangle(area.LowerLeftX - placement.Rectangle.LowerLeftX, area.UpperRightY - placement.Rectangle.LowerLeftY, area.UpperRightX - placement.Rectangle.LowerLeftX, area.LowerLeftY - placement.Rectangle.LowerLeftY, true);
			// Undoes the placement's rotation, converted from degrees to radians; 90 degrees
			// becomes -π/2. The flip matrix is applied after that.
			area = Matrix.Rotation(-placement.Rotation / 180.0 * Math.PI).Transform(area);
			area = placement.Matrix.GetFlipMatrix().Transform(area);
			Appearance source = placement.Image.Source;
			INamedNodeCollection imageDictionary = (INamedNodeCollection)source;
			PdfObject colorSpace = imageDictionary.Get(StringTable5.Lookup(-845037446));
			INumericValue bitsPerComponent = imageDictionary.Get(StringTable5.Lookup(-845034253)).ToNumber();
			bool isBilevel;
			// When the colour-space entry is a name, an image counts as bilevel only if that name
			// matches the looked-up one and it uses 1 bit per component; otherwise 1 bit alone
			// decides.
			if (colorSpace != null && colorSpace.IsName())
			{
				isBilevel = colorSpace.ToName().ToString() == StringTable5.Lookup(-844685079) && bitsPerComponent.GetUInt() == 1u;
			}
			else
			{
				isBilevel = bitsPerComponent.GetUInt() == 1u;
			}
			IFlowNode mask = null;
			string maskKey = null;
			INamedNodeCollection streamDictionary = placement.Image.GetStreamObject().GetDictionary();
			if (streamDictionary.Contains(StringTable5.Lookup(-845036517)))
			{
				mask = streamDictionary[StringTable5.Lookup(-845036517)].AsFlowNode();
				maskKey = StringTable5.Lookup(-845036517);
				if (mask != null)
				{
					ClearGrayMaskRegion(mask, area, placement.Rectangle);
				}
			}
			// If both mask entries exist, both masks are cleared, but mask and maskKey end up
			// holding this second one.
			if (streamDictionary.Contains(StringTable5.Lookup(-845036522)))
			{
				mask = streamDictionary[StringTable5.Lookup(-845036522)].AsFlowNode();
				maskKey = StringTable5.Lookup(-845036522);
				if (mask != null)
				{
					ClearBitMaskRegion(mask, area, placement.Rectangle);
				}
			}
			Bitmap bitmap;
			// The cache is keyed on the stream object's GetDepth value. A cached bitmap already
			// carries edits from earlier calls, and new edits are painted on top of them.
			if (!page.Resources.Images.GetBitmapCache().TryGetValue(placement.Image.GetStreamObject().GetDepth(), out bitmap))
			{
				bitmap = placement.Image.ToBitmap(isBilevel ? ImageFormat.Tiff : ImageFormat.Jpeg);
				page.Resources.Images.GetBitmapCache().Add(placement.Image.GetStreamObject().GetDepth(), bitmap);
			}
			double scaleX = (double)bitmap.Width / placement.Rectangle.Width;
			double scaleY = (double)bitmap.Height / placement.Rectangle.Height;
			int left = (int)Math.Round(area.LowerLeftX * scaleX);
			// Flips Y again because bitmap rows run top-down: top is the bitmap height minus the
			// region's scaled upper edge.
			int top = (int)Math.Round(bitmap.Height - area.UpperRightY * scaleY);
			int width = (int)Math.Round(area.Width * scaleX);
			int height = (int)Math.Round(area.Height * scaleY);
			if (left <= bitmap.Width && top <= bitmap.Height)
			{
				// Clips the rectangle to the bitmap. For example, left 80 and width 40 on a
				// 100-pixel-wide bitmap leaves width 20; a start beyond the edge skips painting
				// entirely.
				if (left + width > bitmap.Width)
				{
					width = bitmap.Width - left;
				}
				if (top + height > bitmap.Height)
				{
					height = bitmap.Height - top;
				}
				if (width > 0 && height > 0)
				{
					System.Drawing.Rectangle rect = new System.Drawing.Rectangle(left, top, width, height);
					MemoryStream memoryStream = new MemoryStream();
					if (isBilevel)
					{
						ImageConverter2.FillMonochromeRegion(bitmap, rect, color);
						ImageCodecInfo encoderInfo = XImageCollection.FindCodec(ImageFormat.Tiff);
						Encoder compression = Encoder.Compression;
						EncoderParameters encoderParameters = new EncoderParameters(1);
						// Bilevel images are saved as CCITT Group 4 TIFF and reloaded, so their
						// strip data can be written straight into the image stream with an
						// inverted decode.
						encoderParameters.Param[0] = new EncoderParameter(compression, (long)EncoderValue.CompressionCCITT4);
						bitmap.Save(memoryStream, encoderInfo, encoderParameters);
						memoryStream.Seek(0L, SeekOrigin.Begin);
						TiffImage tiffImage = (TiffImage)SelneNo.Image.Load(memoryStream);
						try
						{
							TiffCompressions compressionType;
							XImageCollection.GetTiffCompression(tiffImage, out compressionType);
							byte[] stripData = ImageConverter2.ReadTiffStripData(tiffImage);
							XImageCollection.WriteTiffData(tiffImage, source, compressionType, stripData);
							XImageCollection.WriteInvertedDecode(source);
						}
						finally
						{
							tiffImage?.Dispose();
						}
					}
					else
					{
						// GDI+ cannot create a Graphics object over an indexed pixel format, so
						// 8-bit indexed bitmaps are filled by a separate helper.
						if (bitmap.PixelFormat != PixelFormat.Format8bppIndexed)
						{
							Graphics graphics = Graphics.FromImage(bitmap);
							SolidBrush brush = new SolidBrush(color);
							graphics.FillRectangle(brush, rect);
							brush.Dispose();
							graphics.Dispose();
						}
						else
						{
							ImageConverter2.FillIndexedRegion(bitmap, rect, color);
						}
						// Other images are re-encoded as JPEG and stored with the DCT codec,
						// replacing the stream data.
						bitmap.Save(memoryStream, ImageFormat.Jpeg);
						memoryStream.Seek(0L, SeekOrigin.Begin);
						ICodec2 codec = ArrayFactory.Create(FilterKind.Dct);
						INamedNodeCollection decodeParameters = new PdfDictionary((INodeContainer)source);
						source.GetContentWriter().SetData(codec, decodeParameters, memoryStream);
						imageDictionary.Add(StringTable5.Lookup(-845037200), new PdfName(StringTable5.Lookup(-845027334)));
					}
					imageDictionary.Add(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-845082739)));
					imageDictionary.Add(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-845004206)));
					imageDictionary.Add(StringTable5.Lookup(-844737428), new PdfNumber((double)bitmap.Width));
					imageDictionary.Add(StringTable5.Lookup(-844739764), new PdfNumber((double)bitmap.Height));
					if (blackIsOne)
					{
						imageDictionary.Add(StringTable5.Lookup(-845034356), new PdfBoolean(true));
					}
					// Puts the edited mask back under the key it was read from.
					if (mask != null)
					{
						imageDictionary.Add(maskKey, (PdfObject)mask);
					}
					// Resets the colour space and bits per component to match the bitmap's pixel
					// format. Formats not listed keep whatever entries they already had.
					switch (bitmap.PixelFormat)
					{
					case PixelFormat.Format1bppIndexed:
						// For 1-bit images marked as masks, any colour-space entry is removed
						// rather than set.
						if (blackIsOne)
						{
							if (imageDictionary.Contains(StringTable5.Lookup(-845037446)))
							{
								imageDictionary.Remove(StringTable5.Lookup(-845037446));
							}
						}
						else
						{
							imageDictionary.Add(StringTable5.Lookup(-845037446), new PdfName(StringTable5.Lookup(-844685079)));
						}
						imageDictionary.Add(StringTable5.Lookup(-845034253), new PdfNumber(1.0));
						break;
					case PixelFormat.Format16bppGrayScale:
						imageDictionary.Add(StringTable5.Lookup(-845037446), new PdfName(StringTable5.Lookup(-844685079)));
						imageDictionary.Add(StringTable5.Lookup(-845034253), new PdfNumber(16.0));
						break;
					case PixelFormat.Format48bppRgb:
						imageDictionary.Add(StringTable5.Lookup(-845037446), new PdfName(StringTable5.Lookup(-844685064)));
						imageDictionary.Add(StringTable5.Lookup(-845034253), new PdfNumber(16.0));
						break;
					case PixelFormat.Format24bppRgb:
					case PixelFormat.Format8bppIndexed:
					case PixelFormat.Format32bppArgb:
						imageDictionary.Add(StringTable5.Lookup(-845037446), new PdfName(StringTable5.Lookup(-844685064)));
						imageDictionary.Add(StringTable5.Lookup(-845034253), new PdfNumber(8.0));
						break;
					}
				}
			}
		}
	}

	public static void RemoveAnnotationsInRegion(Page page, Rectangle region)
	{
		List<DraneZo.Annotations.Annotation> list = new List<DraneZo.Annotations.Annotation>();
		foreach (DraneZo.Annotations.Annotation annotation in page.Annotations)
		{
			// An annotation is removed only if its centre lies in the region; overlapping alone is
			// not enough.
			if (!region.Contains(annotation.Rect.Center(), false))
			{
				continue;
			}
			list.Add(annotation);
		}
		// Deletion happens after the scan, so the page's annotation collection is not changed
		// while it is being enumerated.
		foreach (DraneZo.Annotations.Annotation item in list)
		{
			page.Annotations.Delete(item);
			DraneZo.Forms.Field field = null;
			foreach (WidgetAnnotation widget in page.OwnerDocument.Form)
			{
				// A form widget is matched to the deleted annotation by node depth, and only the
				// first match is removed from the form as a field.
				if (widget.GetNode().GetDepth() == item.GetNode().GetDepth())
				{
					field = (DraneZo.Forms.Field)widget;
					break;
				}
			}
			if (field != null)
			{
				page.OwnerDocument.Form.Delete(field);
			}
		}
	}

	public static List<Operator> BuildFillOperators(Rectangle rectangle, Color color)
	{
		// The painting is wrapped in save and restore operators, so the fill and stroke colours
		// set here do not carry over into later content.
		return new List<Operator>
		{
			new GSave(),
			new SetRGBColor(color),
			new SetRGBColorStroke(color),
			new Re(rectangle.LowerLeftX, rectangle.LowerLeftY, rectangle.Width, rectangle.Height),
			new Fill(),
			new GRestore()
		};
	}

	public static void RedactPage(Page page, Rectangle region, Color color)
	{
		RedactPageText(page, region);
		PaintImageRegions(page, region, color);
		RemoveAnnotationsInRegion(page, region);
	}

	private static void DetachSharedImage(ImagePlacementAbsorber absorber, ImagePlacement placement)
	{
		int useCount;
		// Detaches when the image name is counted more than once in this absorber, or when the
		// placement itself reports the image as shared.
		if ((absorber.GetImageUseCounts().TryGetValue(placement.Image.GetNameInCollection(), out useCount) && useCount > 1) || placement.IsImageShared())
		{
			placement.DetachImage();
		}
	}
}
