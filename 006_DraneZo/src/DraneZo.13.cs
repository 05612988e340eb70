/*
 * Rewrites the image streams behind DraneZo.XImage objects and provides GDI+ bitmap helpers, with
 * three small types alongside. ImageEncoder reads pixels by locking a bitmap, copying its bytes
 * out with Marshal.Copy and walking them as four-byte pixels. It then compresses the new sample
 * bytes with the FlateDecode codec from ObjectFactory8 and writes them back through the stream's
 * Source(), together with size and bit-depth entries. ConvertToIndexedImage and ExtractRgbImage
 * stop without writing when their new data is larger than the value from
 * Source().__na73b4bbc4fe4f8e12e7ab26c() (ExtractRgbImage also stops when it is equal).
 * ApplyAlphaMask turns a soft-mask entry into 1-bit mask data and, when needed, pre-blended colour
 * data. The other helpers load, threshold, fill and inspect bitmaps, and the small types hold
 * curve points, table records and descriptor strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using SelneNo.FileFormats.Tiff;
using SelneNo.ImageOptions;

/// <summary>
/// Stateless apart from its arguments: every method works on the picture or bitmap it is given and
/// keeps nothing between calls.
/// </summary>
internal sealed class ImageEncoder
{
    /// <summary>
    /// Replaces the picture's colour samples with one index byte per pixel plus a palette stream,
    /// but only when there are at most 255 distinct colours and the compressed index data is not
    /// larger than the Source() value.
    /// </summary>
    private void ConvertToIndexedImage(DraneZo.XImage picture)
    {
        Dictionary<uint, int> dictionary = new Dictionary<uint, int>();
        // Receives one palette index byte per pixel, row by row, with no row padding.
        MemoryStream memoryStream = new MemoryStream();
        MemoryStream memoryStream2 = new MemoryStream();
        // The picture is round-tripped through BMP, and the decoded image is copied into a new
        // Bitmap so the copy stays usable after the decoded Image is disposed.
        picture.Save(memoryStream2, ImageFormat.Bmp);
        Bitmap bitmap;
        using (Image decoded = Image.FromStream(memoryStream2))
        {
            bitmap = new Bitmap(decoded);
        }
        BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
        try
        {
            byte[] array = new byte[bitmapData.Stride * bitmap.Height];
            Marshal.Copy(bitmapData.Scan0, array, 0, array.Length);
            for (int num2 = 0; num2 < bitmap.Height; num2++)
            {
                for (int num3 = 0; num3 < bitmap.Width; num3++)
                {
                    // Pixels are read as four bytes each, with bytes +2, +1 and +0 taken as red,
                    // green and blue and the fourth ignored.
                    int num4 = num2 * bitmapData.Stride + num3 * 4;
                    byte b = array[num4 + 2];
                    byte b2 = array[num4 + 1];
                    byte b3 = array[num4];
                    // Packs the colour as 0xRRGGBB, so red 255, green 128, blue 0 gives the key
                    // 0xFF8000.
                    uint key = ((uint)b << 16) | ((uint)b2 << 8) | b3;
                    if (!dictionary.ContainsKey(key))
                    {
                        // Indices are handed out in first-seen order: pixels red, blue, red become
                        // indices 0, 1, 0.
                        dictionary[key] = dictionary.Count;
                    }
                    int num5 = dictionary[key];
                    memoryStream.WriteByte((byte)num5);
                }
            }
            // Checked only after the whole scan. With 256 or more colours the method returns and
            // the stream is left as it was.
            if (dictionary.Count > 255)
            {
                return;
            }
            Dictionary<int, Color> dictionary2 = new Dictionary<int, Color>();
            foreach (KeyValuePair<uint, int> item in dictionary)
            {
                // Unpacks each key back into an opaque colour keyed by its index.
                dictionary2[item.Value] = Color.FromArgb(255, (int)item.Key >> 16 & 0xFF, (int)item.Key >> 8 & 0xFF, (int)item.Key & 0xFF);
            }
            MemoryStream memo = new MemoryStream();
            foreach (KeyValuePair<int, Color> item2 in dictionary2)
            {
                // Each palette entry is written as three bytes, in R, G, B order.
                memo.WriteByte(item2.Value.R);
                memo.WriteByte(item2.Value.G);
                memo.WriteByte(item2.Value.B);
            }
            PdfStream pdf = picture.hmub;
            IStreamFilter2 encoding = ResultFactory3.CreateByKind(ObjectKind3.FlateDecode);
            ByteCodec2 filter = ObjectFactory8.Create(ObjectKind3.FlateDecode);
            INamedValueMap fm = new DictionaryNode((DocumentContext)pdf);
            // The index bytes are compressed with fm passed as the argument. The same fm is handed
            // to the stream write below.
            byte[] array3 = filter.__n05e90b80aeaa85553735c909(memoryStream.ToArray(), new object[] { fm });
            // Compares against the compressed length, not the raw index length.
            if (pdf.Source().__na73b4bbc4fe4f8e12e7ab26c() < array3.Length)
            {
                return;
            }
            pdf.Source().__nf3c2f16d2017e273fd2cbc9a(encoding, fm, new MemoryStream(array3));
            ((INamedValueMap)pdf).SetChild(StringDecoder2.GetString(1580232699), new PathReference(StringDecoder2.GetString(1580223922)));
            ((INamedValueMap)pdf).SetChild(StringDecoder2.GetString(1580725513), new NumericValue4((double)bitmap.Width));
            ((INamedValueMap)pdf).SetChild(StringDecoder2.GetString(1580722793), new NumericValue4((double)bitmap.Height));
            ((INamedValueMap)pdf).SetChild(StringDecoder2.GetString(1580231550), new NumericValue4(8.0));
            ((INamedValueMap)pdf).SetChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1580250535)));
            ((INamedValueMap)pdf).SetChild(StringDecoder2.GetString(1580230355), new PathReference(StringDecoder2.GetString(1580461630)));
            // A new palette stream object, wrapped in a LazyPdfObject and inserted through the
            // cursor from __nbf4de1c10f1baece75e16c6f().
            LayeredContent palette = new LayeredContent((DocumentContext)pdf);
            IChannelState val = new LazyPdfObject((DocumentContext)pdf, pdf.__nbf4de1c10f1baece75e16c6f().GetStart(), 0, palette);
            pdf.__nbf4de1c10f1baece75e16c6f().Insert(val);
            palette.SetChild(StringDecoder2.GetString(1580232699), new PathReference(StringDecoder2.GetString(1580223922)));
            fm = new DictionaryNode((DocumentContext)pdf);
            // The palette bytes are compressed with an empty argument array and a fresh
            // DictionaryNode, unlike the index data, which passed fm.
            palette.Source().__nf3c2f16d2017e273fd2cbc9a(encoding, fm, new MemoryStream(filter.__n05e90b80aeaa85553735c909(memo.ToArray(), Array.Empty<object>())));
            // With three colours the array ends up holding two name references, the number 2 and
            // the palette object.
            JsonArrayNode colorSpace = new JsonArrayNode((DocumentContext)pdf);
            colorSpace.Add(new PathReference(StringDecoder2.GetString(1580292668)));
            colorSpace.Add(new PathReference(StringDecoder2.GetString(1580633129)));
            // The highest palette index goes into the colour-space array next to the palette stream.
            colorSpace.Add(new NumericValue4((double)(dictionary2.Count - 1)));
            colorSpace.Add((IStreamObject)val);
            // The colour-space array is also wrapped and inserted as its own object, while the
            // image entry receives the array itself.
            IChannelState val2 = new LazyPdfObject((DocumentContext)pdf, pdf.__nbf4de1c10f1baece75e16c6f().GetStart(), 0, colorSpace);
            ((INamedValueMap)pdf).SetChild(StringDecoder2.GetString(1580231921), colorSpace);
            pdf.__nbf4de1c10f1baece75e16c6f().Insert(val2);
        }
        finally
        {
            // Runs on both early returns too, so the lock is released and the bitmap disposed in
            // every case.
            bitmap.UnlockBits(bitmapData);
            bitmap.Dispose();
        }
    }

    /// <summary>
    /// Builds a detached Bitmap from the stream that the picture references under the entry
    /// ApplyAlphaMask checks for. It goes through BMP and copies the decoded image, so the result
    /// does not depend on the memory stream.
    /// </summary>
    private static Bitmap LoadSoftMaskBitmap(DraneZo.XImage picture)
    {
        DraneZo.XImage xImage = new DraneZo.XImage(((INamedValueMap)picture.hmub)[StringDecoder2.GetString(1580228758)].GetAbma());
        MemoryStream memoryStream = new MemoryStream();
        xImage.Save(memoryStream, ImageFormat.Bmp);
        Bitmap result;
        using (Image decoded = Image.FromStream(memoryStream))
        {
            result = new Bitmap(decoded);
        }
        return result;
    }

    /// <summary>
    /// Compresses imageBuffer and writes it into the stream behind imgElement. It then adds the
    /// width, height and bits-per-component entries plus two fixed name entries, and optional
    /// colour-space and boolean entries. ExtractRgbImage and ApplyAlphaMask both call it.
    /// </summary>
    private static void WriteImageStream(IChannelState imgElement, byte[] imageBuffer, int width, int height, int bpc, string colorSpaceName, bool isMask)
    {
        PdfStream pdf = imgElement.GetAbma();
        IStreamFilter2 encoding = ResultFactory3.CreateByKind(ObjectKind3.FlateDecode);
        ByteCodec2 filter = ObjectFactory8.Create(ObjectKind3.FlateDecode);
        INamedValueMap fm = new DictionaryNode((DocumentContext)pdf);
        // fm is passed to the codec and then to the Source() write, so both steps see the same
        // DictionaryNode.
        byte[] array = filter.__n05e90b80aeaa85553735c909(imageBuffer, new object[] { fm });
        pdf.Source().__nf3c2f16d2017e273fd2cbc9a(encoding, fm, new MemoryStream(array));
        ((INamedValueMap)pdf).AddChild(StringDecoder2.GetString(1580232699), new PathReference(StringDecoder2.GetString(1580223922)));
        ((INamedValueMap)pdf).AddChild(StringDecoder2.GetString(1580725513), new NumericValue4((double)width));
        ((INamedValueMap)pdf).AddChild(StringDecoder2.GetString(1580722793), new NumericValue4((double)height));
        ((INamedValueMap)pdf).AddChild(StringDecoder2.GetString(1580231550), new NumericValue4((double)bpc));
        ((INamedValueMap)pdf).AddChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1580250535)));
        ((INamedValueMap)pdf).AddChild(StringDecoder2.GetString(1580230355), new PathReference(StringDecoder2.GetString(1580461630)));
        // A null colorSpaceName adds no colour-space entry, as the 1-bit mask call relies on.
        if (colorSpaceName != null)
        {
            ((INamedValueMap)pdf).AddChild(StringDecoder2.GetString(1580231921), new PathReference(colorSpaceName));
        }
        // Only the mask call passes true, which adds a boolean true entry.
        if (isMask)
        {
            ((INamedValueMap)pdf).AddChild(StringDecoder2.GetString(1580231431), new PdfBoolean(true));
        }
    }

    /// <summary>
    /// Repacks the picture's pixels as 8-bit RGB with no row padding and rewrites the stream,
    /// unless the raw RGB bytes would not be smaller than the Source() value.
    /// </summary>
    internal static void ExtractRgbImage(DraneZo.XImage picture)
    {
        // Works on a copy of the bitmap from picture.hmum(), so locking it does not affect the
        // picture.
        Bitmap bitmap = new Bitmap(picture.hmum());
        BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
        MemoryStream memoryStream = new MemoryStream();
        byte[] array = new byte[bitmapData.Stride * bitmap.Height];
        Marshal.Copy(bitmapData.Scan0, array, 0, array.Length);
        for (int i = 0; i < bitmap.Height; i++)
        {
            for (int j = 0; j < bitmap.Width; j++)
            {
                // Four bytes per source pixel. Three are copied as R, G and B (offsets +2, +1, +0)
                // and the fourth is dropped, so each row becomes Width*3 bytes with no padding.
                int num = i * bitmapData.Stride + j * 4;
                memoryStream.WriteByte(array[num + 2]);
                memoryStream.WriteByte(array[num + 1]);
                memoryStream.WriteByte(array[num]);
            }
        }
        IStreamObject mask = null;
        // Both entries are read before the stream is rewritten and added back afterwards, so the
        // rewritten stream keeps them.
        if (((INamedValueMap)picture.hmub).ContainsKey(StringDecoder2.GetString(1580228765)))
        {
            mask = ((INamedValueMap)picture.hmub)[StringDecoder2.GetString(1580228765)];
        }
        IStreamObject softMask = null;
        if (((INamedValueMap)picture.hmub).ContainsKey(StringDecoder2.GetString(1580228758)))
        {
            softMask = ((INamedValueMap)picture.hmub)[StringDecoder2.GetString(1580228758)];
        }
        // Uses the uncompressed RGB length. For example, a 10x10 image gives 300 bytes, and the
        // method returns whenever the Source() value is 300 or less.
        if (memoryStream.Length >= picture.hmub.Source().__na73b4bbc4fe4f8e12e7ab26c())
        {
            bitmap.UnlockBits(bitmapData);
            bitmap.Dispose();
            return;
        }
        // The colour-space name here is the same reference ConvertToIndexedImage puts second in
        // its colour-space array.
        WriteImageStream(picture.hmvb(), memoryStream.ToArray(), bitmap.Width, bitmap.Height, 8, StringDecoder2.GetString(1580633129), false);
        if (mask != null)
        {
            ((INamedValueMap)picture.hmub).AddChild(StringDecoder2.GetString(1580228765), mask);
        }
        if (softMask != null)
        {
            ((INamedValueMap)picture.hmub).AddChild(StringDecoder2.GetString(1580228758), softMask);
        }
        bitmap.UnlockBits(bitmapData);
        bitmap.Dispose();
    }

    /// <summary>
    /// Converts a soft-mask entry into a 1-bit mask stream and removes the soft mask. Mask values
    /// in the middle band are instead pre-blended into the colour data. Returns at once when there
    /// is no soft-mask entry.
    /// </summary>
    internal static void ApplyAlphaMask(DraneZo.XImage picture)
    {
        if (!((INamedValueMap)picture.hmub).ContainsKey(StringDecoder2.GetString(1580228758)))
        {
            return;
        }
        Bitmap bitmap = LoadSoftMaskBitmap(picture);
        Bitmap image = new Bitmap(picture.hmum());
        double num;
        BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
        BitmapData bitmapData2 = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, image.PixelFormat);
        MemoryStream ms = new MemoryStream();
        byte b;
        MemoryStream memoryStream = new MemoryStream();
        // Mask bits go into memoryStream through bitWriter, one bit per pixel.
        BitWriter6 bitWriter = new BitWriter6(memoryStream);
        // Mask values above 224 or below 30 are treated as fully one way or the other, and values
        // from 30 to 224 are blended.
        byte b2 = 30;
        byte b3 = 224;
        try
        {
            byte[] array2 = new byte[bitmapData.Stride * bitmapData.Height];
            byte[] destination = new byte[bitmapData2.Stride * image.Height];
            Marshal.Copy(bitmapData.Scan0, array2, 0, array2.Length);
            Marshal.Copy(bitmapData2.Scan0, destination, 0, destination.Length);
            int needsTranslucency = 0;
            for (int num2 = 0; num2 < bitmap.Height; num2++)
            {
                for (int num3 = 0; num3 < bitmap.Width; num3++)
                {
                    // The loop uses the soft mask's width and height and reads the image at the
                    // same coordinates, so the two bitmaps are expected to have the same size.
                    int num5 = num2 * bitmapData.Stride + num3 * 4;
                    int num6 = num2 * bitmapData2.Stride + num3 * 4;
                    // Only the first byte of each four-byte mask pixel is used as the mask value.
                    b = array2[num5];
                    // Values above 224 keep the original colour and write bit 0.
                    if (b > b3)
                    {
                        ms.WriteByte(destination[num6 + 2]);
                        ms.WriteByte(destination[num6 + 1]);
                        ms.WriteByte(destination[num6]);
                        bitWriter.WriteBit(0);
                    }
                    else if (b < b2)
                    {
                        ms.WriteByte(destination[num6 + 2]);
                        ms.WriteByte(destination[num6 + 1]);
                        ms.WriteByte(destination[num6]);
                        // Values below 30 also keep the colour but write bit 1.
                        bitWriter.WriteBit(1);
                    }
                    else
                    {
                        // Blends the colour towards white by the mask value: with b = 128 the
                        // factor is about 0.502, so a channel of 0 becomes about 127 and a channel
                        // of 255 stays 255.
                        needsTranslucency++;
                        num = (double)(int)b / 255.0;
                        ms.WriteByte((byte)(255.0 * (1.0 - num) + (double)destination[num6 + 2] * num));
                        ms.WriteByte((byte)(255.0 * (1.0 - num) + (double)destination[num6 + 1] * num));
                        ms.WriteByte((byte)(255.0 * (1.0 - num) + (double)destination[num6] * num));
                        bitWriter.WriteBit(0);
                    }
                }
                // Flushing after each row makes every mask row start on a byte boundary, which the
                // 1-bit stream needs.
                bitWriter.Flush();
            }
            // A new stream object for the mask. It is wrapped in a LazyPdfObject here but not
            // inserted through the cursor.
            PdfStream maskStream = new LayeredContent((DocumentContext)picture.hmvb());
            IDocumentCursor cursor = picture.hmvb().__nbf4de1c10f1baece75e16c6f();
            IChannelState val = new LazyPdfObject((DocumentContext)picture.hmvb(), cursor.GetStart(), 0, (IStreamObject)maskStream);
            int width = image.Width;
            int height = image.Height;
            byte[] array3 = ms.ToArray();
            // The colour data is rewritten only when at least one pixel was blended. Otherwise the
            // original samples stay in place.
            if (needsTranslucency > 0)
            {
                WriteImageStream(picture.hmvb(), array3, width, height, 8, StringDecoder2.GetString(1580633129), false);
            }
            // Written as 1 bit per component with no colour space and the mask flag set.
            WriteImageStream(val, memoryStream.ToArray(), image.Width, image.Height, 1, null, true);
            ((INamedValueMap)picture.hmub).AddChild(StringDecoder2.GetString(1580228765), (IStreamObject)val);
            ((INamedValueMap)picture.hmub).RemoveChild(StringDecoder2.GetString(1580228758));
        }
        finally
        {
            // The finally block releases both locks and disposes both bitmaps, even when a write
            // fails.
            bitmap.UnlockBits(bitmapData);
            image.UnlockBits(bitmapData2);
            bitmap.Dispose();
            image.Dispose();
        }
    }

    /// <summary>
    /// The file is read into memory, and that stream stays open for the bitmap, as GDI+ needs.
    /// </summary>
    internal static Bitmap LoadBitmapFromFile(string path)
    {
        // File.ReadAllBytes reads the whole file at once, so the file itself is closed before
        // decoding starts.
        MemoryStream a = new MemoryStream(File.ReadAllBytes(path));
        return LoadBitmapFromStream(a);
    }

    /// <summary>
    /// Tries the GDI+ decoder first. On ArgumentException it rewinds the stream and decodes with
    /// SelneNo, then converts through PNG. The stream must be seekable.
    /// </summary>
    internal static Bitmap LoadBitmapFromStream(Stream stream)
    {
        try
        {
            return new Bitmap(stream);
        }
        catch (ArgumentException ex)
        {
            try
            {
                // The failed GDI+ attempt may have moved the stream position, so it is reset
                // before the second decoder reads.
                stream.Seek(0L, SeekOrigin.Begin);
                using (SelneNo.Image val = SelneNo.Image.Load(stream))
                {
                    // The loaded image is passed to XorEncodedRecord.SubmitDefault before it is
                    // saved as PNG.
                    XorEncodedRecord.SubmitDefault(val);
                    MemoryStream memoryStream = new MemoryStream();
                    val.Save(memoryStream, new PngOptions());
                    // The PNG memory stream is left open for the new Bitmap.
                    Bitmap bitmap = new Bitmap(memoryStream);
                    return bitmap;
                }
            }
            catch
            {
                // Any failure in the fallback is reported as an ArgumentException carrying the
                // first decoder's message, so callers see one exception type either way.
                throw new ArgumentException(ex.Message);
            }
        }
    }

    /// <summary>
    /// Returns a weighted brightness in the range 0 to 1, using weights 2, 3 and 1 for red, green
    /// and blue divided by 6 times 255.
    /// </summary>
    internal static float ComputeLuminance(byte r, byte g, byte b)
    {
        int num = r + r;
        // White gives (510 + 255 + 765) / 1530 = 1, pure red gives 510 / 1530 ≈ 0.333, and black
        // gives 0.
        float num2 = (float)(num + b + g + g + g) / 1530f;
        return num2;
    }

    internal static float ComputeLuminance(Color color)
    {
        return ComputeLuminance(color.R, color.G, color.B);
    }

    /// <summary>
    /// Fills a rectangle of a 1-bit bitmap with all-zero or all-one bits. Bitmaps of any other
    /// pixel format are left untouched.
    /// </summary>
    internal static void FillBinaryRegion(Bitmap bitmap, Rectangle rectangle, Color transparentColor)
    {
        if (bitmap.PixelFormat != PixelFormat.Format1bppIndexed)
        {
            return;
        }
        // A light colour (luminance above 0.5) fills with 0 bits and a dark one with 1 bits, so
        // white gives 0 and black gives 255.
        byte b = ((!(ComputeLuminance(transparentColor) > 0.5)) ? ((byte)255) : ((byte)0));
        BitmapData bitmapData = bitmap.LockBits(rectangle, ImageLockMode.ReadWrite | ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
        IntPtr scan = bitmapData.Scan0;
        int num = Math.Abs(bitmapData.Stride);
        int num2 = num * rectangle.Height;
        byte[] array = new byte[num2];
        // The smallest four-byte-aligned row size for the rectangle's width: a width of 20 gives
        // (20 + 31) / 32 * 4 = 4 bytes.
        int num3 = (rectangle.Width + 31) / 32 * 4;
        Marshal.Copy(scan, array, 0, num2);
        // When the locked stride equals that minimum, the whole buffer, padding included, is set
        // in one pass.
        if (num3 == Math.Abs(bitmapData.Stride))
        {
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = b;
            }
        }
        else
        {
            // Whole bytes are written up to the last multiple of 8. With a width of 20, pixels 0
            // to 15 are set a byte at a time and pixels 16 to 19 one bit at a time.
            int num4 = rectangle.Width / 8 * 8;
            for (int j = 0; j < rectangle.Height; j++)
            {
                int num5 = 0;
                while (num5 < rectangle.Width)
                {
                    int num6 = j * num + (num5 >> 3);
                    if (num5 < num4)
                    {
                        array[num6] = b;
                        num5 += 8;
                        continue;
                    }
                    if (b == 0)
                    {
                        // Bits are most-significant first: pixel 17 is mask 128 >> 1 = 0x40 in
                        // byte 2 of the row.
                        array[num6] &= (byte)(~(128 >> (num5 & 7)));
                    }
                    else
                    {
                        array[num6] = (byte)(array[num6] | (byte)(128 >> (num5 & 7)));
                    }
                    num5++;
                }
            }
        }
        Marshal.Copy(array, 0, scan, num2);
        bitmap.UnlockBits(bitmapData);
    }

    /// <summary>
    /// Fills a rectangle of an 8-bit indexed bitmap with a single byte value. Other pixel formats
    /// are left untouched.
    /// </summary>
    internal static void FillGrayRegion(Bitmap bitmap, Rectangle rectangle, Color transparentColor)
    {
        if (bitmap.PixelFormat != PixelFormat.Format8bppIndexed)
        {
            return;
        }
        // The value is the luminance scaled to 0–255, so white gives 255 and black gives 0.
        byte b = (byte)(ComputeLuminance(transparentColor) * 255f);
        BitmapData bitmapData = bitmap.LockBits(rectangle, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
        IntPtr scan = bitmapData.Scan0;
        int num = bitmapData.Stride * rectangle.Height;
        byte[] array = new byte[num];
        Marshal.Copy(scan, array, 0, num);
        // When rows are padded, only Width bytes per row are written and the padding bytes are
        // skipped.
        if (bitmapData.Stride > rectangle.Width)
        {
            int num2 = 0;
            int num3 = bitmapData.Stride - rectangle.Width;
            for (int i = 0; i < rectangle.Height; i++)
            {
                for (int j = 0; j < rectangle.Width; j++)
                {
                    array[num2++] = b;
                }
                num2 += num3;
            }
        }
        else
        {
            for (int k = 0; k < array.Length; k++)
            {
                array[k] = b;
            }
        }
        Marshal.Copy(array, 0, scan, num);
        bitmap.UnlockBits(bitmapData);
    }

    /// <summary>
    /// Returns a new 1-bit bitmap in which a pixel's bit is set when the first byte of the source's
    /// four-byte pixel is above 128. The caller owns the result.
    /// </summary>
    internal static Bitmap ToBinaryBitmap(Bitmap bitmap)
    {
        Bitmap bitmap2 = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format1bppIndexed);
        BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
        BitmapData bitmapData2 = bitmap2.LockBits(new Rectangle(0, 0, bitmap2.Width, bitmap2.Height), ImageLockMode.ReadWrite, bitmap2.PixelFormat);
        // Sized as Width*Height*4, so the source is read as four bytes per pixel.
        byte[] array = new byte[bitmap.Width * bitmap.Height * 4];
        Marshal.Copy(bitmapData.Scan0, array, 0, array.Length);
        byte[] array2 = new byte[bitmapData2.Height * bitmapData2.Stride];
        for (int i = 0; i < bitmap.Height; i++)
        {
            int num = i * bitmapData.Stride;
            int num2 = i * bitmapData2.Stride;
            int num3 = 0;
            while (num3 < bitmap.Width)
            {
                // Strict comparison: a value of 128 leaves the bit clear and 129 sets it.
                if (array[num] > 128)
                {
                    // Pixel 10 of a row sets mask 128 >> 2 = 0x20 in byte 1.
                    array2[num2 + (num3 >> 3)] |= (byte)(128 >> (num3 & 7));
                }
                num3++;
                num += 4;
            }
        }
        Marshal.Copy(array2, 0, bitmapData2.Scan0, array2.Length);
        bitmap2.UnlockBits(bitmapData2);
        bitmap.UnlockBits(bitmapData);
        return bitmap2;
    }

    /// <summary>
    /// Reads only the first strip, using its byte count and offset. Data in any later strips is not
    /// read.
    /// </summary>
    internal static byte[] ReadTiffStripData(TiffImage image)
    {
        byte[] array = new byte[image.ActiveFrame.FrameOptions.StripByteCounts[0]];
        image.DataStreamContainer.Stream.Seek(image.ActiveFrame.FrameOptions.StripOffsets[0], SeekOrigin.Begin);
        image.DataStreamContainer.Stream.Read(array, 0, array.Length);
        return array;
    }

    /// <summary>
    /// Saves through the TIFF codec that XImageCollection.hmvr returns, with one Compression
    /// parameter of value 4.
    /// </summary>
    internal static void SaveAsCompressedTiff(Image src, Stream ms)
    {
        ImageCodecInfo hmvr = DraneZo.XImageCollection.hmvr(ImageFormat.Tiff);
        System.Drawing.Imaging.Encoder compression = System.Drawing.Imaging.Encoder.Compression;
        EncoderParameters encoderParameters = new EncoderParameters(1);
        encoderParameters.Param[0] = new EncoderParameter(compression, 4L);
        src.Save(ms, hmvr, encoderParameters);
    }

    /// <summary>
    /// Creates a bitmap of the info's size and copies PixelBytes into it. The method returns
    /// ConvertToBgra's result, and the caller owns createdBitmap.
    /// </summary>
    internal static byte[] DecodeBitmapInfo(DraneZo.BitmapInfo bitmapInfo, out Bitmap createdBitmap)
    {
        byte[] result = null;
        int width = bitmapInfo.Width;
        int height = bitmapInfo.Height;
        PixelFormat pixelFormat;
        // A Format of 0 maps to 24-bit RGB, and any other value maps to 32-bit ARGB.
        if ((int)bitmapInfo.Format == 0)
        {
            pixelFormat = PixelFormat.Format24bppRgb;
        }
        else
        {
            pixelFormat = PixelFormat.Format32bppArgb;
        }
        createdBitmap = new Bitmap(width, height, pixelFormat);
        BitmapData bitmapData = createdBitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, createdBitmap.PixelFormat);
        try
        {
            // ConvertToBgra is called before PixelBytes is copied into the bitmap.
            result = bitmapInfo.ConvertToBgra();
            Marshal.Copy(bitmapInfo.PixelBytes, 0, bitmapData.Scan0, bitmapInfo.PixelBytes.Length);
        }
        finally
        {
            createdBitmap.UnlockBits(bitmapData);
        }
        return result;
    }

    /// <summary>
    /// Reports possible transparency from the pixel format, the palette flags, or any indexed
    /// palette entry whose alpha is below 255.
    /// </summary>
    internal static bool HasTransparency(Image img)
    {
        if (Image.IsAlphaPixelFormat(img.PixelFormat))
        {
            return true;
        }
        if (img.Palette.Flags == 1)
        {
            return true;
        }
        // Only indexed formats have their palette entries scanned. A single entry with alpha 254
        // is enough to return true.
        if ((img.PixelFormat & PixelFormat.Indexed) != 0)
        {
            for (int i = 0; i < img.Palette.Entries.Length; i++)
            {
                if (img.Palette.Entries[i].A != byte.MaxValue)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
/// <summary>
/// Holds three points passed in through the constructor and read back through the matching getters.
/// </summary>
internal sealed class BezierSegment : Pair6
{
    private PointF startPoint;

    private PointF controlPoint;

    private PointF endPoint;

    /// <summary>
    /// position becomes the start point, handleIn the control point and handleOut the end point.
    /// The base receives 4 and 13.
    /// </summary>
    public BezierSegment(PointF position, PointF handleIn, PointF handleOut)
        : base(4, 13)
    {
        SetStartPoint(position);
        SetControlPoint(handleIn);
        SetEndPoint(handleOut);
    }

    public PointF GetStartPoint()
    {
        return startPoint;
    }

    public void SetStartPoint(PointF value)
    {
        startPoint = value;
    }

    public PointF GetControlPoint()
    {
        return controlPoint;
    }

    public void SetControlPoint(PointF value)
    {
        controlPoint = value;
    }

    public PointF GetEndPoint()
    {
        return endPoint;
    }

    public void SetEndPoint(PointF value)
    {
        endPoint = value;
    }
}
/// <summary>
/// Reads a Lut8 table record: header fields, a nine-value matrix, curve tables and padded table
/// data.
/// </summary>
internal class PaletteRecord : TableStyleBase
{
    private float[] matrix;

    /// <summary>
    /// Fields must be read in stream order, so the sequence of reads here cannot be changed.
    /// </summary>
    public override void Deserialize(BigEndianReader6 operand)
    {
        // The first four bytes give the tag, and ValidateKind throws InvalidFormatException unless
        // it is Lut8.
        gisd = (ChunkTag)(int)operand.ReadUInt32BigEndian();
        ValidateKind();
        gise = operand.ReadUInt32BigEndian();
        FirstCount = operand.ReadByte();
        SecondCount = operand.ReadByte();
        byte bitsPerComponent = operand.ReadByte();
        // One byte is read and discarded.
        operand.ReadByte();
        // The nine fixed-point values are kept for SetDataKinds, which needs Deserialize to have
        // run first.
        matrix = operand.ReadFixedPoint32s(9);
        // In this class both counts are 256 without reading anything, but subclasses can read them
        // from the stream instead.
        ushort indexHival = ReadPointCount(operand);
        ushort idCount = ReadPointCount(operand);
        // Curves for LoadAllBorders are read first, then the LoadPadding data, then the curves for
        // LoadFirstBorders.
        ReadCurves(LoadAllBorders(), operand, indexHival);
        LoadPadding(bitsPerComponent, GetDefaultFlag()).fqwq(operand);
        ReadCurves(LoadFirstBorders(), operand, idCount);
    }

    /// <summary>
    /// Hands the stored matrix to LoadTabStops before the base class does its work.
    /// </summary>
    public override void SetDataKinds(ColorSpaceSignature name, ColorSpaceSignature newName)
    {
        LoadTabStops(matrix);
        base.SetDataKinds(name, newName);
    }

    protected override void ValidateKind()
    {
        if (gisd != ChunkTag.Lut8)
        {
            throw new InvalidFormatException();
        }
    }

    protected virtual ushort ReadPointCount(BigEndianReader6 operand)
    {
        return 256;
    }

    /// <summary>
    /// Reads idCount samples through ReadUnitBytes. Subclasses can read samples another way.
    /// </summary>
    protected virtual float[] ReadSamples(BigEndianReader6 operand, ushort idCount)
    {
        return operand.ReadUnitBytes(idCount);
    }

    /// <summary>
    /// Replaces every slot of tab with a new curve from RecordEntry4.Create and fills it with
    /// idLength samples.
    /// </summary>
    private void ReadCurves(CurveInterpolator2[] tab, BigEndianReader6 operand, ushort idLength)
    {
        for (byte b = 0; b < tab.Length; b = (byte)(b + 1))
        {
            tab[b] = (CurveInterpolator2)(object)RecordEntry4.Create(ChunkTag.Curve);
            tab[b].SetSamples(ReadSamples(operand, idLength));
        }
    }

    /// <summary>
    /// The flag passed to LoadPadding along with the bits-per-component byte.
    /// </summary>
    protected virtual byte GetDefaultFlag()
    {
        return 1;
    }
}
/// <summary>
/// Holds four strings: creator, title, category and description, each with a getter and setter
/// pair.
/// </summary>
internal class ItemDescriptor2
{
    /// <summary>
    /// Defaults to the namespace URI from the DocumentNamespaces instance unless the four-argument
    /// constructor replaces it.
    /// </summary>
    private string creator = DocumentNamespaces.GetInstance().GetNamespaceUri();

    private string title;

    /// <summary>
    /// Default category, kept by every constructor except the four-argument one.
    /// </summary>
    private string category = StringDecoder2.GetString(1580719115);

    private string description;

    /// <summary>
    /// Sets title and description only, so creator and category keep their defaults.
    /// </summary>
    internal ItemDescriptor2(string id, string langCode)
    {
        title = id;
        description = langCode;
    }

    /// <summary>
    /// Argument-to-field mapping: priority goes to category, id to title, langCode to description
    /// and contactName to creator.
    /// </summary>
    internal ItemDescriptor2(string priority, string id, string langCode, string contactName)
    {
        category = priority;
        title = id;
        description = langCode;
        creator = contactName;
    }

    internal ItemDescriptor2(string id)
    {
        title = id;
    }

    /// <summary>
    /// description is set only when produceMappedUsage is not null, and is otherwise left null.
    /// </summary>
    internal ItemDescriptor2(string id, IIdentified2 produceMappedUsage)
    {
        title = id;
        if (produceMappedUsage != null)
        {
            description = produceMappedUsage.__nb2dfcad3ec918b60dc5f01c8();
        }
    }

    public virtual string Creator()
    {
        return creator;
    }

    public virtual void Creator(string value)
    {
        creator = value;
    }

    public string Title()
    {
        return title;
    }

    public void Title(string value)
    {
        title = value;
    }

    public virtual string Category()
    {
        return category;
    }

    public virtual void Category(string value)
    {
        category = value;
    }

    public string Description()
    {
        return description;
    }

    public void Description(string value)
    {
        description = value;
    }

    /// <summary>
    /// Returns the text of the first DescriptionAttribute on the field named by value.ToString(),
    /// falling back to the name itself. value must format to the name of a declared field, as a
    /// single enum member does.
    /// </summary>
    internal static string GetDescriptionText<T>(T value)
    {
        DescriptionAttribute[] array = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), inherit: false);
        string text = ((array.Length != 0) ? array[0].Description : value.ToString());
        // When the text equals one particular decoded string the method returns null instead of
        // the text.
        if (!(text == StringDecoder2.GetString(1580666726)))
        {
            return text;
        }
        return null;
    }

    /// <summary>
    /// Uses the two-argument constructor, so priority becomes the title and the description text
    /// becomes the description.
    /// </summary>
    internal static ItemDescriptor2 CreateDescribed<T>(string priority, T construct)
    {
        ItemDescriptor2 result = new ItemDescriptor2(priority, GetDescriptionText(construct));
        return result;
    }
}
