/*
 * Redacts one rectangular area of a page. Text inside it is cut out of text lines or segments,
 * image pixels under it are painted with a color and re-encoded, and annotations whose centre lies
 * in it are removed along with any form field sharing their object index. RedactPage runs the
 * text, image and annotation steps in that order. Image redaction maps the page area into each
 * placement's own coordinates, undoing rotation and flip, then into pixel coordinates, and clears
 * the same region in any attached mask before painting. Decoded bitmaps are cached per page by
 * image object index, so later placements of one image reuse and repaint the same bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using SelneNo.FileFormats.Tiff.Enums;

internal sealed class PageRedactor
{
    /// <summary>
    /// The array is read as LLX, LLY, URX, URY, the same order the Rectangle constructor takes
    /// elsewhere in this class.
    /// </summary>
    private static DraneZo.Rectangle ToRectangle(double[] coordinates)
    {
        return new global::DraneZo.Rectangle(coordinates[0], coordinates[1], coordinates[2], coordinates[3]);
    }

    /// <summary>
    /// Only lines whose box meets the area are changed. For each such line, the outermost
    /// characters touching the area are found and handed to the line's cut method.
    /// </summary>
    public static void RedactPageText(DraneZo.Page page, DraneZo.Rectangle area)
    {
        // Shrinks the area by one unit on every side, so a line whose box only reaches within one
        // unit of the original edge is not treated as intersecting.
        area = new global::DraneZo.Rectangle(area.LLX + 1.0, area.LLY + 1.0, area.URX - 1.0, area.URY - 1.0);
        global::PageTextReader reader = new global::PageTextReader(page);
        List<global::TextLine> lines = new List<global::TextLine>();
        // Lines are gathered into a list first and changed in a second pass, so the reader's
        // sequence is fully enumerated before any line is modified.
        foreach (global::TextLine line in reader.dgfr().akvx())
        {
            lines.Add(line);
        }

        foreach (global::TextLine line in lines)
        {
            string text = line.dino().ezsh();
            // Tests the box of the whole line, characters 0 through Length-1, before searching for
            // the affected character range.
            if (ToRectangle(line.diot(0, text.Length - 1, true)).IsIntersect(area))
            {
                // Grows the prefix 0..first until its box meets the area. For "ABCDEF" with the
                // area over C and D, prefixes A and AB miss and ABC hits, giving first = 2. The
                // whole line already intersects, so the loop stops by the last index at the
                // latest.
                int first = 0;
                while (true)
                {
                    if (ToRectangle(line.diot(0, first, true)).IsIntersect(area))
                    {
                        break;
                    }

                    first++;
                    if (first >= text.Length)
                    {
                        break;
                    }
                }

                // Mirrors the forward scan using suffixes. In the same example, F and EF miss and
                // DEF hits, giving last = 3.
                int last = text.Length - 1;
                while (true)
                {
                    if (ToRectangle(line.diot(last, text.Length - 1, true)).IsIntersect(area))
                    {
                        break;
                    }

                    last--;
                    if (last < 0)
                    {
                        break;
                    }
                }

                // Passes the inclusive range first..last. The out value, when not null, holds text
                // that is repositioned below.
                line.__ne8ff73fc93c191048b309c43(first, last, out var remainder);
                if (remainder != null)
                {
                    // Places the remainder at the coordinates reported for its character 0,
                    // measured from the descender origin.
                    remainder.dirh((float)remainder.dinv(0), (float)remainder.dinw(0), global::DraneZo.Text.CoordinateOrigin.Descender);
                }

                line.diqn();
            }
        }
    }

    /// <summary>
    /// Cuts every absorbed segment that meets the area down to the characters sticking out past its
    /// left and right edges. A segment lying wholly inside the area, with neither edge overhanging,
    /// ends with empty text.
    /// </summary>
    private static void TrimFragments(global::DraneZo.Text.TextFragmentAbsorber absorber, DraneZo.Rectangle area)
    {
        foreach (global::DraneZo.Text.TextFragment textFragment in absorber.TextFragments)
        {
            List<global::DraneZo.Text.TextSegment> addedSegments = new List<global::DraneZo.Text.TextSegment>();
            foreach (global::DraneZo.Text.TextSegment textSegment in textFragment.Segments)
            {
                _ = textSegment.TextState;
                if (!textSegment.Rectangle.IsIntersect(area))
                {
                    continue;
                }

                string segmentText = textSegment.Text;
                // Stays empty unless a left overhang is found. That is why a segment fully inside
                // the area is cleared.
                string text = string.Empty;
                int parts = 0;
                // Adds characters from the start until their measured width exceeds the overhang,
                // keeping the character that crosses the edge. With 5-unit glyphs and a 12-unit
                // overhang, "A" is 5 and "AB" is 10, then "ABC" is 15 and ends the loop.
                if (textSegment.Rectangle.LLX < area.LLX)
                {
                    double leftOverlap = area.LLX - textSegment.Rectangle.LLX;
                    for (int i = 0; i < segmentText.Length; i++)
                    {
                        text += segmentText[i];
                        if (textSegment.TextState.MeasureString(text) > leftOverlap)
                        {
                            break;
                        }
                    }

                    parts++;
                }

                global::DraneZo.Text.TextSegment tailSegment = null;
                // Same measurement from the end of the text backwards, producing the tail that
                // sticks out past the right edge.
                if (textSegment.Rectangle.URX > area.URX)
                {
                    double rightOverlap = textSegment.Rectangle.URX - area.URX;
                    string tailText = string.Empty;
                    for (int i = segmentText.Length - 1; i >= 0; i--)
                    {
                        tailText = segmentText[i] + tailText;
                        if (textSegment.TextState.MeasureString(tailText) > rightOverlap)
                        {
                            break;
                        }
                    }

                    tailSegment = textSegment;
                    // When both sides overhang, the original segment keeps the left part and a new
                    // segment carries the tail. When only the right overhangs, the original
                    // segment itself becomes the tail.
                    if (parts > 0)
                    {
                        tailSegment = new global::DraneZo.Text.TextSegment();
                        addedSegments.Add(tailSegment);
                    }
                    else
                    {
                        text = tailText;
                    }

                    // The tail is right-aligned to the old right edge and keeps the same baseline.
                    // With URX 200 and a tail measuring 30, it starts at x 170.
                    tailSegment.Position = new global::DraneZo.Text.Position(textSegment.Rectangle.URX - textSegment.TextState.MeasureString(tailText), textSegment.Position.YIndent);
                    tailSegment.Text = tailText;
                    parts++;
                }

                // Skipped when the segment itself became the tail, because its text was already
                // set to the tail text.
                if (textSegment != tailSegment)
                {
                    textSegment.Text = text;
                }
            }

            // New tail segments are appended only after the segment loop ends, so the collection
            // enumerated there is not altered while it runs.
            foreach (global::DraneZo.Text.TextSegment item in addedSegments)
            {
                int count = textFragment.Segments.Count;
                textFragment.Segments[count].hdqa().dilh.akyi();
                textFragment.Segments.Add(item);
            }
        }
    }

    /// <summary>
    /// Applies the segment trimming to every text fragment absorbed from the form XObject.
    /// </summary>
    public static void RedactFormText(DraneZo.XForm form, DraneZo.Rectangle area)
    {
        DraneZo.Text.TextFragmentAbsorber textFragmentAbsorber = new DraneZo.Text.TextFragmentAbsorber();
        textFragmentAbsorber.Visit(form);
        TrimFragments(textFragmentAbsorber, area);
    }

    /// <summary>
    /// Same trimming as for forms, applied to fragments absorbed from the page.
    /// </summary>
    public static void TrimPageText(DraneZo.Page page, DraneZo.Rectangle area)
    {
        DraneZo.Text.TextFragmentAbsorber textFragmentAbsorber = new DraneZo.Text.TextFragmentAbsorber();
        textFragmentAbsorber.Visit(page);
        TrimFragments(textFragmentAbsorber, area);
    }

    /// <summary>
    /// Accepts exactly the four pixel depths (1, 4, 8 and 16 bits) that the pixel-clearing switch
    /// in ClearSoftMaskRegion handles.
    /// </summary>
    private static bool IsSupportedMaskFormat(global::System.Drawing.Bitmap bitmap)
    {
        if (bitmap.PixelFormat == global::System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
        {
            return true;
        }

        if (bitmap.PixelFormat == global::System.Drawing.Imaging.PixelFormat.Format4bppIndexed)
        {
            return true;
        }

        if (bitmap.PixelFormat == global::System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
        {
            return true;
        }

        return bitmap.PixelFormat == global::System.Drawing.Imaging.PixelFormat.Format16bppGrayScale;
    }

    /// <summary>
    /// Zeroes the masked area in a decoded copy of the mask image. It then widens every pixel to
    /// one byte, re-encodes the result with the CcittFax codec, and rewrites the mask's stream and
    /// six dictionary entries. An unsupported pixel format disposes the bitmap and throws
    /// NotSupportedException.
    /// </summary>
    private static void ClearSoftMaskRegion(global::IContentNode mask, DraneZo.Rectangle area, DraneZo.Rectangle bounds)
    {
        global::System.Drawing.Bitmap bitmap = new global::DraneZo.XImage(mask.__n9341910811851e1f3803af4c()).hegh();
        if (!IsSupportedMaskFormat(bitmap))
        {
            bitmap.Dispose();
            throw new global::System.NotSupportedException(global::StringTable.aeqn(-567113115));
        }

        // Pixels per page unit. For 200x100 bounds and a 400x200 bitmap, both scales are 2, so an
        // area with LLX 10, URY 80, width 50 and height 20 maps to x 20, y (100-80)*2 = 40, width
        // 100 and height 40.
        double scaleX = (double)bitmap.Width / bounds.Width;
        double scaleY = (double)bitmap.Height / bounds.Height;
        global::System.Drawing.Rectangle rect = new global::System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
        // The row index counts down from the top, so the area's upper edge is subtracted from the
        // bounds height to flip from page coordinates.
        global::System.Drawing.Rectangle region = new global::System.Drawing.Rectangle((int)(area.LLX * scaleX), (int)((bounds.Height - area.URY) * scaleY), (int)(area.Width * scaleX), (int)(area.Height * scaleY));
        global::System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(rect, global::System.Drawing.Imaging.ImageLockMode.ReadWrite, bitmap.PixelFormat);
        // Stride is negative for bottom-up bitmaps, so its absolute value sizes the managed
        // buffer.
        int stride = global::System.Math.Abs(bitmapData.Stride);
        byte[] pixels = new byte[stride * rect.Height];
        global::System.IntPtr scan = bitmapData.Scan0;
        for (int i = 0; i < bitmap.Height; i++)
        {
            // Copies one row at a time, stepping by the signed stride in source memory. This keeps
            // row i at i*stride in the array whichever way the bitmap is stored.
            global::System.Runtime.InteropServices.Marshal.Copy(new global::System.IntPtr((long)scan + i * bitmapData.Stride), pixels, i * stride, stride);
        }

        int bitsPerPixel = global::System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat);
        for (int j = region.Top; j < region.Bottom; j++)
        {
            for (int k = region.Left; k < region.Right; k++)
            {
                // The byte offset is the bit position divided by 8. At 1 bit per pixel, x 10 is
                // byte 1; at 4 bits it is byte 5; at 16 bits it is byte 20.
                int offset = j * stride + (k * bitsPerPixel >> 3);
                switch (bitsPerPixel)
                {
                    case 1:
                        // Clears one bit, most significant first. For x 10, 128 >> 2 = 0x20 is
                        // removed from byte 1.
                        pixels[offset] &= (byte)(~(128 >> (k & 7)));
                        break;
                    case 8:
                        pixels[offset] = 0;
                        break;
                    case 16:
                        pixels[offset] = 0;
                        pixels[offset + 1] = 0;
                        break;
                    case 4:
                        // Odd x keeps the high nibble (mask 240) and even x keeps the low nibble
                        // (mask 15), so the other nibble of the byte becomes zero.
                        pixels[offset] &= (byte)((k % 2 != 0) ? 240 : 15);
                        break;
                }
            }
        }

        // Edits were made only to the managed array. The samples built next are read from that
        // array, not from the bitmap.
        bitmap.UnlockBits(bitmapData);
        // Samples are flattened to one byte per pixel, each pixel's value widened to 8 bits.
        byte[] samples = new byte[bitmap.Width * bitmap.Height];
        for (int l = 0; l < bitmap.Height; l++)
        {
            for (int m = 0; m < bitmap.Width; m++)
            {
                int sample = pixels[l * stride + (m * bitsPerPixel >> 3)];
                if (bitsPerPixel == 1)
                {
                    // A 1-bit pixel becomes 0 or 255.
                    sample = ((sample >> (7 - (m & 7))) & 1) * 255;
                }
                else if (bitsPerPixel == 4)
                {
                    // A 4-bit value times 17 spans 0 to 255, for example 15*17 = 255. At 16 bits,
                    // only the first byte of each pixel is kept.
                    sample = ((m % 2 == 0) ? (sample >> 4) : (sample & 15)) * 17;
                }
                samples[l * bitmap.Width + m] = (byte)sample;
            }
        }

        global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(samples);
        global::IStreamCodec codec = global::ObjectFactory.gfyv(global::ObjectKind.CcittFax);
        global::IBinaryTransformer encoder = global::CodecFactory.byxs(global::ObjectKind.CcittFax);
        global::DictionaryObject parameters = new global::DictionaryObject(mask);
        // The parameters dictionary is created from the mask, and the same instance is given to
        // both the encoder and the stream writer.
        byte[] encoded = encoder.__n5fee2c3deaf93e86e1a2047b(memoryStream.ToArray(), new object[1] { parameters });
        mask.__n9341910811851e1f3803af4c().__n8192ba53d2a7ccfde259b7a6().__n42db98bb2d00e85e66b4f7d9(codec, parameters, new global::System.IO.MemoryStream(encoded));
        // After the stream is replaced, six dictionary entries are rewritten; two of them hold the
        // bitmap width and height, and one holds 8.
        mask.__n6dbbe2eebf78226b9dd674f4().__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566623964), new global::NameObject(global::StringTable.aeqn(-566449429)));
        mask.__n6dbbe2eebf78226b9dd674f4().__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566363439), new global::NameObject(global::StringTable.aeqn(-566357020)));
        mask.__n6dbbe2eebf78226b9dd674f4().__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566623936), new global::NumberObject(bitmap.Width));
        mask.__n6dbbe2eebf78226b9dd674f4().__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566616544), new global::NumberObject(bitmap.Height));
        mask.__n6dbbe2eebf78226b9dd674f4().__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566370057), new global::NameObject(global::StringTable.aeqn(-566527930)));
        mask.__n6dbbe2eebf78226b9dd674f4().__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566368402), new global::NumberObject(8.0));
        bitmap.Dispose();
    }

    /// <summary>
    /// Clears the area in a mask bitmap one bit per pixel, then saves the bitmap as JPEG and passes
    /// that stream, with the mask and its stream object, to heil.
    /// </summary>
    private static void ClearMaskRegion(global::IContentNode mask, DraneZo.Rectangle area, DraneZo.Rectangle bounds)
    {
        global::DraneZo.XImage xImage = new global::DraneZo.XImage(mask.__n9341910811851e1f3803af4c());
        global::System.Drawing.Bitmap bitmap = xImage.hegh();
        double scaleX = (double)bitmap.Width / bounds.Width;
        double scaleY = (double)bitmap.Height / bounds.Height;
        global::System.Drawing.Rectangle rect = new global::System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
        global::System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(rect, global::System.Drawing.Imaging.ImageLockMode.ReadWrite, bitmap.PixelFormat);
        byte[] pixels = new byte[bitmapData.Stride * rect.Height];
        // Copies the whole locked buffer in one block, stride times height, and later writes it
        // back the same way before unlocking.
        global::System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);
        global::System.Drawing.Rectangle region = new global::System.Drawing.Rectangle((int)(area.LLX * scaleX), (int)((bounds.Height - area.URY) * scaleY), (int)(area.Width * scaleX), (int)(area.Height * scaleY));
        for (int i = region.Top; i < region.Bottom; i++)
        {
            for (int j = region.Left; j < region.Right; j++)
            {
                // Byte j>>3 of row i holds pixel j, and bit 7-(j&7) is cleared. For j 9 that is
                // byte 1, mask 0x40.
                pixels[i * bitmapData.Stride + (j >> 3)] &= (byte)(~(1 << 7 - (j & 7)));
            }
        }

        global::System.Runtime.InteropServices.Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
        bitmap.UnlockBits(bitmapData);
        global::System.IO.MemoryStream input = new global::System.IO.MemoryStream();
        bitmap.Save(input, global::System.Drawing.Imaging.ImageFormat.Jpeg);
        global::DraneZo.XImageCollection.heil(input, mask, new global::DraneZo.XImageCollection.abgm(), mask.__n9341910811851e1f3803af4c());
    }

    /// <summary>
    /// For each image placement meeting the area, clears matching mask regions, paints the covered
    /// pixels with the color, and re-encodes the image into its own dictionary. Placements that
    /// don't meet the area, or whose pixel rectangle rounds to zero width or height, are left
    /// unchanged.
    /// </summary>
    public static void ReplaceImageRegions(DraneZo.Page page, DraneZo.Rectangle area, global::System.Drawing.Color color)
    {
        global::DraneZo.ImagePlacementAbsorber imagePlacementAbsorber = new global::DraneZo.ImagePlacementAbsorber();
        imagePlacementAbsorber.Visit(page);
        // Declared outside the loop but reassigned for each matching placement before it is read.
        bool isImageMask = false;
        foreach (global::DraneZo.ImagePlacement imagePlacement in imagePlacementAbsorber.ImagePlacements)
        {
            if (!imagePlacement.Rectangle.IsIntersect(area))
            {
                continue;
            }

            EnsureImageUnique(imagePlacementAbsorber, imagePlacement);
            isImageMask = imagePlacement.Image.ImageMask;
            DraneZo.Rectangle region = new global::DraneZo.Rectangle(imagePlacement.Rectangle.LLX, imagePlacement.Rectangle.LLY, imagePlacement.Rectangle.URX, imagePlacement.Rectangle.URY);
            region.IntersectWith(area);
            // Translates the intersection so it is measured from the placement's lower-left
            // corner.
            region = new global::DraneZo.Rectangle(region.LLX - imagePlacement.Rectangle.LLX, region.URY - imagePlacement.Rectangle.LLY, region.URX - imagePlacement.Rectangle.LLX, region.LLY - imagePlacement.Rectangle.LLY);
            // Undoes the placement rotation. A Rotation of 90 gives an angle of -90/180*PI, which
            // is -PI/2 radians.
            region = global::DraneZo.Matrix.Rotation((0.0 - imagePlacement.Rotation) / 180.0 * global::System.Math.PI).Transform(region);
            region = imagePlacement.Matrix.GetFlipMatrix().Transform(region);
            global::IContainerNode container = imagePlacement.Image.hefx;
            global::PdfObject entry = container.Get(global::StringTable.aeqn(-566370057));
            global::INumericValue numericEntry = container.Get(global::StringTable.aeqn(-566368402)).__nb0f8f71776a1f22eea3757c3();
            // If the first looked-up entry exists and passes its check, the image counts as
            // bilevel only when that entry's text equals the table string and the numeric entry is
            // 1. Otherwise the numeric entry alone must be 1.
            bool isBilevel = (entry != null && entry.__n6022caef18a4e9dfb112b4b8()) ? (entry.__na733a962f100da5f6d9345a4().ToString() == global::StringTable.aeqn(-566527930) && numericEntry.GetUInt() == 1u) : (numericEntry.GetUInt() == 1u);
            global::IContentNode mask = null;
            string maskKey = null;
            global::IAttributeMap4 attributes = imagePlacement.Image.hegx().__n6dbbe2eebf78226b9dd674f4();
            // Both mask keys are checked in turn. If both are present, the second one found
            // overrides mask and maskKey, and only that one is restored later.
            if (attributes.ContainsKey(global::StringTable.aeqn(-566362346)))
            {
                mask = attributes[global::StringTable.aeqn(-566362346)].__ned39dfaaac3d6a5ffd920386();
                maskKey = global::StringTable.aeqn(-566362346);
                if (mask != null)
                {
                    ClearSoftMaskRegion(mask, region, imagePlacement.Rectangle);
                }
            }

            if (attributes.ContainsKey(global::StringTable.aeqn(-566362365)))
            {
                mask = attributes[global::StringTable.aeqn(-566362365)].__ned39dfaaac3d6a5ffd920386();
                maskKey = global::StringTable.aeqn(-566362365);
                if (mask != null)
                {
                    ClearMaskRegion(mask, region, imagePlacement.Rectangle);
                }
            }

            global::System.Drawing.Bitmap bitmap;
            // Decodes the image only on first use for this page, as TIFF when bilevel and as JPEG
            // otherwise. The result is cached by the image's object index.
            if (!page.Resources.Images.hehk().TryGetValue(imagePlacement.Image.hegx().GetIndex(), out bitmap))
            {
                bitmap = imagePlacement.Image.hegh((!isBilevel) ? ImageFormat.Jpeg : ImageFormat.Tiff);
                page.Resources.Images.hehk().Add(imagePlacement.Image.hegx().GetIndex(), bitmap);
            }

            double scaleX = (double)bitmap.Width / imagePlacement.Rectangle.Width;
            double scaleY = (double)bitmap.Height / imagePlacement.Rectangle.Height;
            // For a 300x150 bitmap on a 150x75 placement, the scale is 2. A region with LLX 10,
            // URY 60, width 30 and height 20 gives left 20, top 150-120 = 30, width 60 and height
            // 40.
            int left = (int)global::System.Math.Round(region.LLX * scaleX);
            int top = (int)global::System.Math.Round((double)bitmap.Height - region.URY * scaleY);
            int width = (int)global::System.Math.Round(region.Width * scaleX);
            int height = (int)global::System.Math.Round(region.Height * scaleY);
            // Rounding can push the rectangle one pixel past the bitmap, so width or height is cut
            // by one. A larger overrun is not adjusted.
            if (left + width > bitmap.Width)
            {
                width--;
            }

            if (top + height > bitmap.Height)
            {
                height--;
            }

            global::System.Drawing.Rectangle fillRectangle = new global::System.Drawing.Rectangle(left, top, width, height);
            if (fillRectangle.Width == 0 || fillRectangle.Height == 0)
            {
                continue;
            }

            global::System.IO.MemoryStream imageStream = new global::System.IO.MemoryStream();
            if (isBilevel)
            {
                // The bilevel path paints through TiffHelper, saves as TIFF, reloads the stream
                // with SelneNo, and writes the TIFF data into the container.
                global::TiffHelper.dlzw(bitmap, fillRectangle, color);
                global::System.Drawing.Imaging.ImageCodecInfo imageCodecInfo = global::DraneZo.XImageCollection.hehm(global::System.Drawing.Imaging.ImageFormat.Tiff);
                global::System.Drawing.Imaging.Encoder compression = global::System.Drawing.Imaging.Encoder.Compression;
                global::System.Drawing.Imaging.EncoderParameters parameters = new global::System.Drawing.Imaging.EncoderParameters(1);
                // 4 is the GDI+ EncoderValue.CompressionCCITT4 value for the Compression encoder
                // parameter.
                parameters.Param[0] = new global::System.Drawing.Imaging.EncoderParameter(compression, 4L);
                bitmap.Save(imageStream, imageCodecInfo, parameters);
                // Save leaves the stream at its end, so it is rewound before SelneNo reads
                // it.
                imageStream.Seek(0L, global::System.IO.SeekOrigin.Begin);
                global::SelneNo.FileFormats.Tiff.TiffImage tiffImage = (global::SelneNo.FileFormats.Tiff.TiffImage)global::SelneNo.Image.Load(imageStream);
                try
                {
                    TiffCompressions tiffCompression;
                    // Reports the compression used by the loaded TIFF, which is passed to heie
                    // together with the extracted data.
                    global::DraneZo.XImageCollection.heif(tiffImage, out tiffCompression);
                    byte[] tiffData = global::TiffHelper.dlzz(tiffImage);
                    global::DraneZo.XImageCollection.heie(tiffImage, container, tiffCompression, tiffData);
                    global::DraneZo.XImageCollection.heih(container);
                }
                finally
                {
                    if (tiffImage != null)
                        ((global::System.IDisposable)tiffImage).Dispose();
                }
            }
            else
            {
                // GDI+ cannot create a Graphics on an indexed bitmap, so 8-bit indexed images are
                // painted through TiffHelper instead.
                if (bitmap.PixelFormat == global::System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
                {
                    global::TiffHelper.dlzx(bitmap, fillRectangle, color);
                }
                else
                {
                    using (global::System.Drawing.Graphics g = global::System.Drawing.Graphics.FromImage(bitmap))
                    using (var brush = new global::System.Drawing.SolidBrush(color))
                    {
                        g.FillRectangle(brush, fillRectangle);
                    }
                }

                // The result is stored as JPEG data with the Dct codec, and one entry is set to a
                // fixed name.
                bitmap.Save(imageStream, global::System.Drawing.Imaging.ImageFormat.Jpeg);
                imageStream.Seek(0L, global::System.IO.SeekOrigin.Begin);
                global::IStreamCodec codec = global::ObjectFactory.gfyv(global::ObjectKind.Dct);
                global::DictionaryObject codecParameters = new global::DictionaryObject(container);
                container.__n8192ba53d2a7ccfde259b7a6().__n42db98bb2d00e85e66b4f7d9(codec, codecParameters, imageStream);
                container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566369303), new global::NameObject(global::StringTable.aeqn(-566387163)));
            }

            // Width and height come from the bitmap after painting, so they match the re-encoded
            // data.
            container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566623964), new global::NameObject(global::StringTable.aeqn(-566449429)));
            container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566363439), new global::NameObject(global::StringTable.aeqn(-566357020)));
            container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566623936), new global::NumberObject(bitmap.Width));
            container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566616544), new global::NumberObject(bitmap.Height));
            // Restores the image-mask flag that was read from the image before redaction.
            if (isImageMask)
            {
                container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566368379), new global::BooleanObject(true));
            }

            // Reattaches the mask object under the last mask key found.
            if (mask != null)
            {
                container.__nbabc70586068ea2e0cc5be28(maskKey, (global::PdfObject)mask);
            }

            // Sets the two format entries from the bitmap pixel format. For a 1-bit image mask,
            // the first entry is removed instead of set. Pixel formats not listed here leave both
            // entries untouched.
            switch (bitmap.PixelFormat)
            {
                case global::System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                    if (isImageMask)
                    {
                        if (container.ContainsKey(global::StringTable.aeqn(-566370057)))
                        {
                            container.Remove(global::StringTable.aeqn(-566370057));
                        }
                    }
                    else
                    {
                        container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566370057), new global::NameObject(global::StringTable.aeqn(-566527930)));
                    }

                    container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566368402), new global::NumberObject(1.0));
                    break;
                case global::System.Drawing.Imaging.PixelFormat.Format16bppGrayScale:
                    container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566370057), new global::NameObject(global::StringTable.aeqn(-566527930)));
                    container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566368402), new global::NumberObject(16.0));
                    break;
                case global::System.Drawing.Imaging.PixelFormat.Format48bppRgb:
                    container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566370057), new global::NameObject(global::StringTable.aeqn(-566527913)));
                    container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566368402), new global::NumberObject(16.0));
                    break;
                case global::System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                case global::System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                case global::System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                    container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566370057), new global::NameObject(global::StringTable.aeqn(-566527913)));
                    container.__nbabc70586068ea2e0cc5be28(global::StringTable.aeqn(-566368402), new global::NumberObject(8.0));
                    break;
            }
        }
    }

    /// <summary>
    /// Removes each annotation whose rectangle centre lies in the area, then deletes the first form
    /// field whose widget has the same object index. An annotation partly inside the area but
    /// centred outside it is kept.
    /// </summary>
    public static void RemoveAnnotations(DraneZo.Page page, DraneZo.Rectangle area)
    {
        List<global::DraneZo.Annotations.Annotation> list = new List<global::DraneZo.Annotations.Annotation>();
        // Matches are collected before any deletion, so the page's annotation collection is not
        // changed while it is enumerated.
        foreach (global::DraneZo.Annotations.Annotation item in page.Annotations)
        {
            if (!area.Contains(item.Rect.Center(), false))
            {
                continue;
            }

            list.Add(item);
        }

        foreach (global::DraneZo.Annotations.Annotation annotation in list)
        {
            page.Annotations.Delete(annotation);
            global::DraneZo.Forms.Field field = null;
            foreach (global::DraneZo.Annotations.WidgetAnnotation widget in page.hbfg.Form)
            {
                // Annotation and widget are matched by object index, not by reference.
                if (widget.gvvx().GetIndex() == annotation.gvvx().GetIndex())
                {
                    field = (global::DraneZo.Forms.Field)widget;
                    break;
                }
            }

            if (field != null)
            {
                page.hbfg.Form.Delete(field);
            }
        }
    }

    /// <summary>
    /// Returns a content sequence that fills the area with the color, setting both fill and stroke
    /// color. Because it is wrapped in save and restore, the color change does not carry over to
    /// operators placed after it.
    /// </summary>
    public static List<global::DraneZo.Operator> BuildFillOperators(DraneZo.Rectangle area, global::System.Drawing.Color color)
    {
        return new List<global::DraneZo.Operator>
        {
            new global::DraneZo.Operators.GSave(),
            new global::DraneZo.Operators.SetRGBColor(color),
            new global::DraneZo.Operators.SetRGBColorStroke(color),
            new global::DraneZo.Operators.Re(area.LLX, area.LLY, area.Width, area.Height),
            new global::DraneZo.Operators.Fill(),
            new global::DraneZo.Operators.GRestore()
        };
    }

    /// <summary>
    /// Each step absorbs the page on its own, so a step only sees the changes made by the steps
    /// before it.
    /// </summary>
    public static void RedactPage(DraneZo.Page page, DraneZo.Rectangle area, global::System.Drawing.Color color)
    {
        RedactPageText(page, area);
        ReplaceImageRegions(page, area, color);
        RemoveAnnotations(page, area);
    }

    /// <summary>
    /// Calls haek on the placement when the absorber's usage count for the image name is above 1.
    /// Otherwise it calls haek only when hael returns true.
    /// </summary>
    private static void EnsureImageUnique(DraneZo.ImagePlacementAbsorber absorber, DraneZo.ImagePlacement placement)
    {
        global::System.Collections.Generic.Dictionary<string, int> usageCounts = absorber.haer();
        int count;
        if (usageCounts.TryGetValue(placement.Image.GetNameInCollection(), out count) && count > 1)
        {
            placement.haek();
            return;
        }

        if (placement.hael())
        {
            placement.haek();
        }
    }
}
