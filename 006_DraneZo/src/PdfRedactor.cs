/*
 * Redacts a rectangle on a PDF page. RedactPage runs three passes in order. ClearPageText splits
 * and clears each text segment that the rectangle touches. DrawRedactionFills paints the area with
 * a color inside each intersecting image, blanking the same area in its masks and rewriting the
 * image stream and dictionary. RemoveAnnotationsInRect deletes annotations centred in the area,
 * along with their form fields. TrimPageText and ClearXFormText instead shorten text fragments by
 * measured width, and CreateFillOperators builds content operators for a filled rectangle.
 */
using DraneZo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;
using SelneNo.FileFormats.Tiff;
using DraneZo.Text;
using DraneZo.Annotations;
using DraneZo.Forms;

internal sealed class PdfRedactor
{
	/// <summary>
	/// Walks every text segment the extractor's engine yields and, for each one overlapping the
	/// shrunken rectangle, finds the first and last characters that reach into it, splits the
	/// segment there, repositions the tail and clears the segment.
	/// </summary>
	public static void ClearPageText(Page page, Rectangle rect)
	{
		// Shrinks the rectangle by one unit per side, so text that only touches its border is left
		// alone; (100,100)-(200,150) becomes (101,101)-(199,149).
		rect = new Rectangle(rect.LLX + 1.0, rect.LLY + 1.0, rect.URX - 1.0, rect.URY - 1.0, true);
		TextExtractor extractor = new TextExtractor(page);
		// Segments are copied into a list first, so the loop below does not enumerate the engine's
		// sequence while splitting and clearing segments.
		List<TextSegment3> pieces = new List<TextSegment3>();
		foreach (TextSegment3 found in extractor.GetEngine().bxkx())
		{
			pieces.Add(found);
		}
		foreach (TextSegment3 piece in pieces)
		{
			string text = piece.GetCharacters().fvdt();
			// Cheap whole-string test first; only segments whose full bounds meet the rectangle
			// are scanned character by character.
			if (piece.GetBounds(0, text.Length - 1, true).IsIntersect(rect))
			{
				// Forward scan: start is the first index whose prefix 0..start reaches the
				// rectangle. For "ABCDE" with the rectangle over C and D, prefixes A and AB miss
				// and ABC hits, so start = 2.
				int start = 0;
				do
				{
					if (piece.GetBounds(0, start, true).IsIntersect(rect))
					{
						break;
					}
					start++;
				}
				while (start < text.Length);
				// Backward scan: end is the last index whose suffix end..last reaches the
				// rectangle. In the same example, suffix E misses and DE hits, so end = 3.
				int end = text.Length - 1;
				do
				{
					if (piece.GetBounds(end, text.Length - 1, true).IsIntersect(rect))
					{
						break;
					}
					end--;
				}
				while (end >= 0);
				TextSegment3 head;
				TextSegment3 tail;
				piece.__nc0d6d5d6cefecb01f8796ac0(start, end, out head, out tail);
				if (tail != null)
				{
					// The tail is re-anchored at its own first character's offset, with the
					// descender as origin.
					tail.PositionText((float)tail.GetOffsetX(0), (float)tail.GetOffsetY(0), CoordinateOrigin.Descender);
				}
				piece.ClearCurrent();
			}
		}
	}

