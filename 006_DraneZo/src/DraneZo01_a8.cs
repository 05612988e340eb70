/*
 * Moves pixel data between GDI+ bitmaps and the objects behind XImage. ConvertToIndexed,
 * AddRawImageData and ApplySoftMask each lock a bitmap made from an XImage and copy its pixels
 * into a byte array read 4 bytes per pixel. They then build new index, RGB, palette or 1-bit mask
 * bytes, encode them into a stream object and set entries on the source dictionary, mostly through
 * UpdateImageData. ConvertToIndexed and AddRawImageData stop without changes when the new data is
 * not smaller than a value read from the source's stream object. The other static helpers load
 * bitmaps with a SelneNo fallback, fill regions of 1-bit and 8-bit indexed bitmaps, threshold to
 * monochrome, read a TIFF strip, save CCITT4 TIFF and test for transparency.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using SelneNo.FileFormats.Tiff;
using XImage = DraneZo.XImage;
using XImageCollection = DraneZo.XImageCollection;
#pragma warning disable CS0169, CS0660, CS0661, CS8981

internal sealed class ImageConverter2 {

    /// <summary>
    /// Rewrites the image as one index byte per pixel plus a palette of RGB triples. It gives up
    /// without changing anything if there are more than 255 distinct colours, or if the encoded
    /// indices are not smaller than the value checked at the size test.
    /// </summary>
    private void ConvertToIndexed(XImage xImage)
    {
        var memoryStream = new MemoryStream();
        var tempStream = new MemoryStream();
        // The XImage is rendered to BMP and reloaded so that GDI+ pixel access is possible; bitmap
        // is a standalone copy of that image.
        xImage.Save(tempStream, ImageFormat.Bmp);
        using var tempImage = Image.FromStream(tempStream);
        using var bitmap = new Bitmap(tempImage);
        // Packed 0xRRGGBB colour mapped to its palette index; dict is the reverse map from index
        // to Color.
        var palette = new Dictionary<uint, int>();
        var dict = new Dictionary<int, Color>();
        BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
        try
        {
            byte[] array = new byte[bitmapData.Stride * bitmap.Height];
            System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, array, 0, array.Length);
            for (var y = 0; y < bitmap.Height; y++)
            {
                for (var x = 0; x < bitmap.Width; x++)
                {
                    // Pixels are read as 4 bytes each in blue, green, red order, with the row
                    // start taken from Stride.
                    var offset = y * bitmapData.Stride + x * 4;

                    byte r = array[offset + 2];
                    byte g = array[offset + 1];
                    byte b = array[offset];

                    uint color = (uint)(r << 16 | g << 8 | b);
                    // Indices are handed out in first-seen order; for pixels red, blue, red the
                    // bytes written are 0, 1, 0 and the palette has 2 entries.
                    if (!palette.ContainsKey(color))
                    {
                        palette[color] = palette.Count;
                    }
                    int index = palette[color];
                    memoryStream.WriteByte((byte)index);
                }
            }
            // The return still passes through the finally block, so the bitmap is unlocked.
            if (palette.Count > 255)
            {
                return;
            }
            foreach (var entry in palette)
            {
                dict[entry.Value] = Color.FromArgb(255, (int)entry.Key >> 16 & 255, (int)entry.Key >> 8 & 255, (int)entry.Key & 255);
            }
            var paletteStream = new MemoryStream();
            // Each palette entry becomes three bytes R, G, B, so the table holds 3 × count bytes.
            foreach (var item in dict)
            {
                paletteStream.WriteByte(item.Value.R);
                paletteStream.WriteByte(item.Value.G);
                paletteStream.WriteByte(item.Value.B);
            }
            Appearance rootObject = xImage.Source;

            ICodec2 codec = ArrayFactory.bopq(FilterKind.FlateDecode);
            IBlockTransform predictionFilter = CipherFactory.bops(FilterKind.FlateDecode);
            INamedNodeCollection parameters = new PdfDictionary((INodeContainer)rootObject);
            // The index bytes are encoded with the transform obtained for FilterKind.FlateDecode,
            // passing the parameters dictionary that is later stored with the stream.
            byte[] arrayRaw = predictionFilter.Transform(memoryStream.ToArray(), new object[] { parameters });
            // If the value read from the source's stream object is smaller than the encoded
            // length, the method returns before anything on the source has been modified.
            if (rootObject.__nb86fcbca087e7fd5a0207988().__n11582f5092881c5d9987a6bb() < arrayRaw.Length)
                return;
            rootObject.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, parameters, new MemoryStream(arrayRaw));

            ((INamedNodeCollection)rootObject).Add(StringTable5.Lookup(-845037200), new PdfName(StringTable5.Lookup(-845027385)));
            ((INamedNodeCollection)rootObject).Add(StringTable5.Lookup(-844737428), new PdfNumber((double)bitmap.Width));
            ((INamedNodeCollection)rootObject).Add(StringTable5.Lookup(-844739764), new PdfNumber((double)bitmap.Height));
            ((INamedNodeCollection)rootObject).Add(StringTable5.Lookup(-845034253), new PdfNumber(8d));
            ((INamedNodeCollection)rootObject).Add(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-845082739)));
            ((INamedNodeCollection)rootObject).Add(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-845004206)));
            // The palette bytes go into their own wrapped stream object; owner is the node that
            // the colour space array refers to.
            var obj = new ItemWrapper((INodeContainer)rootObject);
            IFlowNode owner = new IPropertyOwner((INodeContainer)rootObject, rootObject.GetStyle().__nef2440aa2bac8786f18bb920(), 0, obj);
            rootObject.GetStyle().__n5719b571bac846031cab9b62(owner);

            obj.Add(StringTable5.Lookup(-845037200), new PdfName(StringTable5.Lookup(-845027385)));
            INamedNodeCollection paletteParameters = new PdfDictionary((INodeContainer)rootObject);
            // The palette is encoded with an empty argument array, unlike the index data, and is
            // paired with its own empty parameters dictionary.
            obj.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, paletteParameters, new MemoryStream(predictionFilter.Transform(paletteStream.ToArray(), new object[0])));

            // Four-element array: two names, the highest palette index (5 colours give 4) and the
            // palette owner as the last element.
            var colorSpace = new PdfArray2((INodeContainer)rootObject);
            colorSpace.Add(new PdfName(StringTable5.Lookup(-845087210)));
            colorSpace.Add(new PdfName(StringTable5.Lookup(-844685064)));
            colorSpace.Add(new PdfNumber((double)(dict.Count - 1)));
            colorSpace.Add((PdfObject)owner);
            IFlowNode colorSpaceOwner = new IPropertyOwner((INodeContainer)rootObject, rootObject.GetStyle().__nef2440aa2bac8786f18bb920(), 0, colorSpace);
            ((INamedNodeCollection)rootObject).Add(StringTable5.Lookup(-845037446), colorSpace);
            rootObject.GetStyle().__n5719b571bac846031cab9b62(colorSpaceOwner);
        }
        finally
        {
            // Unlocks on every path, including both early returns.
            bitmap.UnlockBits(bitmapData);
        }
    }

    /// <summary>
    /// Requires the source to contain the entry under this key; ApplySoftMask checks for it first.
    /// The entry is rendered through an XImage to BMP and copied into a new Bitmap, which the
    /// caller must dispose.
    /// </summary>
    private static Bitmap LoadMaskBitmap(XImage a)
    {
        var xImage = new XImage(((INamedNodeCollection)a.Source)[StringTable5.Lookup(-845036517)].__n2ac0737d8fb08834d040709b());
        var memoryStream = new MemoryStream();
        xImage.Save(memoryStream, ImageFormat.Bmp);
        using var image = Image.FromStream(memoryStream);
        var bitmap = new Bitmap(image);
        return bitmap;
    }

    /// <summary>
    /// Encodes imgbits into the stream object of image and sets width, height and bpc, using Set so
    /// that existing entries are replaced. arrayname, when not null, is stored as a name under the
    /// same key that ConvertToIndexed uses for its colour space array. useAsMask adds a true flag.
    /// </summary>
    private static void UpdateImageData(IFlowNode image, byte[] imgbits, int width, int height, int bpc, String arrayname, bool useAsMask)
    {
        Appearance rootObject = image.__n2ac0737d8fb08834d040709b();
        ICodec2 codec = ArrayFactory.bopq(FilterKind.FlateDecode);
        IBlockTransform flateDecode = CipherFactory.bops(FilterKind.FlateDecode);
        INamedNodeCollection parameters = new PdfDictionary((INodeContainer)rootObject);
        byte[] encoded = flateDecode.Transform(imgbits, new object[] { parameters });
        rootObject.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, parameters, new MemoryStream(encoded));

        ((INamedNodeCollection)rootObject).Set(StringTable5.Lookup(-845037200), new PdfName(StringTable5.Lookup(-845027385)));
        ((INamedNodeCollection)rootObject).Set(StringTable5.Lookup(-844737428), new PdfNumber((double)width));
        ((INamedNodeCollection)rootObject).Set(StringTable5.Lookup(-844739764), new PdfNumber((double)height));
        ((INamedNodeCollection)rootObject).Set(StringTable5.Lookup(-845034253), new PdfNumber((double)bpc));
        ((INamedNodeCollection)rootObject).Set(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-845082739)));
        ((INamedNodeCollection)rootObject).Set(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-845004206)));

        if (arrayname != null)
            ((INamedNodeCollection)rootObject).Set(StringTable5.Lookup(-845037446), new PdfName(arrayname));

        if (useAsMask)
            ((INamedNodeCollection)rootObject).Set(StringTable5.Lookup(-845034356), new PdfBoolean(true));
    }

    /// <summary>
    /// Replaces the image data with packed 3-byte RGB (width × height × 3 bytes, for example 30000
    /// for 100 × 100), provided that size is below the value read from the source's stream object.
    /// </summary>
    internal static void AddRawImageData(XImage xImage) {
        using Bitmap bitmap = new(xImage.ToImage());
        BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
        MemoryStream memoryStream = new MemoryStream();
        byte[] array = new byte[bitmapData.Stride * bitmap.Height];
        System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, array, 0, array.Length);
        for (var y = 0; y < bitmap.Height; y++)
        {
            for (var x = 0; x < bitmap.Width; x++)
            {
                // Source pixels are 4 bytes in blue, green, red order; they are written out in
                // red, green, blue order and the fourth byte is dropped.
                var offset = y * bitmapData.Stride + x * 4;
                
                memoryStream.WriteByte(array[offset + 2]);
                memoryStream.WriteByte(array[offset + 1]);
                memoryStream.WriteByte(array[offset]);
            }
        }

        // Both entries are captured before the rewrite and set back afterwards, so they are still
        // present after UpdateImageData has run.
        PdfObject name;
        if (((INamedNodeCollection)xImage.Source).Contains(StringTable5.Lookup(-845036522)))
        {
            name = ((INamedNodeCollection)xImage.Source)[StringTable5.Lookup(-845036522)];
        }
        else
        {
            name = null;
        }
        PdfObject name2;
        if (((INamedNodeCollection)xImage.Source).Contains(StringTable5.Lookup(-845036517)))
        {
            name2 = ((INamedNodeCollection)xImage.Source)[StringTable5.Lookup(-845036517)];
        }
        else
        {
            name2 = null;
        }
        // When the raw data is not smaller, the bitmap is unlocked here because there is no
        // finally block, and nothing is changed.
        if (memoryStream.Length >= xImage.Source.__nb86fcbca087e7fd5a0207988().__n11582f5092881c5d9987a6bb())
        {
            bitmap.UnlockBits(bitmapData);
            return;
        }
        UpdateImageData(xImage.GetStreamObject(), memoryStream.ToArray(), bitmap.Width, bitmap.Height, 8, StringTable5.Lookup(-844685064), false);
        if (name != null)
        {
            ((INamedNodeCollection)xImage.Source).Set(StringTable5.Lookup(-845036522), name);
        }
        if (name2 != null)
        {
            ((INamedNodeCollection)xImage.Source).Set(StringTable5.Lookup(-845036517), name2);
        }
        bitmap.UnlockBits(bitmapData);
    }

    /// <summary>
    /// Turns the entry under the checked key into a 1-bit mask and removes it. After one successful
    /// call the Contains check fails, so a repeated call does nothing.
    /// </summary>
    internal static void ApplySoftMask(XImage xImage) {
        if (!((INamedNodeCollection)xImage.Source).Contains(StringTable5.Lookup(-845036517)))
        {
            return;
        }
        using Bitmap bitmap = LoadMaskBitmap(xImage);
        using Bitmap bitmap2 = new Bitmap(xImage.ToImage());
        // The loops use the mask's size and index the image with the same x and y, so both bitmaps
        // must have the same dimensions.
        BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
        BitmapData bitmapData2 = bitmap2.LockBits(new Rectangle(0, 0, bitmap2.Width, bitmap2.Height), ImageLockMode.ReadOnly, bitmap2.PixelFormat);
        MemoryStream memoryStream = new MemoryStream();
        try
        {
            byte[] array = new byte[bitmapData.Stride * bitmapData.Height];
            byte[] array2 = new byte[bitmapData2.Stride * bitmap2.Height];
            System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, array, 0, array.Length);
            System.Runtime.InteropServices.Marshal.Copy(bitmapData2.Scan0, array2, 0, array2.Length);
            MemoryStream memoryStream2 = new MemoryStream();
            // Collects one mask bit per pixel into memoryStream2; memoryStream receives the RGB
            // triples.
            BitWriter4 bitWriter = new BitWriter4(memoryStream2);
            // Counts pixels with a partial mask value; the colour data is rewritten only when
            // there is at least one.
            int num = 0;
            int y;
            for (y = 0; y < bitmap.Height; y++)
            {
                int x;
                for (x = 0; x < bitmap.Width; x++)
                {
                    var maskOffset = y * bitmapData.Stride + x * 4;

                    int imageOffset = y * bitmapData2.Stride + x * 4;
                    _ = array2[imageOffset];
                    // Only the first byte of the mask pixel, the blue channel, decides the case.
                    byte maskPixel = array[maskOffset];
                    const int maskThreshold = 224;
                    const int maskThreshold2 = 30;
                    // Above 224 the pixel is copied and gets mask bit 0; below 30 it is copied and
                    // gets bit 1.
                    if (maskPixel > maskThreshold)
                    {
                        memoryStream.WriteByte(array2[imageOffset + 2]);
                        memoryStream.WriteByte(array2[imageOffset + 1]);
                        memoryStream.WriteByte(array2[imageOffset]);
                        bitWriter.WriteBit(0);
                    }
                    else if (maskPixel < maskThreshold2)
                    {
                        memoryStream.WriteByte(array2[imageOffset + 2]);
                        memoryStream.WriteByte(array2[imageOffset + 1]);
                        memoryStream.WriteByte(array2[imageOffset]);
                        bitWriter.WriteBit(1);
                    }
                    else
                    {
                        num++;
                        // Partial values blend the pixel toward white: out = 255·(1 − a) + c·a
                        // with a = mask/255. Mask 128 on a channel of 0 gives about 127.
                        double num2 = maskPixel / 255.0;
                        memoryStream.WriteByte((byte)((255.0 * (1.0 - num2)) + array2[imageOffset + 2] * num2));
                        memoryStream.WriteByte((byte)((255.0 * (1.0 - num2)) + array2[imageOffset + 1] * num2));
                        memoryStream.WriteByte((byte)((255.0 * (1.0 - num2)) + array2[imageOffset] * num2));
                        bitWriter.WriteBit(0);
                    }
                }
                // The bit writer is flushed once per row, after the last bit of that row.
                bitWriter.Flush();
            }
            var rootObject = new ItemWrapper((INodeContainer)xImage.GetStreamObject());
            PageTree pageTree = xImage.GetStreamObject().GetStyle();
            // New stream object that will receive the mask bits, registered with the same calls
            // ConvertToIndexed uses.
            IFlowNode image = new IPropertyOwner((INodeContainer)xImage.GetStreamObject(), pageTree.__nef2440aa2bac8786f18bb920(), 0, rootObject);
            var width = bitmap2.Width;
            int height = bitmap2.Height;
            byte[] array4 = memoryStream.ToArray();
            if (num > 0)
            {
                // Without partial pixels the original image data is kept and only the mask is
                // added.
                UpdateImageData(xImage.GetStreamObject(), array4, width, height, 8, StringTable5.Lookup(-844685064), false);
            }
            // The mask is stored at 1 bit per component with no array name and the mask flag set.
            UpdateImageData(image, memoryStream2.ToArray(), bitmap2.Width, bitmap2.Height, 1, null, true);
            ((INamedNodeCollection)xImage.Source).Set(StringTable5.Lookup(-845036522), (PdfObject)image);
            ((INamedNodeCollection)xImage.Source).Remove(StringTable5.Lookup(-845036517));
        }
        finally
        {
            // Both bitmaps are unlocked even if encoding or writing throws.
            bitmap.UnlockBits(bitmapData);
            bitmap2.UnlockBits(bitmapData2);
        }
    }

    internal static Bitmap LoadBitmapFromFile(string path)
    {
        // The whole file is read into a MemoryStream so that the fallback in LoadBitmapFromStream
        // can seek back to the start. The stream is not disposed here, because a Bitmap created
        // from a stream keeps reading from it.
        MemoryStream memoryStream = new MemoryStream(File.ReadAllBytes(path));
        return LoadBitmapFromStream(memoryStream);
    }

    /// <summary>
    /// GDI+ raises ArgumentException for formats it cannot decode. The stream is then rewound, so
    /// it must be seekable, and decoded with SelneNo, then re-encoded as PNG.
    /// </summary>
    internal static Bitmap LoadBitmapFromStream(Stream stream) {
        try {
            return new Bitmap(stream);
        }
        catch (ArgumentException ex) {
            try {
                stream.Seek(0L, SeekOrigin.Begin);
                using SelneNo.Image image = SelneNo.Image.Load(stream);
                MemoryStream memoryStream = new MemoryStream();
                image.Save(memoryStream, new SelneNo.ImageOptions.PngOptions());
                return new Bitmap(memoryStream);
            } catch {
                // If the fallback fails too, its exception is discarded and an ArgumentException
                // with the original GDI+ message is thrown, so callers see a single exception
                // type.
                throw new ArgumentException(ex.Message);
            }
        }
    }

    /// <summary>
    /// Weights red 2, green 3 and blue 1 and divides by 1530 (6 × 255), so the result lies between
    /// 0 and 1. White gives 1.0 and pure red gives 510/1530 ≈ 0.333.
    /// </summary>
    internal static float GetLuminance(byte r, byte g, byte b) {
        return (float)((int)r + (int)r + (int)b + (int)g + (int)g + (int)g) / 1530f;
    }

    internal static float GetLuminance(Color col) {
        return GetLuminance(col.R, col.G, col.B);
    }

    /// <summary>
    /// Does nothing unless target is 1bpp indexed. A colour with luminance above 0.5 writes 0 bits
    /// and any other colour writes 1 bits.
    /// </summary>
    internal static void FillMonochromeRegion(Bitmap target, Rectangle rectangle, Color col) {
        if (target.PixelFormat != PixelFormat.Format1bppIndexed) {
            return;
        }
        bool x = GetLuminance(col) > 0.5f;
        byte outByte = (byte)(x ? 0 : 255);
        BitmapData bitmapData = target.LockBits(rectangle, ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
        
        int stride = Math.Abs(bitmapData.Stride);
        int totalBytes = stride * rectangle.Height;
        byte[] array = new byte[totalBytes];
        // Row length in bytes padded to 32 bits: a width of 100 gives (131/32)·4 = 16. When it
        // equals the stride, every byte in the buffer is filled.
        int rowSize = (rectangle.Width + 31) / 32 * 4;
        System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, array, 0, totalBytes);
        if (rowSize == Math.Abs(bitmapData.Stride)) {
            for (int i = 0; i < array.Length; i++) {
                array[i] = outByte;
            }
        }
        else {
            // Width rounded down to whole bytes (100 becomes 96). Full bytes are written eight
            // pixels at a time, and the last 4 pixels are set bit by bit, most significant bit
            // first, which keeps the rest of the final byte.
            int num2 = rectangle.Width / 8 * 8;
            for (int j = 0; j < rectangle.Height; j++) {
                for (int k = 0; k < rectangle.Width; ) {
                    int byteIndex = j * stride + (k >> 3);
                    if (k < num2) {
                        array[byteIndex] = outByte;
                        k += 8;
                        continue;
                    }
                    if (outByte == 0) {
                        array[byteIndex] &= (byte)(~(128 >> (k & 7)));
                    }
                    else {
                        array[byteIndex] |= (byte)(128 >> (k & 7));
                    }
                    k++;
                }
            }
        }

        System.Runtime.InteropServices.Marshal.Copy(array, 0, bitmapData.Scan0, totalBytes);
        target.UnlockBits(bitmapData);
    }

    /// <summary>
    /// Does nothing unless target is 8bpp indexed. Each pixel gets luminance × 255 as its index
    /// byte, so black maps to 0 and white to 255.
    /// </summary>
    internal static void FillIndexedRegion(Bitmap target, Rectangle rectangle, Color col) {
        if (target.PixelFormat != PixelFormat.Format8bppIndexed) {
            return;
        }
        byte value = (byte)(GetLuminance(col) * 255f);
        BitmapData bitmapData = target.LockBits(rectangle, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
        int totalBytes = bitmapData.Stride * rectangle.Height;
        byte[] array = new byte[totalBytes];
        System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, array, 0, totalBytes);
        // When rows carry padding (for example width 10 with stride 12), only width bytes are
        // written per row and the 2 padding bytes are skipped.
        if (bitmapData.Stride > rectangle.Width) {
            int num = 0;
            int stride = bitmapData.Stride - rectangle.Width;
            for (int i = 0; i < rectangle.Height; i++) {
                for (int j = 0; j < rectangle.Width; j++) {
                    array[num++] = value;
                }
                num += stride;
            }
        }
        else {
            for (int k = 0; k < array.Length; k++) {
                array[k] = value;
            }
        }
        System.Runtime.InteropServices.Marshal.Copy(array, 0, bitmapData.Scan0, totalBytes);
        target.UnlockBits(bitmapData);
    }

    /// <summary>
    /// Returns a new 1bpp bitmap that the caller owns. A bit is set where the first byte of the
    /// source's 4-byte pixel, its blue channel, exceeds 128.
    /// </summary>
    internal static Bitmap ToMonochrome(Bitmap source) {
        Bitmap result = new Bitmap(source.Width, source.Height, PixelFormat.Format1bppIndexed);
        BitmapData bitmapData = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadOnly, source.PixelFormat);
        BitmapData bitmapData2 = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), ImageLockMode.ReadWrite, result.PixelFormat);
        byte[] array = new byte[source.Width * source.Height * 4];
        System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, array, 0, array.Length);
        // The new array starts at zero, so pixels that are not set stay 0 bits.
        byte[] array2 = new byte[bitmapData2.Height * bitmapData2.Stride];
        for (var y = 0; y < source.Height; y++) {
            int num = y * bitmapData.Stride;
            int num2 = y * bitmapData2.Stride;
            for (var i = 0; i < source.Width; i++) {
                if (array[num] > 128) {
                    // Pixel i goes into byte i/8 at bit 7 − (i mod 8); pixel 9 sets mask 0x40 in
                    // byte 1.
                    array2[num2 + (i >> 3)] |= (byte)(128 >> (i & 7));
                }
                num += 4;
            }
        }
        System.Runtime.InteropServices.Marshal.Copy(array2, 0, bitmapData2.Scan0, array2.Length);
        result.UnlockBits(bitmapData2);
        source.UnlockBits(bitmapData);
        return result;
    }

    /// <summary>
    /// Reads only the first strip, using its recorded offset and byte count, from the TIFF's
    /// underlying stream.
    /// </summary>
    internal static byte[] ReadTiffStripData(TiffImage tiffImage) {
        byte[] bitMapData = new byte[tiffImage.ActiveFrame.FrameOptions.StripByteCounts[0]];
        tiffImage.DataStreamContainer.Stream.Seek(tiffImage.ActiveFrame.FrameOptions.StripOffsets[0], SeekOrigin.Begin);
        tiffImage.DataStreamContainer.Stream.Read(bitMapData, 0, bitMapData.Length);
        return bitMapData;
    }

    /// <summary>
    /// Encodes img to byteStr through the TIFF codec found by FindCodec, using the single parameter
    /// CCITT Group 4 compression.
    /// </summary>
    internal static void SaveAsCompressedTiff(Image img, Stream byteStr) {
        ImageCodecInfo encoder = XImageCollection.FindCodec(ImageFormat.Tiff);
        System.Drawing.Imaging.Encoder compression = System.Drawing.Imaging.Encoder.Compression;
        EncoderParameters imageParameters = new EncoderParameters(1);
        imageParameters.Param[0] = new EncoderParameter(compression, (long)EncoderValue.CompressionCCITT4);
        img.Save(byteStr, encoder, imageParameters);
    }
    
    /// <summary>
    /// Returns the value from input.hdas(), called while the bitmap is locked, and hands back
    /// through bitmap a new bitmap the caller must dispose. PixelBytes is copied verbatim into the
    /// locked buffer, so its layout must match the bitmap's stride and format; Rgb24 gives 24bpp
    /// and every other format gives 32bpp ARGB.
    /// </summary>
    internal static byte[] DecodeBitmapInfo(DraneZo.BitmapInfo input, out Bitmap bitmap) {
        byte[] result = null;
        int width = input.Width;
        int height = input.Height;
        PixelFormat pixelFormat;
        if (input.Format == DraneZo.PixelFormat.Rgb24) {
            pixelFormat = PixelFormat.Format24bppRgb;
        }
        else {
            pixelFormat = PixelFormat.Format32bppArgb;
        }
        bitmap = new Bitmap(width, height, pixelFormat);
        BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
        try {
            result = input.hdas();
            System.Runtime.InteropServices.Marshal.Copy(input.PixelBytes, 0, bitmapData.Scan0, input.PixelBytes.Length);
        }
        finally {
            bitmap.UnlockBits(bitmapData);
        }
        return result;
    }

    /// <summary>
    /// True for formats that carry an alpha channel, for a palette whose flags equal 1 (HasAlpha),
    /// or for an indexed palette with any entry whose alpha is below 255.
    /// </summary>
    internal static bool HasTransparency(Image image) {
        if (Image.IsAlphaPixelFormat(image.PixelFormat)) {
            return true;
        }
        if (image.Palette.Flags == 1) {
            return true;
        }
        if ((image.PixelFormat & PixelFormat.Indexed) != 0) {
            for (int i = 0; i < image.Palette.Entries.Length; i++) {
                if (image.Palette.Entries[i].A != byte.MaxValue) {
                    return true;
                }
            }
        }
        return false;
    }
}
/// <summary>
/// Holds the integer passed to the constructor, returned unchanged by GetCode; the base class
/// receives the fixed arguments 5 and 10.
/// </summary>
internal sealed class CodeHolder : NameBase3
{
    private int code;

    public CodeHolder(int i) : base(5, 10)
    {
        code = i;
    }

    public int GetCode() {
        return code;
    }
}