	/// <summary>
	/// For each fragment, keeps only the text of each segment that lies left or right of the
	/// rectangle, measured with the segment's text state. A segment entirely inside the rectangle
	/// ends up with empty text.
	/// </summary>
	private static void TrimFragments(TextFragmentAbsorber absorber, Rectangle rect)
	{
		foreach (TextFragment fragment in absorber.TextFragments)
		{
			List<TextSegment> addedSegments = new List<TextSegment>();
			IEnumerator<TextSegment> enumerator = fragment.Segments.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					TextSegment segment = enumerator.Current;
					_ = segment.TextState;
					if (!segment.Rectangle.IsIntersect(rect))
					{
						continue;
					}
					string text = segment.Text;
					string leftText = string.Empty;
					// Counts how many kept pieces (left, right) this segment yields; it decides
					// whether the right piece needs a new segment.
					int parts = 0;
					if (segment.Rectangle.LLX < rect.LLX)
					{
						// The left piece grows one character at a time until its width exceeds the
						// gap before the rectangle, so it includes the crossing character. With a
						// 30-unit gap and 10-unit characters, "abc" measures 30 (not over) and
						// "abcd" measures 40, so four characters are kept.
						double leftWidth = rect.LLX - segment.Rectangle.LLX;
						for (int index = 0; index < text.Length; index++)
						{
							leftText += text[index];
							if (segment.TextState.MeasureString(leftText) > leftWidth)
							{
								break;
							}
						}
						parts++;
					}
					TextSegment rightSegment = null;
					if (segment.Rectangle.URX > rect.URX)
					{
						// Mirror of the left scan: characters are prepended from the end until the
						// piece is wider than the gap after the rectangle.
						double rightWidth = segment.Rectangle.URX - rect.URX;
						string rightText = string.Empty;
						for (int index = text.Length - 1; index >= 0; index--)
						{
							rightText = text[index] + rightText;
							if (segment.TextState.MeasureString(rightText) > rightWidth)
							{
								break;
							}
						}
						// With a left piece already kept, the right piece goes into a new segment.
						// Otherwise the original segment itself becomes the right piece.
						rightSegment = segment;
						if (parts > 0)
						{
							rightSegment = new TextSegment();
							addedSegments.Add(rightSegment);
						}
						else
						{
							leftText = rightText;
						}
						// Right-aligns the piece to the segment's original right edge: URX 300 and
						// a 40-unit piece give X = 260, keeping the original Y indent.
						rightSegment.Position = new Position(segment.Rectangle.URX - segment.TextState.MeasureString(rightText), segment.Position.YIndent);
						rightSegment.Text = rightText;
						parts++;
					}
					// When the original segment was reused for the right piece, its text is
					// already set. Otherwise it takes the left text, which is empty when nothing
					// lies left of the rectangle.
					if (!ReferenceEquals(segment, rightSegment))
					{
						segment.Text = leftText;
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			// New right-hand segments are appended only after enumeration ends, so the segment
			// collection is not changed while being enumerated.
			foreach (TextSegment added in addedSegments)
			{
				int count = fragment.Segments.Count;
				fragment.Segments[count].hmec().blug.bxnl();
				fragment.Segments.Add(added);
			}
		}
	}

	/// <summary>
	/// Same width-based trimming as TrimPageText, applied to the text found in a form XObject.
	/// </summary>
	public static void ClearXFormText(XForm form, Rectangle rect)
	{
		TextFragmentAbsorber absorber = new TextFragmentAbsorber();
		absorber.Visit(form);
		TrimFragments(absorber, rect);
	}

	public static void TrimPageText(Page page, Rectangle rect)
	{
		TextFragmentAbsorber absorber = new TextFragmentAbsorber();
		absorber.Visit(page);
		TrimFragments(absorber, rect);
	}

	/// <summary>
	/// Exactly the four formats the decode switch in ClearSoftMaskRegion can read; any other format
	/// is rejected before locking.
	/// </summary>
	private static bool IsSupportedMaskFormat(System.Drawing.Bitmap bitmap)
	{
		return bitmap.PixelFormat == PixelFormat.Format1bppIndexed
			|| bitmap.PixelFormat == PixelFormat.Format4bppIndexed
			|| bitmap.PixelFormat == PixelFormat.Format8bppIndexed
			|| bitmap.PixelFormat == PixelFormat.Format16bppGrayScale;
	}

	/// <summary>
	/// Decodes the soft mask into a bitmap and rebuilds it as an 8-bit buffer with one byte per
	/// pixel, zeroing pixels inside the area. It Flate-encodes the result back into the mask stream
	/// and updates the mask dictionary to match. The bitmap is disposed even when an exception is
	/// thrown.
	/// </summary>
	private static void ClearSoftMaskRegion(IChannelState mask, Rectangle area, Rectangle placement)
	{
		XImage image = new XImage(mask.GetAbma());
		System.Drawing.Bitmap bitmap = image.hmul();
		try
		{
			if (!IsSupportedMaskFormat(bitmap))
			{
				throw new NotSupportedException(StringDecoder2.GetString(1581210087));
			}
			// Maps the placement-local area to bitmap pixels, flipping Y because rows run
			// top-down. A 200x100 placement with a 400x200 mask gives scale 2, so an area at LLX
			// 50, URY 80, 20x10 becomes pixels x 100, y (100-80)*2 = 40, 40x20.
			double scaleX = (double)bitmap.Width / placement.Width;
			double scaleY = (double)bitmap.Height / placement.Height;
			System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
			System.Drawing.Rectangle region = new System.Drawing.Rectangle((int)(area.LLX * scaleX), (int)((placement.Height - area.URY) * scaleY), (int)(area.Width * scaleX), (int)(area.Height * scaleY));
			BitmapData bitmapData = bitmap.LockBits(bounds, ImageLockMode.ReadOnly, bitmap.PixelFormat);
			byte[] output;
			try
			{
				int stride = bitmapData.Stride;
				// Stride is negative for bottom-up bitmaps. The copy length uses its magnitude,
				// while the row offset below keeps the sign, so rows are read top to bottom either
				// way.
				int rowLength = ((stride >= 0) ? stride : (-stride));
				IntPtr scan = bitmapData.Scan0;
				int bitsPerPixel = System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat);
				// Bit polarity for 1-bit masks: if palette entry 1 is at least as bright as entry
				// 0, a set bit becomes 255; otherwise a clear bit does. Without a two-entry
				// palette, set bits become 255.
				bool isNonIndexedBit = true;
				if (bitsPerPixel == 1 && bitmap.Palette != null && bitmap.Palette.Entries.Length >= 2)
				{
					System.Drawing.Color color = bitmap.Palette.Entries[0];
					System.Drawing.Color color2 = bitmap.Palette.Entries[1];
					int firstSum = color.R + color.G + color.B;
					isNonIndexedBit = (color2.R + color2.G + color2.B >= firstSum);
				}
				// Unpadded output, row-major, width*height bytes; the stride padding of the source
				// is dropped here.
				output = new byte[bitmap.Width * bitmap.Height];
				byte[] row = new byte[rowLength];
				for (int y = 0; y < bitmap.Height; y++)
				{
					System.Runtime.InteropServices.Marshal.Copy(scan + y * stride, row, 0, rowLength);
					bool isInMaskRow = y >= region.Top && y < region.Bottom;
					int rowBase = y * bitmap.Width;
					for (int x = 0; x < bitmap.Width; x++)
					{
						byte value;
						if (isInMaskRow && x >= region.Left && x < region.Right)
						{
							value = 0;
						}
						else
						{
							switch (bitsPerPixel)
							{
							case 1:
							{
								// Bits are read most significant first: x = 10 reads byte 1,
								// shifted right by 7 - 2 = 5.
								int bit = (row[x >> 3] >> 7 - (x & 7)) & 1;
								value = (byte)((isNonIndexedBit ? (bit == 1) : (bit == 0)) ? 255 : 0);
								break;
							}
							case 4:
							{
								int packed = row[x >> 1];
								// Even x takes the high nibble. Multiplying by 17 stretches 0..15
								// onto 0..255 (15*17 = 255).
								value = (byte)(((x % 2 == 0) ? ((packed >> 4) & 0xF) : (packed & 0xF)) * 17);
								break;
							}
							case 8:
								value = row[x];
								break;
							case 16:
								// Uses the first of each pixel's two bytes as the 8-bit value.
								value = row[x * 2];
								break;
							default:
								value = 0;
								break;
							}
						}
						output[rowBase + x] = value;
					}
				}
			}
			finally
			{
				bitmap.UnlockBits(bitmapData);
			}
			// The buffer is Flate-encoded and replaces the mask stream's data, with the filter and
			// an empty parameter dictionary.
			IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.FlateDecode);
			ByteCodec2 codec = ObjectFactory8.Create(ObjectKind3.FlateDecode);
			INamedValueMap parameters = new DictionaryNode((DocumentContext)mask);
			byte[] buffer = codec.__n05e90b80aeaa85553735c909(output, new object[] { parameters });
			mask.GetAbma().__n4f75e3a1f49340b3f262d0dc().__nf3c2f16d2017e273fd2cbc9a(filter, parameters, new MemoryStream(buffer));
			// Rewrites the mask dictionary to describe the new data: the bitmap's width and
			// height, 8 bits per component, and name values for the remaining entries.
			mask.__na9da9eac0c02df734c1add76().SetChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1580250535)));
			mask.__na9da9eac0c02df734c1add76().SetChild(StringDecoder2.GetString(1580230355), new PathReference(StringDecoder2.GetString(1580461630)));
			mask.__na9da9eac0c02df734c1add76().SetChild(StringDecoder2.GetString(1580725513), new NumericValue4((double)bitmap.Width));
			mask.__na9da9eac0c02df734c1add76().SetChild(StringDecoder2.GetString(1580722793), new NumericValue4((double)bitmap.Height));
			mask.__na9da9eac0c02df734c1add76().SetChild(StringDecoder2.GetString(1580231921), new PathReference(StringDecoder2.GetString(1580633118)));
			mask.__na9da9eac0c02df734c1add76().SetChild(StringDecoder2.GetString(1580231550), new NumericValue4(8d));
		}
		finally
		{
			bitmap.Dispose();
		}
	}

	/// <summary>
	/// Clears the area in a stencil-style mask by treating pixels as packed 1-bit values. It then
	/// saves the bitmap as JPEG and hands it to XImageCollection.hmws together with the mask.
	/// </summary>
	private static void ClearMaskRegion(IChannelState mask, Rectangle area, Rectangle placement)
	{
		XImage image = new XImage(mask.GetAbma());
		System.Drawing.Bitmap bitmap = image.hmul();
		double scaleX = (double)bitmap.Width / placement.Width;
		double scaleY = (double)bitmap.Height / placement.Height;
		System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
		BitmapData bitmapData = bitmap.LockBits(bounds, ImageLockMode.ReadWrite, bitmap.PixelFormat);
		byte[] array = new byte[bitmapData.Stride * bounds.Height];
		System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, array, 0, array.Length);
		System.Drawing.Rectangle region = new System.Drawing.Rectangle((int)(area.LLX * scaleX), (int)((placement.Height - area.URY) * scaleY), (int)(area.Width * scaleX), (int)(area.Height * scaleY));
		for (int y = region.Top; y < region.Bottom; y++)
		{
			for (int x = region.Left; x < region.Right; x++)
			{
				// Clears bit x within its byte, most significant bit first: x = 13 touches byte 1
				// and clears bit 2 (mask ~0x04).
				array[y * bitmapData.Stride + (x >> 3)] &= (byte)(~(1 << 7 - (x & 7)));
			}
		}
		System.Runtime.InteropServices.Marshal.Copy(array, 0, bitmapData.Scan0, array.Length);
		bitmap.UnlockBits(bitmapData);
		MemoryStream output = new MemoryStream();
		bitmap.Save(output, ImageFormat.Jpeg);
		bitmap.Dispose();
		XImageCollection.hmws(output, mask, new XImageCollection.acgb(), mask.GetAbma());
	}

	/// <summary>
	/// Handles each image placement that intersects rect. It maps the covered area into the image's
	/// own pixel space, blanks it in any masks, fills it with the color, and re-encodes the image:
	/// CCITT Group 4 TIFF data for bilevel images, JPEG (DCT) otherwise. Finally it rewrites the
	/// stream dictionary to match the resulting bitmap.
	/// </summary>
	public static void DrawRedactionFills(Page page, Rectangle rect, System.Drawing.Color color)
	{
		ImagePlacementAbsorber absorber = new ImagePlacementAbsorber();
		absorber.Visit(page);
		foreach (ImagePlacement placement in absorber.ImagePlacements)
		{
			if (!placement.Rectangle.IsIntersect(rect))
			{
				continue;
			}
			// The image is made unique before editing, so shared image data is checked through
			// EnsureUniqueImage first.
			EnsureUniqueImage(absorber, placement);
			bool isMask = placement.Image.ImageMask;
			Rectangle area = new Rectangle(placement.Rectangle.LLX, placement.Rectangle.LLY, placement.Rectangle.URX, placement.Rectangle.URY, true);
			area.hklq(rect);
			// Shifts the area so the placement's lower-left corner is the origin; with the
			// placement's LLX at 100, an area LLX of 150 becomes 50.
			area = new Rectangle(area.LLX - placement.Rectangle.LLX, area.URY - placement.Rectangle.LLY, area.URX - placement.Rectangle.LLX, area.LLY - placement.Rectangle.LLY, true);
			// Undoes the placement's rotation, converting degrees to radians: Rotation 90 rotates
			// by -π/2.
			area = Matrix.Rotation((0.0 - placement.Rotation) / 180.0 * Math.PI).Transform(area);
			area = placement.Matrix.GetFlipMatrix().Transform(area);
			PdfStream stream = placement.Image.hmub;
			IStreamObject colorSpace = ((INamedValueMap)stream).GetChild(StringDecoder2.GetString(1580231921));
			INumericValue bitsPerComponent = ((INamedValueMap)stream).GetChild(StringDecoder2.GetString(1580231550)).GetSm();
			bool isBilevel;
			// Bilevel means 1 bit per component. When the color space entry carries a name, it
			// must also equal one specific name.
			if (colorSpace != null && colorSpace.HasYuv())
			{
				isBilevel = colorSpace.GetYuv().ToString() == StringDecoder2.GetString(1580633118) && bitsPerComponent.UIntValue() == 1u;
			}
			else
			{
				isBilevel = bitsPerComponent.UIntValue() == 1u;
			}
			IChannelState maskState = null;
			string maskKey = null;
			INamedValueMap imageDictionary = placement.Image.hmvb().__na9da9eac0c02df734c1add76();
			// Masks under two dictionary keys are cleared in the same area. If both are present,
			// the second key's mask and key are the ones reattached further down.
			if (imageDictionary.ContainsKey(StringDecoder2.GetString(1580228758)))
			{
				maskState = imageDictionary[StringDecoder2.GetString(1580228758)].GetWav();
				maskKey = StringDecoder2.GetString(1580228758);
				if (maskState != null)
				{
					ClearSoftMaskRegion(maskState, area, placement.Rectangle);
				}
			}
			if (imageDictionary.ContainsKey(StringDecoder2.GetString(1580228765)))
			{
				maskState = imageDictionary[StringDecoder2.GetString(1580228765)].GetWav();
				maskKey = StringDecoder2.GetString(1580228765);
				if (maskState != null)
				{
					ClearMaskRegion(maskState, area, placement.Rectangle);
				}
			}
			// Decoded bitmaps are cached per page, keyed by the image's
			// __n36ed031f86baed71a7a0b0b7() value. A second redaction of the same image starts
			// from the already edited bitmap.
			if (!page.Resources.Images.hmvp().TryGetValue(placement.Image.hmvb().__n36ed031f86baed71a7a0b0b7(), out var bitmap))
			{
				bitmap = placement.Image.hmul(isBilevel ? ImageFormat.Tiff : ImageFormat.Jpeg);
				page.Resources.Images.hmvp().Add(placement.Image.hmvb().__n36ed031f86baed71a7a0b0b7(), bitmap);
			}
			// Pixel region with Y flipped. A 400x200 bitmap on a 200x100 placement with area LLX
			// 50, URY 80, 20x10 gives left 100, top 200 - 160 = 40, width 40, height 20.
			double scaleX = (double)bitmap.Width / placement.Rectangle.Width;
			double scaleY = (double)bitmap.Height / placement.Rectangle.Height;
			int left = (int)Math.Round(area.LLX * scaleX);
			int top = (int)Math.Round((double)bitmap.Height - area.URY * scaleY);
			int width = (int)Math.Round(area.Width * scaleX);
			int height = (int)Math.Round(area.Height * scaleY);
			// Regions starting beyond the bitmap are skipped. Others are clipped to the right and
			// bottom edges and skipped if nothing remains.
			if (left > bitmap.Width || top > bitmap.Height)
			{
				continue;
			}
			if (left + width > bitmap.Width)
			{
				width = bitmap.Width - left;
			}
			if (top + height > bitmap.Height)
			{
				height = bitmap.Height - top;
			}
			if (width <= 0 || height <= 0)
			{
				continue;
			}
			System.Drawing.Rectangle region = new System.Drawing.Rectangle(left, top, width, height);
			MemoryStream memoryStream = new MemoryStream();
			if (isBilevel)
			{
				// Bilevel path: fill the bits, save as TIFF with compression value 4 (CCITT Group
				// 4 in GDI+), reload it, and copy its strip data and compression settings into the
				// PDF stream.
				ImageEncoder.FillBinaryRegion(bitmap, region, color);
				ImageCodecInfo imageCodecInfo = XImageCollection.hmvr(ImageFormat.Tiff);
				System.Drawing.Imaging.Encoder encoder = System.Drawing.Imaging.Encoder.Compression;
				EncoderParameters encoderParameters = new EncoderParameters(1);
				encoderParameters.Param[0] = new EncoderParameter(encoder, 4L);
				bitmap.Save(memoryStream, imageCodecInfo, encoderParameters);
				memoryStream.Seek(0L, SeekOrigin.Begin);
				TiffImage tiffImage = (TiffImage)SelneNo.Image.Load(memoryStream);
				try
				{
					XImageCollection.hmwm(tiffImage, out var compressions);
					byte[] bytes = ImageEncoder.ReadTiffStripData(tiffImage);
					XImageCollection.hmwl(tiffImage, stream, compressions, bytes);
					XImageCollection.hmwo(stream);
				}
				finally
				{
					((IDisposable)tiffImage)?.Dispose();
				}
			}
			else
			{
				// GDI+ Graphics cannot draw on indexed pixel formats, so 8-bit indexed bitmaps are
				// filled through ImageEncoder.FillGrayRegion instead.
				if (bitmap.PixelFormat == PixelFormat.Format8bppIndexed)
				{
					ImageEncoder.FillGrayRegion(bitmap, region, color);
				}
				else
				{
					using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
					using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(color))
					{
						graphics.FillRectangle(brush, region);
					}
				}
				// Re-encodes as JPEG and replaces the stream data using a DCT filter, then records
				// the matching filter name.
				bitmap.Save(memoryStream, ImageFormat.Jpeg);
				memoryStream.Seek(0L, SeekOrigin.Begin);
				IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.DCTDecode);
				INamedValueMap parameters = new DictionaryNode((DocumentContext)stream);
				stream.__n4f75e3a1f49340b3f262d0dc().__nf3c2f16d2017e273fd2cbc9a(filter, parameters, memoryStream);
				((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580232699), new PathReference(StringDecoder2.GetString(1580223601)));
			}
			((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1580250535)));
			((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580230355), new PathReference(StringDecoder2.GetString(1580461630)));
			((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580725513), new NumericValue4((double)bitmap.Width));
			((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580722793), new NumericValue4((double)bitmap.Height));
			// The image-mask flag is re-set on the stream when the placement's image was a mask.
			if (isMask)
			{
				((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231431), new PdfBoolean(true));
			}
			// Reattaches the cleared mask to the stream under the key it was read from.
			if (maskState != null)
			{
				((INamedValueMap)stream).SetChild(maskKey, (IStreamObject)maskState);
			}
			// Color space and bits-per-component follow the bitmap's pixel format. A 1-bit image
			// mask drops its color space entry, and 8-bit indexed shares the 8-bit RGB entries.
			// Other formats leave both entries as they were.
			switch (bitmap.PixelFormat)
			{
			case PixelFormat.Format1bppIndexed:
				if (isMask)
				{
					if (((INamedValueMap)stream).ContainsKey(StringDecoder2.GetString(1580231921)))
					{
						((INamedValueMap)stream).RemoveChild(StringDecoder2.GetString(1580231921));
					}
				}
				else
				{
					((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231921), new PathReference(StringDecoder2.GetString(1580633118)));
				}
				((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231550), new NumericValue4(1d));
				break;
			case PixelFormat.Format16bppGrayScale:
				((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231921), new PathReference(StringDecoder2.GetString(1580633118)));
				((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231550), new NumericValue4(16d));
				break;
			case PixelFormat.Format48bppRgb:
				((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231921), new PathReference(StringDecoder2.GetString(1580633129)));
				((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231550), new NumericValue4(16d));
				break;
			case PixelFormat.Format24bppRgb:
			case PixelFormat.Format8bppIndexed:
			case PixelFormat.Format32bppArgb:
				((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231921), new PathReference(StringDecoder2.GetString(1580633129)));
				((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580231550), new NumericValue4(8d));
				break;
			}
		}
	}

	/// <summary>
	/// An annotation is removed only when its center point lies in rect; one that merely overlaps
	/// stays. Matches are collected first so page.Annotations is not changed while being
	/// enumerated.
	/// </summary>
	public static void RemoveAnnotationsInRect(Page page, Rectangle rect)
	{
		List<Annotation> list = new List<Annotation>();
		AnnotationCollection annotations = page.Annotations;
		foreach (Annotation item in annotations)
		{
			if (rect.Contains(item.Rect.Center(), false))
			{
				list.Add(item);
			}
		}
		foreach (Annotation annotation in list)
		{
			page.Annotations.Delete(annotation);
			Field field = null;
			// Looks for a form widget with the same __n36ed031f86baed71a7a0b0b7() value as the
			// deleted annotation, and deletes only the first such field from the form.
			foreach (WidgetAnnotation widget in page.hjxx.Form)
			{
				if (widget.heal().__n36ed031f86baed71a7a0b0b7() == annotation.heal().__n36ed031f86baed71a7a0b0b7())
				{
					field = (Field)widget;
					break;
				}
			}
			if (field != null)
			{
				page.hjxx.Form.Delete(field);
			}
		}
	}

	/// <summary>
	/// Six operators: save state, set fill and stroke color, add the rectangle path, fill, restore.
	/// The save/restore pair keeps the color change from affecting later content.
	/// </summary>
	public static List<Operator> CreateFillOperators(Rectangle rect, System.Drawing.Color color)
	{
		return new List<Operator>
		{
			new DraneZo.Operators.GSave(),
			new DraneZo.Operators.SetRGBColor(color),
			new DraneZo.Operators.SetRGBColorStroke(color),
			new DraneZo.Operators.Re(rect.LLX, rect.LLY, rect.Width, rect.Height),
			new DraneZo.Operators.Fill(),
			new DraneZo.Operators.GRestore()
		};
	}

	/// <summary>
	/// Text is cleared, then images are filled, then annotations are removed, all with the same
	/// rect.
	/// </summary>
	public static void RedactPage(Page page, Rectangle rect, System.Drawing.Color color)
	{
		ClearPageText(page, rect);
		DrawRedactionFills(page, rect, color);
		RemoveAnnotationsInRect(page, rect);
	}

	/// <summary>
	/// usage maps image names to counts from absorber.hils(). A placement whose image name counts
	/// more than once, or for which hilm() is true, goes through hill() before its image is edited.
	/// </summary>
	private static void EnsureUniqueImage(ImagePlacementAbsorber absorber, ImagePlacement placement)
	{
		Dictionary<string, int> usage = absorber.hils();
		if ((usage.TryGetValue(placement.Image.GetNameInCollection(), out var count) && count > 1) || placement.hilm())
		{
			placement.hill();
		}
	}
}
