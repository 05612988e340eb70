/*
 * Encodes images from streams, in-memory bitmaps or BitmapInfo into image objects (JPEG with DCT,
 * JPEG 2000, Flate, CCITT fax from TIFF, or raw interleaved data). It adds header entries and
 * optional hard or soft masks, and most paths register the result by name in a resource's image
 * dictionary. _items keeps position (callers use 1-based indexes) and _names maps each name to the
 * same object. Lookups match the two by reference, so they must always change together. Deleting
 * removes the operators selected by Do with that name and, depending on ImageDeleteAction, the
 * node itself; raw entries are wrapped as XImage lazily.
 */
namespace DraneZo
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using SelneNo.FileFormats.Jpeg2000;
    using SelneNo.FileFormats.Png;
    using SelneNo.FileFormats.Svg;
    using SelneNo.FileFormats.Tiff;
    using SelneNo.FileFormats.Tiff.Enums;
    using SelneNo.ImageOptions;
    using SelneNo.Sources;
    using DraneZo.Operators;

    /// <summary>
    /// Represents the collection of page images.
    /// </summary>
    public sealed partial class XImageCollection : ICollection<XImage>
    {
        /// <summary>
        /// Compared against a loaded image's PixelFormat only in GetJpegColorSpaceAndBits, where it
        /// selects a third color-space name at 8 bits.
        /// </summary>
        private const PixelFormat Format32bppCmyk = (PixelFormat)8207;

        /// <summary>
        /// Where GetNextImageName starts probing. It stores the last free number it found, not the
        /// one after, so a name that was generated but never added is handed out again.
        /// </summary>
        int nextNameN = 0;
        private Dictionary<int, Bitmap> sourceImages;
        private readonly Resources _resources;
        private readonly INamedNodeCollection _content;
        /// <summary>
        /// Images in insertion order; a public index n maps to position n - 1. An entry is the raw
        /// object from the constructor or registration until an indexer replaces it with an XImage.
        /// </summary>
        private List<object> _items;
        /// <summary>
        /// Name to the very same object held in _items. Delete, GetImage and RemoveNamedImageAt
        /// find a name by reference equality between the two, so every write to one slot must be
        /// mirrored in the other, as GetImage does.
        /// </summary>
        private readonly ResourceMap<string, object> _names;
        /// <summary>
        /// The constructor fills this map; the add, import and delete methods below leave it
        /// untouched.
        /// </summary>
        private readonly ResourceMap<string, IFlowNode> _nodes;
        private readonly object _lock = new object(); // Defines lock object for sync access operations.

        /// <summary>
        /// Scans content once. Each key whose value XImage.IsImageObject accepts gets one _items
        /// entry, a _names entry pointing at that same object, and a _nodes entry; other keys are
        /// skipped. A null content leaves all three empty, and Add, RegisterImage and the
        /// name-based Delete then need _content, which they use directly.
        /// </summary>
        internal XImageCollection(Resources resources, INamedNodeCollection content)
        {
            _resources = resources;
            _content = content;

            _items = new List<object>();
            _names = new ResourceMap<string, object>();
            _nodes = new ResourceMap<string, IFlowNode>();

            if (content != null)
            {
                foreach (string name in content.Keys())
                {
                    PdfObject value = content.Get(name);
                    if (XImage.IsImageObject(value))
                    {
                        _items.Add(PdfObjectFactory.fqbx(value.__n2ac0737d8fb08834d040709b()));
                        // Index Count - 1 is the item just added, so the name maps to the
                        // identical object and reference comparisons between _names and _items
                        // hold.
                        _names.Add(name, _items[_items.Count - 1]);
                        _nodes.Add(name, value.__nbad25f458777881a9093bb20());
                    }
                }
            }
        }

        /// <summary>
        /// Fixed threshold ImportImage uses, with mode 2, when binarizing its JPEG copy into a
        /// mask.
        /// </summary>
        private static byte binarizationThreshold = 40;

        /// <summary>
        /// Creates the dictionary on first use and returns the same instance on every later call.
        /// </summary>
        internal Dictionary<int, Bitmap> GetBitmapCache()
        {
            if (sourceImages == null)
            {
                sourceImages = new Dictionary<int, Bitmap>();
            }

            return sourceImages;
        }

        /// <summary>
        /// Returns only the alpha channel: width * height bytes in row order, or null when every
        /// pixel's alpha is 255, so callers then add no mask. The fast path locks the bitmap as
        /// 32bpp ARGB; if anything there throws, it falls back to reading each pixel with GetPixel.
        /// </summary>
        private static byte[] SaveAsRgba32(System.Drawing.Image image)
        {
            // Width and height of each image.
            int h_, w_;
            byte[] rgbaData;
            int numPixels;

            // The cast throws InvalidCastException for images that aren't Bitmaps, such as
            // metafiles.
            Bitmap bitmap = (Bitmap)image;

            w_ = image.Width;
            h_ = image.Height;
            numPixels = w_ * h_;

            byte[] alphaChannel = new byte[numPixels];
            rgbaData = null;

            try
            {
                System.Drawing.Rectangle section = new System.Drawing.Rectangle(0, 0, w_, h_);

                // Get the bitmap's raw pixel data.
                BitmapData bitmapData = bitmap.LockBits (section, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);


                try
                {
                    IntPtr srcderef = bitmapData.Scan0;
                    // At 32 bits per pixel a row has no padding, so pixel n's alpha byte sits at n
                    // * 4 + 3 (memory order B, G, R, A). Example: with width 3, pixel 2 of row 1
                    // is n = 5 and its alpha is byte 23.
                    int rgbaByteLength = Math.Abs(bitmapData.Stride) * h_;
                    rgbaData = new byte[rgbaByteLength];
                    Marshal.Copy(srcderef, rgbaData, 0, rgbaByteLength);
                }
                finally
                {
                    bitmap.UnlockBits(bitmapData); // Always unlock, no matter what.
                }
            }
            catch (Exception)
            {
                // Any failure, LockBits included, leaves rgbaData null and selects the GetPixel
                // path below.
                rgbaData = null;
            }

            // True means every alpha seen so far is 255; any lower value clears it. If it stays
            // true, the method returns null instead of an all-opaque mask.
            bool transparentPixelExists = true;
            if (rgbaData != null)
            {
                int alphaIndex = 0;
                for (int i = 0; i < h_; i++)
                {
                    for (int j = 0; j < w_; j++)
                    {
                        byte val = rgbaData[alphaIndex * 4 + 3];
                        alphaChannel[alphaIndex] = val;
                        if (val != 255)
                        {
                            transparentPixelExists = false;
                        }

                        ++alphaIndex;
                    }
                }
            }
            else
            {
                int alphaIndex = 0;
                for (int i = 0; i < h_; i++)
                {
                    for (int j = 0; j < w_; j++)
                    {
                        // GetPixel is much slower but works where LockBits failed; it fills the
                        // same row-major layout.
                        byte val = bitmap.GetPixel(j, i).A;
                        if (val != 255)
                        {
                            transparentPixelExists = false;
                        }

                        alphaChannel[alphaIndex] = val;
                        ++alphaIndex;
                    }
                }
            }

            if (transparentPixelExists)
            {
                alphaChannel = null;
            }

            return alphaChannel;
        }

        /// <summary>
        /// Linear search of GetImageDecoders by format GUID; returns null when no entry matches.
        /// </summary>
        internal static ImageCodecInfo FindCodec(System.Drawing.Imaging.ImageFormat format)
        {
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
            {
                if (codec.FormatID == format.Guid)
                    return codec;
            }

            return null;
        }

        /// <summary>
        /// Writes img to s with the codec from FindCodec and a single Quality parameter taken
        /// unchanged from quality. s is left at its end, so callers rewind it before reading.
        /// </summary>
        internal static void SaveJpeg(System.Drawing.Image img, Stream s, int quality)
        {
            // Encoder parameter for image quality            
            ImageCodecInfo myImageCodecInfo = FindCodec(System.Drawing.Imaging.ImageFormat.Jpeg);
            System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
            EncoderParameters myEncoderParameters = new EncoderParameters(1);
            EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, (long)quality);
            myEncoderParameters.Param[0] = myEncoderParameter;
            img.Save(s, myImageCodecInfo, myEncoderParameters);
        }

        /// <summary>
        /// Saves image as JPEG into memory, rewinds it, and returns LoadJpeg2000's JP2 re-encoding
        /// of those bytes. The result is JP2 data positioned at its end, and the width and height
        /// outputs are discarded.
        /// </summary>
        internal static MemoryStream ToJpegStream(System.Drawing.Image image)
        {
            MemoryStream ms = new MemoryStream();
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            ms.Seek(0, SeekOrigin.Begin);
            int width;
            int height;
            return LoadJpeg2000(ms, out width, out height);
        }

        /// <summary>
        /// Builds a standalone image Appearance from source without registering it anywhere. An
        /// original JPEG stream whose pixel format is one of five listed formats is embedded as-is
        /// with the DCT filter. Anything else is re-encoded as JP2, Flate or JPEG depending on
        /// source.dezw(). An image with an alpha pixel format also gets a Flate-compressed 8-bit
        /// soft mask.
        /// </summary>
        internal static Appearance BuildImageObject(ImageSource3 source, INodeContainer container)
        {
            System.Drawing.Image image = null;
            Stream stream = source.dezo();
            try
            {
                // An image already held by source.dezq() wins over decoding the stream. The stream
                // is rewound because it may be embedded unchanged below.
                image = source.dezq() == null ? System.Drawing.Image.FromStream(stream) : source.dezq();
                if (stream != null)
                {
                    stream.Seek(0, SeekOrigin.Begin);
                }
            }
            catch (Exception ex)
            {
                // Load failures surface as ArgumentException, with the inner message placed in a
                // looked-up format string.
                throw new ArgumentException(string.Format(StringTable5.Lookup(-844426369), ex.Message));
            }

            bool flateFormat = false;
            PixelFormat pixelFormat = image.PixelFormat;
            // Membership in this list decides whether an original JPEG stream may be embedded
            // as-is; other formats, such as 32bpp PArgb, force re-encoding. Example: a 24bppRgb
            // JPEG keeps its bytes, while an 8bppIndexed PNG fails the RawFormat test and is
            // re-encoded.
            switch (image.PixelFormat)
            {
                case PixelFormat.Format24bppRgb:
                case PixelFormat.Format8bppIndexed:
                case PixelFormat.Format16bppGrayScale:
                case PixelFormat.Format48bppRgb:
                case PixelFormat.Format32bppArgb:
                    flateFormat = true;
                    break;
            }

            // Default case: pass the stream through with the DCT codec and the filter name looked
            // up here. The branches below replace one or both.
            FilterKind filterKind = FilterKind.Dct;
            string filterName = StringTable5.Lookup(-845027334);
            // Re-encode when there is no stream to copy, the decoded format isn't JPEG, or the
            // pixel format is outside the list.
            if (stream == null || !System.Drawing.Imaging.ImageFormat.Jpeg.Equals(image.RawFormat) || !flateFormat)
            {
                MemoryStream ms = new MemoryStream();
                if (source.dezw() == ImageFilterType.Jpeg2000)
                {
                    // LoadJpeg2000 draws the picture onto white RGB, so the header uses the 24bpp
                    // mapping whatever the source format was.
                    ms = ToJpegStream(image);
                    filterKind = FilterKind.Jpx;
                    filterName = StringTable5.Lookup(-844164227);
                    pixelFormat = PixelFormat.Format24bppRgb;
                }
                else
                {
                    if (source.dezw() == ImageFilterType.Flate)
                    {
                        // Flate output is finished here: WriteFlateImage writes the pixels and
                        // header into flateImage, its returned alpha becomes a soft mask sized
                        // from the decoded image, and the shared code below is skipped.
                        Appearance flateImage = new ItemWrapper(container);
                        System.Drawing.Image flateSource = image;
                        byte[] alpha = WriteFlateImage(source, container, flateImage, ref flateSource, null);
                        if (alpha != null)
                        {
                            WriteSoftMask(container, flateImage, alpha, image.Width, image.Height);
                        }

                        return flateImage;
                    }

                    // Any other filter type falls back to JPEG re-encoding at quality
                    // source.dezs().
                    SaveJpeg(image, ms, source.dezs());
                }

                // Rewind before handing ms to the writer: ToJpegStream returns its data positioned
                // at the end, and SaveJpeg leaves ms at its end.
                ms.Seek(0, SeekOrigin.Begin);
                stream = ms;

                // Re-encoded indexed images are written as RGB, so the header uses the 24bpp
                // mapping instead of the Format8bppIndexed one.
                if (image.PixelFormat == PixelFormat.Format8bppIndexed)
                {
                    pixelFormat = PixelFormat.Format24bppRgb;
                }
            }

            // FileStreamSource pairs the stream with the codec for filterKind and an empty
            // parameter dictionary. result is the object that receives the header and mask entries
            // next.
            ICodec2 codec = ArrayFactory.bopq(filterKind);
            INamedNodeCollection parameters = new PdfDictionary(container);
            IPackageWriter writer = new FileStreamSource(codec, parameters, stream);
            Appearance result = new ItemWrapper(container, writer);

            string colorSpace;
            int bits;
            // Bits and color space come from the effective pixelFormat: for example,
            // Format48bppRgb gives 16 bits and most other formats give 8.
            GetColorSpaceAndBits(pixelFormat, out colorSpace, out bits);
            WriteImageHeader(result, filterName, colorSpace, bits, image.Width, image.Height);

            // Only alpha pixel formats are checked. SaveAsRgba32 still returns null when every
            // pixel is opaque, and then no mask is written.
            if (System.Drawing.Image.IsAlphaPixelFormat(pixelFormat))
            {
                byte[] mask = SaveAsRgba32(image);
                if (mask != null)
                {
                    ICodec2 maskCodec = ArrayFactory.bopq(FilterKind.Flate);
                    INamedNodeCollection maskParameters = new PdfDictionary(container);
                    Appearance maskImage = new ItemWrapper(container);
                    // The mask bytes are Flate-compressed here, and maskCodec on the wrapper's
                    // stream names the same filter.
                    byte[] encoded = CipherFactory.bops(FilterKind.Flate).Transform(mask, new object[] { maskParameters });
                    maskImage.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(maskCodec, maskParameters, new MemoryStream(encoded));
                    // The mask is wrapped as its own node and set on result under the same key
                    // CopyImageReferences uses for the soft mask. WriteMaskHeader then gives it 8
                    // bits per component and the image's size.
                    IFlowNode maskNode = PdfObjectFactory.fpxr(container, container.GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)maskImage);
                    ((INamedNodeCollection)result).Set(StringTable5.Lookup(-845036517), (PdfObject)maskNode);
                    WriteMaskHeader(maskImage, StringTable5.Lookup(-844685079), 8, image.Width, image.Height);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies a 1bpp bitmap into a tightly packed buffer of (Width + 7) / 8 bytes per row,
        /// dropping the padding at the end of each stride. Example: Width 10 gives 2 bytes per row;
        /// with Stride 4, bytes 2 and 3 of every source row are skipped.
        /// </summary>
        private static byte[] toByte1bpp(Bitmap a)
        {
            // Other pixel formats throw here rather than being converted.
            if (a.PixelFormat != PixelFormat.Format1bppIndexed)
            {
                throw new ArgumentException(StringTable5.Lookup(-844426466));
            }
            // The lock is released by the UnlockBits call just before the return.
            BitmapData bmpData = a.LockBits(new System.Drawing.Rectangle( 0, 0, a.Width, a.Height ), ImageLockMode.ReadWrite, a.PixelFormat);

            int bmpRowStrideImg = (a.Width + 7) / 8;
            byte[] arrImg = new byte[a.Height * bmpRowStrideImg];


            byte[] arrBmp = new byte[a.Height * bmpData.Stride];
            Marshal.Copy(bmpData.Scan0, arrBmp, 0, arrBmp.Length);

            int destinationLinearArray = 0;
            int sourceLinearArrayIterator;
            int padding = bmpData.Stride - bmpRowStrideImg;
            sourceLinearArrayIterator = 0;
            for (int rowIterator = 0; rowIterator < a.Height; rowIterator++)
            {
                // Both indexes advance together within a row. Going by the code,
                // destinationLinearArray walks the bitmap buffer and sourceLinearArrayIterator
                // walks the packed output.
                for (int i = 0; i < bmpRowStrideImg; destinationLinearArray++, sourceLinearArrayIterator++, i++)
                {
                    arrImg[sourceLinearArrayIterator] = arrBmp[destinationLinearArray];
                }

                // Skipping the padding makes the next row start at the next multiple of Stride in
                // the bitmap buffer.
                destinationLinearArray += padding;
            }


            a.UnlockBits(bmpData);
            return arrImg;
        }

        /// <summary>
        /// Embeds a 1bpp bitmap as Flate-compressed 1-bit data with a looked-up color-space name.
        /// When palette index 0 is white and index 1 is black, the 1, 0 array from
        /// WriteInvertedDecode is added as well. toByte1bpp throws for any other pixel format.
        /// </summary>
        internal static Appearance CreateBitonalImage(Bitmap bitmap, INodeContainer container)
        {
            ICodec2 codec = ArrayFactory.bopq(FilterKind.Flate);
            INamedNodeCollection parameters = new PdfDictionary(container);
            IBlockTransform flate = CipherFactory.bops(FilterKind.Flate);
            byte[] data = toByte1bpp(bitmap);
            byte[] encoded = flate.Transform(data, new object[] { parameters });
            IPackageWriter writer = new FileStreamSource(codec, parameters, new MemoryStream(encoded));
            Appearance result = new ItemWrapper(container, writer);
            WriteImageHeader(result, StringTable5.Lookup(-845027385), StringTable5.Lookup(-844685079), 1, bitmap.Width, bitmap.Height);
            if (IsInvertedPalette(bitmap))
            {
                WriteInvertedDecode(result);
            }

            return result;
        }

        /// <summary>
        /// True only for Format1bppIndexed with opaque white at index 0 and opaque black at index
        /// 1. The reverse order, or any other colors, gives false.
        /// </summary>
        private static bool IsInvertedPalette(Bitmap bitmap)
        {
            if (bitmap.PixelFormat == PixelFormat.Format1bppIndexed)
            {
                ColorPalette palette = bitmap.Palette;
                System.Drawing.Color black = System.Drawing.Color.FromArgb(255, 0, 0, 0);
                System.Drawing.Color white = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                if (palette.Entries[0].Equals(white) && palette.Entries[1].Equals(black))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fills target with JP2 data and sets image for the caller's mask handling. A stream
        /// source is first decoded with LoadDrawingImage only to obtain image, then rewound and
        /// re-encoded by LoadJpeg2000. A BitmapInfo source has the ARGB pixels from
        /// source.dezk().hdam() written into a new JPEG 2000 image. For other kinds image stays
        /// null, and the header always says 8 bits.
        /// </summary>
        private void WriteJpeg2000Image(ImageSource3 source, INodeContainer container, Appearance target, ref System.Drawing.Image image)
        {
            Stream stream = source.dezo();
            System.Drawing.Image loaded = null;
            int width, height;
            try
            {
                if (source.dezm() == ImageSourceKind.Stream)
                {
                    loaded = LoadDrawingImage(stream);
                    stream.Seek(0, SeekOrigin.Begin);
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(string.Format(StringTable5.Lookup(-844426369), ex.Message));
            }

            image = loaded;
            MemoryStream encoded = new MemoryStream();
            // Only BitmapInfo sources take this branch; every other kind goes through LoadJpeg2000
            // with the stream from source.dezo().
            if (source.dezm() == ImageSourceKind.BitmapInfo)
            {
                width = source.dezk().Width;
                height = source.dezk().Height;
                Jpeg2000Options options = new Jpeg2000Options();
                options.Source = new StreamSource(new MemoryStream(), true);
                // Create is cast with 'as', so jpeg2000 is null if these options yield another
                // image type.
                Jpeg2000Image jpeg2000 = SelneNo.Image.Create(options, width, height) as Jpeg2000Image;
                jpeg2000.SaveArgb32Pixels(new SelneNo.Rectangle(0, 0, width, height), source.dezk().hdam());
                TraceReporter.SendSimpleRecord(jpeg2000);
                jpeg2000.Save(encoded);
            }
            else
            {
                encoded = LoadJpeg2000(stream, out width, out height);
            }

            ICodec2 codec = ArrayFactory.bopq(FilterKind.Jpx);
            INamedNodeCollection parameters = new PdfDictionary(container);
            target.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, parameters, encoded);
            WriteImageHeader(target, StringTable5.Lookup(-844164227), StringTable5.Lookup(-844685064), 8, width, height);
        }

        /// <summary>
        /// Re-encodes any image SelneNo can load as JP2. The source is drawn over a white
        /// background, so any transparency is flattened onto white. The stream is returned
        /// positioned at its end.
        /// </summary>
        private static MemoryStream LoadJpeg2000(Stream input, out int width, out int height)
        {
            MemoryStream result = new MemoryStream();
            using (SelneNo.Image sourceImage = SelneNo.Image.Load(input))
            {
                Jpeg2000Options options = new Jpeg2000Options();
                options.Source = new StreamSource(new MemoryStream(), true);
                width = sourceImage.Width;
                height = sourceImage.Height;
                options.Codec = Jpeg2000Codec.Jp2;
                TraceReporter.SendSimpleRecord(sourceImage);
                using (SelneNo.Image targetImage = SelneNo.Image.Create(options, width, height))
                {
                    TraceReporter.SendSimpleRecord(targetImage);
                    SelneNo.Graphics graphics = new SelneNo.Graphics(targetImage);
                    graphics.Clear(SelneNo.Color.White);
                    graphics.DrawImage(sourceImage, targetImage.Bounds);
                    targetImage.Save(result, options);
                }
            }

            return result;
        }

        /// <summary>
        /// Writes target's pixels as 8-bit R, G, B triplets, Flate-compressed, and returns the
        /// alpha bytes (or null) for the caller to turn into a soft mask. The image ref parameter
        /// is never assigned here, so ImportStream sees image as null and takes its alpha-only
        /// branch, which reads the size from the header written at the end. Example: a 3 x 2 image
        /// gives 18 RGB bytes and, with alpha, 6 alpha bytes.
        /// </summary>
        private static byte[] WriteFlateImage(ImageSource3 source, INodeContainer container, Appearance target, ref System.Drawing.Image image, Stream dataStream)
        {
            System.Drawing.Image loaded = null;
            byte[] rgb;
            int width, height;
            Stream stream = source.dezo();
            // A caller-supplied dataStream replaces source.dezo() as the bytes to decode.
            if (dataStream != null)
            {
                stream = dataStream;
            }

            try
            {
                if (source.dezm() == ImageSourceKind.Stream)
                {
                    // Only stream sources decode here; an image already held by source.dezq() is
                    // used without reading the stream.
                    loaded = source.dezq() != null ? source.dezq() : LoadDrawingImage(stream);
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(string.Format(StringTable5.Lookup(-844426369), ex.Message));
            }

            ICodec2 codec = ArrayFactory.bopq(FilterKind.Flate);
            INamedNodeCollection parameters = new PdfDictionary(container);
            IBlockTransform flate = CipherFactory.bops(FilterKind.Flate);
            byte[] alpha;
            if (source.dezm() == ImageSourceKind.Stream)
            {
                width = loaded.Width;
                height = loaded.Height;
                Bitmap bitmap = (Bitmap)loaded;
                bool hasAlpha = System.Drawing.Image.IsAlphaPixelFormat(loaded.PixelFormat);
                // Alpha formats are locked as 32bpp ARGB and split. Every other format is
                // converted by GDI+ to 24bpp RGB during LockBits, so palettes and 16-bit depths
                // arrive as 8-bit RGB.
                BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly,
                    hasAlpha ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb);
                rgb = new byte[3 * width * height];
                // CopyRgbPixels always returns null, so formats without alpha yield no soft mask.
                alpha = hasAlpha ? SplitArgbPixels(data, rgb) : CopyRgbPixels(data, rgb);
                bitmap.UnlockBits(data);
            }
            else
            {
                width = source.dezk().Width;
                height = source.dezk().Height;
                rgb = new byte[3 * width * height];
                // rgb is sized at 3 bytes per pixel before hdat fills it, and hdat's return value
                // becomes the alpha.
                alpha = source.dezk().hdat(rgb);
            }

            byte[] encoded = flate.Transform(rgb, new object[] { parameters });
            target.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, parameters, new MemoryStream(encoded));
            WriteImageHeader(target, StringTable5.Lookup(-845027385), StringTable5.Lookup(-844685064), 8, width, height);
            return alpha;
        }

        /// <summary>
        /// Embeds pre-packed index data at bitsPerComponent bits per sample. The header is written
        /// without a color space because WriteColorPalette adds that entry itself; a null palette
        /// leaves the image without one. A non-null alpha becomes a width x height soft mask.
        /// </summary>
        internal static Appearance CreateIndexedImage(INodeContainer container, byte[] data, byte[] alpha, System.Drawing.Color[] palette, int width, int height, int bitsPerComponent)
        {
            ICodec2 codec = ArrayFactory.bopq(FilterKind.Flate);
            INamedNodeCollection parameters = new PdfDictionary(container);
            byte[] encoded = CipherFactory.bops(FilterKind.Flate).Transform(data, new object[] { parameters });
            IPackageWriter writer = new FileStreamSource(codec, parameters, new MemoryStream(encoded));
            Appearance result = new ItemWrapper(container, writer);
            WriteImageHeader(result, StringTable5.Lookup(-845027385), null, bitsPerComponent, width, height);
            WriteColorPalette(result, palette);
            if (alpha != null)
            {
                WriteSoftMask(container, result, alpha, width, height);
            }

            return result;
        }

        /// <summary>
        /// Splits 32bpp ARGB rows, stored in memory as B, G, R, A, into packed R, G, B bytes in rgb
        /// and one alpha byte per pixel in the returned array. column starts at 1, so column * 4 -
        /// 1 is the pixel's alpha byte. Example: row start 0, column 2 puts alpha at 7, R at 6, G
        /// at 5 and B at 4.
        /// </summary>
        private static byte[] SplitArgbPixels(BitmapData data, byte[] rgb)
        {
            int width = data.Width;
            int height = data.Height;
            byte[] alpha = new byte[width * height];
            byte[] pixels = new byte[data.Stride * height];
            Marshal.Copy(data.Scan0, pixels, 0, data.Stride * height);
            int rgbIndex = 0;
            int alphaIndex = 0;
            for (int row = 0; row < height; row++)
            {
                int rowStart = row * data.Stride;
                for (int column = 1; column <= width; column++)
                {
                    int alphaOffset = rowStart + column * 4 - 1;
                    rgb[rgbIndex++] = pixels[alphaOffset - 1];
                    rgb[rgbIndex++] = pixels[alphaOffset - 2];
                    rgb[rgbIndex++] = pixels[alphaOffset - 3];
                    alpha[alphaIndex++] = pixels[alphaOffset];
                }
            }

            return alpha;
        }

        /// <summary>
        /// Copies 24bpp rows, stored as B, G, R, into R, G, B order in rgb, skipping each row's
        /// stride padding. Example: width 5 uses 15 bytes of a 16-byte stride, so 1 byte is skipped
        /// per row. Returns null because this layout has no alpha.
        /// </summary>
        private static byte[] CopyRgbPixels(BitmapData data, byte[] rgb)
        {
            int width = data.Width;
            int height = data.Height;
            byte[] pixels = new byte[data.Stride * height];
            Marshal.Copy(data.Scan0, pixels, 0, data.Stride * height);
            int rgbIndex = 0;
            int padding = data.Stride - width * 3;
            int offset = 0;
            for (int row = 0; row < height; row++)
            {
                for (int column = 0; column < width; column++)
                {
                    rgb[rgbIndex++] = pixels[offset + 2];
                    rgb[rgbIndex++] = pixels[offset + 1];
                    rgb[rgbIndex++] = pixels[offset];
                    offset += 3;
                }

                offset += padding;
            }

            return null;
        }

        /// <summary>
        /// Copies image's mask and soft-mask entries onto target. A mask that is an IFlowNode is
        /// stored through __n0381571341fd1b84c8c08ce7(); any other mask object is stored as it is.
        /// Nothing is written when the source has neither.
        /// </summary>
        internal static void CopyImageReferences(Appearance target, XImage image)
        {
            PdfObject mask = image.GetImage().__n625243df51666caebbe68d8f();
            if (mask != null)
            {
                if (mask is IFlowNode)
                {
                    ((INamedNodeCollection)target).Set(StringTable5.Lookup(-845036522), (PdfObject)mask.__n0381571341fd1b84c8c08ce7());
                }
                else
                {
                    ((INamedNodeCollection)target).Set(StringTable5.Lookup(-845036522), mask);
                }
            }

            // The soft mask is always stored through the same call used for a node mask.
            Appearance softMask = image.GetImage().__nabc2aa7a36b0176838318b29();
            if (softMask != null)
            {
                ((INamedNodeCollection)target).Set(StringTable5.Lookup(-845036517), (PdfObject)softMask.__n0381571341fd1b84c8c08ce7());
            }
        }

        /// <summary>
        /// Fills target with DCT-encoded JPEG data and sets image to the decoded picture for the
        /// caller's mask logic. It returns alpha only for BitmapInfo sources, from
        /// DecodeBitmapInfo. A 1bpp black-and-white palette diverts to WriteCcittImage instead.
        /// Original JPEG bytes are kept only at quality 100 with no dataStream; otherwise the image
        /// is re-encoded at source.dezs() with a 24-bit color depth.
        /// </summary>
        private byte[] WriteJpegImage(ImageSource3 source, INodeContainer container, Appearance target, ref System.Drawing.Image image, Stream dataStream)
        {
            System.Drawing.Image loaded = null;
            Stream stream = source.dezo();
            byte[] alpha = null;
            try
            {
                if (source.dezm() == ImageSourceKind.BitmapInfo)
                {
                    Bitmap bitmap;
                    alpha = ImageConverter2.DecodeBitmapInfo(source.dezk(), out bitmap);
                    loaded = bitmap;
                }
                else
                {
                    loaded = source.dezq() == null ? LoadDrawingImage(stream) : source.dezq();
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(string.Format(StringTable5.Lookup(-844426369), ex.Message));
            }

            image = loaded;
            // Both palette orders count as black and white; any other two-color palette continues
            // to JPEG encoding.
            if (loaded.PixelFormat == PixelFormat.Format1bppIndexed)
            {
                ColorPalette palette = loaded.Palette;
                System.Drawing.Color black = System.Drawing.Color.FromArgb(255, 0, 0, 0);
                System.Drawing.Color white = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                if (palette.Entries[0].Equals(black) && palette.Entries[1].Equals(white)
                    || palette.Entries[0].Equals(white) && palette.Entries[1].Equals(black))
                {
                    WriteCcittImage(source, container, target);
                    return alpha;
                }
            }

            MemoryStream ms = new MemoryStream();
            // A supplied dataStream is embedded as-is, without checking that it holds JPEG data.
            if (dataStream != null)
            {
                stream = dataStream;
            }
            else if (stream == null || !loaded.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg) || source.dezs() != 100)
            {
                EncoderParameters EncoderParams = new EncoderParameters(2);
                EncoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)source.dezs());
                EncoderParams.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, (long)24);
                ImageCodecInfo jpegCodec = FindCodec(System.Drawing.Imaging.ImageFormat.Jpeg);
                try
                {
                    loaded.Save(ms, jpegCodec, EncoderParams);
                }
                catch (Exception)
                {
                    // If GDI+ can't encode the decoded image directly, the stream is decoded
                    // again, round-tripped through BMP with ConvertFormat, and encoded again; a
                    // second failure propagates. image gets the fresh decode, while loaded becomes
                    // the BMP copy whose format and size go into the header.
                    ms = new MemoryStream();
                    loaded = LoadDrawingImage(stream);
                    image = loaded;
                    loaded = ConvertFormat(loaded, System.Drawing.Imaging.ImageFormat.Bmp);
                    loaded.Save(ms, jpegCodec, EncoderParams);
                }

                stream = ms;
            }
            else
            {
                // Quality 100 on an original JPEG: the original bytes are copied unchanged into a
                // MemoryStream.
                PdfUtilities.CopyStream(stream, ms);
                stream = ms;
            }

            stream.Seek(0, SeekOrigin.Begin);
            ICodec2 codec = ArrayFactory.bopq(FilterKind.Dct);
            INamedNodeCollection parameters = new PdfDictionary(container);
            target.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, parameters, stream);
            stream.Seek(0, SeekOrigin.Begin);

            string colorSpace;
            int bits;
            GetJpegColorSpaceAndBits(loaded.PixelFormat, out colorSpace, out bits);
            // An original 8bppIndexed JPEG kept at quality 100 gets its palette as the color space
            // in place of a header color space. Everything else uses GetJpegColorSpaceAndBits'
            // mapping.
            if (loaded.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg) && loaded.PixelFormat == PixelFormat.Format8bppIndexed && source.dezs() == 100)
            {
                WriteImageHeader(target, StringTable5.Lookup(-845027334), null, bits, loaded.Width, loaded.Height);
                if (loaded.Palette != null)
                {
                    WriteColorPalette(target, loaded.Palette.Entries);
                }
            }
            else
            {
                WriteImageHeader(target, StringTable5.Lookup(-845027334), colorSpace, bits, loaded.Width, loaded.Height);
            }

            return alpha;
        }

        /// <summary>
        /// Maps a decoded JPEG's pixel format to a color-space name and bit depth.
        /// Format16bppGrayScale and Format48bppRgb give 16 bits with different names,
        /// Format32bppCmyk gives a third name at 8 bits, and every other format gives the default
        /// name at 8 bits.
        /// </summary>
        private static void GetJpegColorSpaceAndBits(PixelFormat pixelFormat, out string colorSpace, out int bits)
        {
            switch (pixelFormat)
            {
                case PixelFormat.Format16bppGrayScale:
                    colorSpace = StringTable5.Lookup(-844685079);
                    bits = 16;
                    break;
                case PixelFormat.Format48bppRgb:
                    colorSpace = StringTable5.Lookup(-844685064);
                    bits = 16;
                    break;
                case Format32bppCmyk:
                    colorSpace = StringTable5.Lookup(-844685094);
                    bits = 8;
                    break;
                default:
                    colorSpace = StringTable5.Lookup(-844685064);
                    bits = 8;
                    break;
            }
        }

        /// <summary>
        /// Same as GetJpegColorSpaceAndBits, except that Format8bppIndexed maps to the
        /// Format16bppGrayScale name at 8 bits and Format32bppCmyk has no case, so it falls to the
        /// default.
        /// </summary>
        private static void GetColorSpaceAndBits(PixelFormat pixelFormat, out string colorSpace, out int bits)
        {
            switch (pixelFormat)
            {
                case PixelFormat.Format16bppGrayScale:
                    colorSpace = StringTable5.Lookup(-844685079);
                    bits = 16;
                    break;
                case PixelFormat.Format48bppRgb:
                    colorSpace = StringTable5.Lookup(-844685064);
                    bits = 16;
                    break;
                case PixelFormat.Format8bppIndexed:
                    colorSpace = StringTable5.Lookup(-844685079);
                    bits = 8;
                    break;
                default:
                    colorSpace = StringTable5.Lookup(-844685064);
                    bits = 8;
                    break;
            }
        }

        /// <summary>
        /// Round-trips image through imageFormat in memory and returns the decoded copy.
        /// memoryStream is not disposed because an Image created by FromStream needs its stream
        /// open for the image's lifetime.
        /// </summary>
        private static System.Drawing.Image ConvertFormat(System.Drawing.Image image, System.Drawing.Imaging.ImageFormat imageFormat)
        {
            MemoryStream memoryStream = new MemoryStream();
            image.Save(memoryStream, imageFormat);

            return System.Drawing.Image.FromStream(memoryStream);
        }

        /// <summary>
        /// Writes target as CCITT fax data. An in-memory image with no stream is first saved as
        /// compressed TIFF so SelneNo can load it.
        /// </summary>
        private void WriteCcittImage(ImageSource3 source, INodeContainer container, Appearance target)
        {
            Stream stream;
            if (source.dezo() == null)
            {
                stream = new MemoryStream();
                ImageConverter2.SaveAsCompressedTiff(source.dezq(), stream);
            }
            else
            {
                stream = source.dezo();
            }

            // The position is reset whether the stream came from the caller or was just written by
            // SaveAsCompressedTiff.
            stream.Position = 0;
            using (SelneNo.Image loaded = SelneNo.Image.Load(stream))
            {
                TiffImage tiff = loaded as TiffImage;
                TiffCompressions compression;
                // When hlbi accepts the loaded image and reports its compression, the TIFF's own
                // strip data is embedded through WriteTiffImage; otherwise the image is re-encoded
                // below.
                if (hlbi(tiff, out compression))
                {
                    WriteTiffImage(tiff, target, compression);
                    return;
                }

                TraceReporter.SendSimpleRecord(loaded);
                TiffOptions options = new TiffOptions(TiffExpectedFormat.TiffDeflateBw);
                options.Compression = TiffCompressions.CcittFax4;
                options.BitsPerSample = new ushort[] { 1 };
                // RowsPerStrip at its maximum writes the whole image as a single strip.
                options.RowsPerStrip = uint.MaxValue;
                options.FaxT4Options = Group3Options.Encoding2D;

                byte[] data;
                using (MemoryStream buffer = new MemoryStream())
                {
                    loaded.Save(buffer, options);
                    buffer.Seek(0, SeekOrigin.Begin);
                    using (TiffImage converted = (TiffImage)SelneNo.Image.Load(buffer))
                    {
                        TraceReporter.SendSimpleRecord(converted);
                        data = ImageConverter2.ReadTiffStripData(converted);
                    }
                }

                ICodec2 codec = ArrayFactory.bopq(FilterKind.CcittFax);
                INamedNodeCollection parameters = new PdfDictionary(container);
                target.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, parameters, new MemoryStream(data));
                WriteImageHeader(target, StringTable5.Lookup(-845027345), StringTable5.Lookup(-844685079), 1, loaded.Width, loaded.Height);
                // -1 and false go in as SetImageDimensions' k and blackIs1 for this Group 4 data,
                // while WriteTiffData passes 0 or 1 for Group 3.
                SetImageDimensions(target, loaded.Width, loaded.Height, -1, false);
            }
        }

        /// <summary>
        /// Embeds an existing TIFF frame's compressed data. Multi-strip or LSB-first data is first
        /// normalised: one strip of full height, MSB-first fill order, saved as CCITT Group 4 and
        /// reloaded. compression is overwritten to CcittFax4 so that WriteTiffData picks the
        /// matching codec. Single-strip MSB data is read as stored and keeps its compression. The
        /// frame's options are changed in place.
        /// </summary>
        private static void WriteTiffImage(TiffImage tiff, Appearance target, TiffCompressions compression)
        {
            TiffOptions options = tiff.ActiveFrame.FrameOptions;
            byte[] data = null;
            if (options.StripByteCounts.Length > 1 || options.FillOrder == TiffFillOrders.Lsb2Msb)
            {
                if (options.StripByteCounts.Length > 1)
                {
                    options.RowsPerStrip = (uint)tiff.Height;
                }

                if (options.FillOrder == TiffFillOrders.Lsb2Msb)
                {
                    options.FillOrder = TiffFillOrders.Msb2Lsb;
                }

                MemoryStream buffer = new MemoryStream();
                TraceReporter.SendSimpleRecord(tiff);
                options.Compression = TiffCompressions.CcittFax4;
                compression = TiffCompressions.CcittFax4;
                tiff.Save(buffer);
                buffer.Position = 0;
                using (TiffImage resaved = SelneNo.Image.Load(buffer) as TiffImage)
                {
                    data = ImageConverter2.ReadTiffStripData(resaved);
                }
            }
            else
            {
                data = ImageConverter2.ReadTiffStripData(tiff);
            }

            WriteTiffData(tiff, target, compression, data);
        }

        /// <summary>
        /// Picks codec and header from compression. LZW and Deflate become 1-bit images with the
        /// LZW or Flate filter name, plus the 1, 0 array when the data is MinIsWhite. Group 3 and
        /// Group 4 become CCITT fax images whose parameters carry k and blackIs1, with blackIs1
        /// true for MinIsBlack. Any other compression leaves codec null and adds no header entries.
        /// </summary>
        internal static void WriteTiffData(TiffImage tiff, Appearance target, TiffCompressions compression, byte[] data)
        {
            ICodec2 codec = null;
            switch (compression)
            {
                case TiffCompressions.Lzw:
                    codec = ArrayFactory.bopq(FilterKind.Lzw);
                    break;
                case TiffCompressions.AdobeDeflate:
                case TiffCompressions.Deflate:
                    codec = ArrayFactory.bopq(FilterKind.Flate);
                    break;
                case TiffCompressions.CcittFax3:
                case TiffCompressions.CcittFax4:
                    codec = ArrayFactory.bopq(FilterKind.CcittFax);
                    break;
            }

            INamedNodeCollection parameters = new PdfDictionary((INodeContainer)target);
            target.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, parameters, new MemoryStream(data));
            TiffOptions options = tiff.ActiveFrame.FrameOptions;
            switch (compression)
            {
                case TiffCompressions.Lzw:
                    WriteImageHeader(target, StringTable5.Lookup(-845027529), StringTable5.Lookup(-844685079), 1, tiff.Width, tiff.Height);
                    if (options.Photometric == TiffPhotometrics.MinIsWhite)
                    {
                        WriteInvertedDecode(target);
                    }
                    break;
                case TiffCompressions.AdobeDeflate:
                case TiffCompressions.Deflate:
                    WriteImageHeader(target, StringTable5.Lookup(-845027385), StringTable5.Lookup(-844685079), 1, tiff.Width, tiff.Height);
                    if (options.Photometric == TiffPhotometrics.MinIsWhite)
                    {
                        WriteInvertedDecode(target);
                    }
                    break;
                case TiffCompressions.CcittFax4:
                    SetImageDimensions(target, tiff.Width, tiff.Height, -1, options.Photometric == TiffPhotometrics.MinIsBlack);
                    WriteImageHeader(target, StringTable5.Lookup(-845027345), StringTable5.Lookup(-844685079), 1, tiff.Width, tiff.Height);
                    break;
                case TiffCompressions.CcittFax3:
                    // k is 0 for one-dimensional Group 3 encoding and 1 for any other FaxT4Options
                    // value.
                    int k = options.FaxT4Options != Group3Options.Encoding1D ? 1 : 0;
                    SetImageDimensions(target, tiff.Width, tiff.Height, k, options.Photometric == TiffPhotometrics.MinIsBlack);
                    WriteImageHeader(target, StringTable5.Lookup(-845027345), StringTable5.Lookup(-844685079), 1, tiff.Width, tiff.Height);
                    break;
            }
        }

        /// <summary>
        /// Builds a dictionary of width, height, k and blackIs1 under looked-up keys and adds it to
        /// target under another key with Add. TryWriteBinarizedImage builds the same four entries
        /// inline, with k = -1 and false.
        /// </summary>
        internal static void SetImageDimensions(Appearance target, int width, int height, int k, bool blackIs1)
        {
            PdfDictionary parameters = new PdfDictionary((INodeContainer)target);
            parameters.Add(StringTable5.Lookup(-844228809), new PdfNumber((double)width));
            parameters.Add(StringTable5.Lookup(-844739637), new PdfNumber((double)height));
            parameters.Add(StringTable5.Lookup(-844882003), new PdfNumber((double)k));
            parameters.Add(StringTable5.Lookup(-844228807), new PdfBoolean(blackIs1));
            ((INamedNodeCollection)target).Add(StringTable5.Lookup(-844159857), parameters);
        }

        /// <summary>
        /// Adds the two-element array 1, 0 to target under a looked-up key. It is used for 1-bit
        /// data whose white is stored as 0: palette index 0 white, or TIFF MinIsWhite.
        /// </summary>
        internal static void WriteInvertedDecode(Appearance target)
        {
            PdfArray2 decode = new PdfArray2((INodeContainer)target);
            decode.Append(new PdfNumber(1d));
            decode.Append(new PdfNumber(0d));
            ((INamedNodeCollection)target).Add(StringTable5.Lookup(-845037291), decode);
        }

        /// <summary>
        /// Adds the entries every image object here carries: two fixed name pairs, the filter name,
        /// width, height, bits per component, and the color space only when colorSpace is non-null.
        /// It uses Add rather than Set. RegisterImageObject counts images by the second pair
        /// written here.
        /// </summary>
        private static void WriteImageHeader(Appearance target, string filter, string colorSpace, int bitsPerComponent, int width, int height)
        {
            INamedNodeCollection entries = (INamedNodeCollection)target;
            entries.Add(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-845082739)));
            entries.Add(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-845004206)));
            entries.Add(StringTable5.Lookup(-845037200), new PdfName(filter));
            entries.Add(StringTable5.Lookup(-844737428), new PdfNumber((double)width));
            entries.Add(StringTable5.Lookup(-844739764), new PdfNumber((double)height));
            entries.Add(StringTable5.Lookup(-845034253), new PdfNumber((double)bitsPerComponent));
            if (colorSpace != null)
            {
                entries.Add(StringTable5.Lookup(-845037446), new PdfName(colorSpace));
            }
        }

        /// <summary>
        /// Adds an indexed color space to target as its own node: a 4-element array of two
        /// looked-up names, the highest index Length - 1, and a Flate stream with R, G, B bytes per
        /// entry; palette alpha is dropped. Example: a 16-color palette gives high value 15 and 48
        /// bytes. A null palette writes nothing.
        /// </summary>
        internal static void WriteColorPalette(Appearance target, System.Drawing.Color[] pallete)
        {
            if (pallete == null)
            {
                return;
            }

            PdfArray2 cArrayPalletColorSpace = new PdfArray2((INodeContainer)target, 4);
            IFlowNode colorSpace = PdfObjectFactory.fpxr((INodeContainer)target, target.GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)cArrayPalletColorSpace);
            ((INamedNodeCollection)target).Add(StringTable5.Lookup(-845037446), (PdfObject)colorSpace);

            cArrayPalletColorSpace.Append(new PdfName(StringTable5.Lookup(-845087210)));
            cArrayPalletColorSpace.Append(new PdfName(StringTable5.Lookup(-844685064)));
            cArrayPalletColorSpace.Append(new PdfNumber((double)(pallete.Length - 1)));

            var memoryStream = new MemoryStream();
            for (var i = 0; i < pallete.Length; i++)
            {
                var item = pallete[i];
                memoryStream.WriteByte(item.R);
                memoryStream.WriteByte(item.G);
                memoryStream.WriteByte(item.B);
            }

            cArrayPalletColorSpace.Append((PdfObject)PdfObjectFactory.fpxy((INodeContainer)target, FilterKind.Flate, memoryStream.ToArray(), true).__n0381571341fd1b84c8c08ce7());
        }

        /// <summary>
        /// Writes the same fields as WriteImageHeader except the filter, using Set instead of Add.
        /// colorSpace is always written here.
        /// </summary>
        private static void WriteMaskHeader(Appearance target, string colorSpace, int bitsPerComponent, int width, int height)
        {
            INamedNodeCollection entries = (INamedNodeCollection)target;
            entries.Set(StringTable5.Lookup(-845034253), new PdfNumber((double)bitsPerComponent));
            entries.Set(StringTable5.Lookup(-845037446), new PdfName(colorSpace));
            entries.Set(StringTable5.Lookup(-844737428), new PdfNumber((double)width));
            entries.Set(StringTable5.Lookup(-844739764), new PdfNumber((double)height));
            entries.Set(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-845082739)));
            entries.Set(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-845004206)));
        }

        /// <summary>
        /// Returns false, writing nothing, when SelneNo can't load the input or the result
        /// isn't a raster image. On success, target becomes a 1-bit Group 4 image of the same size.
        /// </summary>
        internal static bool TryWriteBinarizedImage(Stream input, INodeContainer container, ThresholdOptions thresholds, Appearance target)
        {
            // The position is reset before probing and again before loading, so the caller's
            // position doesn't matter.
            input.Position = 0;
            if (!SelneNo.Image.CanLoad(input))
            {
                return false;
            }

            input.Seek(0, SeekOrigin.Begin);
            SelneNo.Image loaded;
            try
            {
                loaded = SelneNo.Image.Load(input);
                TraceReporter.SendSimpleRecord(loaded);
            }
            catch (SelneNo.CoreExceptions.ImageLoadException)
            {
                return false;
            }

            // raster is the same object as loaded, so this using also disposes loaded; a result
            // that isn't a raster is disposed explicitly before returning.
            using (SelneNo.RasterCachedImage raster = loaded as SelneNo.RasterCachedImage)
            {
                if (raster == null)
                {
                    loaded.Dispose();
                    return false;
                }

                using (MemoryStream buffer = new MemoryStream())
                {
                    TiffOptions options = new TiffOptions(TiffExpectedFormat.TiffDeflateBw);
                    options.Compression = TiffCompressions.CcittFax4;
                    options.BitsPerSample = new ushort[] { 1 };
                    // One strip for the whole image is why only strip 0 is read below.
                    options.RowsPerStrip = uint.MaxValue;
                    options.FaxT4Options = Group3Options.Encoding2D;
                    // Mode 1 binarizes at the upper threshold (240 by default) and any other mode
                    // at the lower one (150 by default); ImportImage sets 40 with mode 2.
                    raster.BinarizeFixed(thresholds.GetMode() == 1 ? thresholds.GetUpperThreshold() : thresholds.GetThreshold());
                    loaded.Save(buffer, options);
                    buffer.Seek(0, SeekOrigin.Begin);
                    using (TiffImage tiff = (TiffImage)SelneNo.Image.Load(buffer))
                    {
                        TraceReporter.SendSimpleRecord(tiff);
                        // The raw Group 4 bytes of strip 0 are read straight from the TIFF's data
                        // stream by offset and byte count, without decoding them.
                        ulong length = tiff.ActiveFrame.FrameOptions.StripByteCounts[0];
                        long offset = (long)tiff.ActiveFrame.FrameOptions.StripOffsets[0];
                        byte[] data = new byte[length];
                        tiff.DataStreamContainer.Stream.Seek(offset, SeekOrigin.Begin);
                        tiff.DataStreamContainer.Stream.Read(data, 0, (int)length);
                        ICodec2 codec = ArrayFactory.bopq(FilterKind.CcittFax);
                        INamedNodeCollection parameters = new PdfDictionary(container);
                        target.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, parameters, new MemoryStream(data));
                    }
                }

                // Header with 1 bit and no color space, then a boolean true under a looked-up key,
                // then decode parameters with k = -1 and blackIs1 false, in the same layout as
                // SetImageDimensions.
                WriteImageHeader(target, StringTable5.Lookup(-845027345), null, 1, loaded.Width, loaded.Height);
                ((INamedNodeCollection)target).Set(StringTable5.Lookup(-845034356), new PdfBoolean(true));
                PdfDictionary decodeParameters = new PdfDictionary(container);
                decodeParameters.Add(StringTable5.Lookup(-844228809), new PdfNumber((double)loaded.Width));
                decodeParameters.Add(StringTable5.Lookup(-844739637), new PdfNumber((double)loaded.Height));
                decodeParameters.Add(StringTable5.Lookup(-844882003), new PdfNumber(-1d));
                decodeParameters.Add(StringTable5.Lookup(-844228807), new PdfBoolean(false));
                ((INamedNodeCollection)target).Add(StringTable5.Lookup(-844159857), decodeParameters);
                return true;
            }
        }

        /// <summary>
        /// Adds source as a new image under a generated name. The stream is decoded with GDI+ and
        /// saved again as JPEG, that JPEG replaces source's stream, and WriteJpegImage embeds it.
        /// The same JPEG is then binarized in mode 2 at binarizationThreshold into a mask carrying
        /// the 1, 0 array. If that fails and the decoded image has an alpha format, its alpha
        /// becomes a soft mask, reusing the same mask wrapper.
        /// </summary>
        internal IFlowNode ImportImage(ImageSource3 source)
        {
            IFlowNode result = null;
            Stream stream = source.dezo();
            // source.dezo() must be a non-null, seekable stream; the decoded original is disposed
            // as soon as the JPEG copy is written.
            stream.Seek(0, SeekOrigin.Begin);
            using (MemoryStream jpeg = new MemoryStream())
            {
                using (System.Drawing.Image original = System.Drawing.Image.FromStream(stream))
                {
                    original.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
                }

                jpeg.Seek(0, SeekOrigin.Begin);
                // From here on, source's stream is the JPEG copy, which both WriteJpegImage and
                // TryWriteBinarizedImage read.
                source.dezp(jpeg);

                INodeContainer container = _resources.GetDictionary();
                Appearance target = new ItemWrapper(container);
                System.Drawing.Image decoded = null;
                WriteJpegImage(source, container, target, ref decoded, null);

                INamedNodeCollection xObjects = _content;
                // Without a content collection, the image dictionary is created on demand under
                // two nested looked-up keys of the container's dictionary, as RegisterImageObject
                // also does.
                if (xObjects == null)
                {
                    INamedNodeCollection dictionary = (container as PdfObject).__n60ce7a6f460d0f6727ed136b();
                    if (!dictionary.Contains(StringTable5.Lookup(-845047438)))
                    {
                        dictionary.Add(StringTable5.Lookup(-845047438), new PdfDictionary(container));
                    }

                    INamedNodeCollection resources = dictionary[StringTable5.Lookup(-845047438)].__n60ce7a6f460d0f6727ed136b();
                    if (!resources.Contains(StringTable5.Lookup(-845082739)))
                    {
                        resources.Add(StringTable5.Lookup(-845082739), new PdfDictionary(container));
                    }

                    xObjects = resources[StringTable5.Lookup(-845082739)] as INamedNodeCollection;
                }

                result = PdfObjectFactory.fpxr(container, container.GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)target);
                // The generated name is stored in the image node under a looked-up key and used as
                // the key in xObjects and _names.
                string name = GetNextImageName();
                ((INamedNodeCollection)result.__n2ac0737d8fb08834d040709b()).Set(StringTable5.Lookup(-844739806), new PdfName(name));
                xObjects.Add(name, (PdfObject)result);
                _items.Add(xObjects[name]);
                _names.Add(name, _items[_items.Count - 1]);

                Appearance mask = new ItemWrapper(container);
                ThresholdOptions thresholds = new ThresholdOptions();
                // Mode 2 selects the lower threshold, which is set here to binarizationThreshold.
                thresholds.SetMode(2);
                thresholds.SetThreshold(binarizationThreshold);
                // jpeg is still open here; it is disposed only when the enclosing using ends.
                bool binarized = TryWriteBinarizedImage(jpeg, container, thresholds, mask);
                if (binarized)
                {
                    IFlowNode maskNode = PdfObjectFactory.fpxr(container, container.GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)mask);
                    ((INamedNodeCollection)target).Set(StringTable5.Lookup(-845036522), (PdfObject)maskNode);
                    // 1, 0 here matches what TryWriteBinaryMask writes for mode 2.
                    IItemList3 decode = new PdfArray2(container);
                    decode.Append(new PdfNumber(1d));
                    decode.Append(new PdfNumber(0d));
                    ((INamedNodeCollection)mask).Set(StringTable5.Lookup(-845037291), (PdfObject)decode);
                }

                // The soft mask is tried only when no hard mask was written, so this method never
                // attaches both.
                if (!binarized && System.Drawing.Image.IsAlphaPixelFormat(decoded.PixelFormat))
                {
                    byte[] alpha = SaveAsRgba32(decoded);
                    if (alpha != null)
                    {
                        ICodec2 codec = ArrayFactory.bopq(FilterKind.Flate);
                        INamedNodeCollection parameters = new PdfDictionary(container);
                        byte[] encoded = CipherFactory.bops(FilterKind.Flate).Transform(alpha, new object[] { parameters });
                        mask.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, parameters, new MemoryStream(encoded));
                        IFlowNode softMaskNode = PdfObjectFactory.fpxr(container, container.GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)mask);
                        ((INamedNodeCollection)target).Set(StringTable5.Lookup(-845036517), (PdfObject)softMaskNode);
                        WriteMaskHeader(mask, StringTable5.Lookup(-844685079), 8, decoded.Width, decoded.Height);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Packs the arguments into a fresh ImageSource3 through its setters and delegates to the
        /// main ImportStream, dropping the generated name. index -1 appends, and a positive index
        /// replaces that image.
        /// </summary>
        internal IFlowNode ImportStream(int index, Stream stream, int quality, bool isBlackAndWhite, ImageFilterType filterType, byte maskMode, bool useMask)
        {
            ImageSource3 source = new ImageSource3();
            source.dezp(stream);
            source.dezt(quality);
            source.dezv(isBlackAndWhite);
            source.dezx(filterType);
            source.dfab(maskMode);
            source.dezz(useMask);
            string name;
            return ImportStream(index, source, out name, null);
        }

        /// <summary>
        /// Same as ImportStream, but always requests the Flate filter and sets two more flags
        /// through dfad(true) and dfaf(withSoftMask).
        /// </summary>
        internal IFlowNode ImportFlateStream(int index, Stream stream, int quality, bool withSoftMask)
        {
            ImageSource3 source = new ImageSource3();
            source.dezp(stream);
            source.dezt(quality);
            source.dezx(ImageFilterType.Flate);
            source.dfad(true);
            source.dfaf(withSoftMask);
            string name;
            return ImportStream(index, source, out name, null);
        }

        /// <summary>
        /// Encodes source into a new target, then registers it, either appended (index -1) or
        /// replacing the index-th image. The writer is chosen in a fixed order: dezu() first, then
        /// dfac() for raw data, then the filter type (JPEG 2000, Flate, CCITT fax), with JPEG as
        /// the fallback. Masks come after registration: a binary mask when requested for a
        /// non-alpha image, otherwise a soft mask when transparency is found.
        /// </summary>
        internal IFlowNode ImportStream(int index, ImageSource3 source, out string name, Stream dataStream)
        {
            name = null;
            byte[] alpha = null;
            System.Drawing.Image image = null;
            Stream stream = source.dezo();
            INodeContainer container = _resources.GetDictionary();
            Appearance target = new ItemWrapper(container);
            // dezu() is tested before the filter type, so it forces CCITT output even when another
            // filter was requested.
            if (source.dezu())
            {
                WriteCcittImage(source, container, target);
            }
            else if (source.dfac())
            {
                // The raw path sets no image, so its returned mask bytes can only reach the alpha
                // branch at the end.
                alpha = ReadRawImageData(stream, container, target);
            }
            else if (source.dezw() == ImageFilterType.Jpeg2000)
            {
                WriteJpeg2000Image(source, container, target, ref image);
            }
            else if (source.dezw() == ImageFilterType.Flate)
            {
                alpha = WriteFlateImage(source, container, target, ref image, dataStream);
            }
            else if (source.dezw() == ImageFilterType.CCITTFax)
            {
                WriteCcittImage(source, container, target);
            }
            else
            {
                alpha = WriteJpegImage(source, container, target, ref image, dataStream);
            }

            // Masks are attached to target after it has been registered.
            IFlowNode result = RegisterImageObject(container, index, target, out name);
            if (image != null)
            {
                bool masked = false;
                if (source.dezy() && !System.Drawing.Image.IsAlphaPixelFormat(image.PixelFormat))
                {
                    // The binary mask is built from the original stream with the mode from dfaa();
                    // SetMode throws for any mode other than 1 or 2.
                    TryWriteBinaryMask(container, stream, target, source.dfaa(), out masked);
                }

                if (!masked && HasTransparency(image))
                {
                    // alpha, set only by WriteJpegImage's BitmapInfo path, is used directly.
                    // Otherwise WriteSoftMask extracts it from image and writes nothing if every
                    // pixel is opaque.
                    WriteSoftMask(container, image, target, alpha);
                    return result;
                }
            }
            else if (alpha != null && (!source.dfac() || source.dfae()))
            {
                // With no image, WriteSoftMask reads the size back from the header entries. Raw
                // image data gets its alpha as a mask only when the soft-mask flag is set.
                WriteSoftMask(container, null, target, alpha);
            }

            return result;
        }

        /// <summary>
        /// Resolves the alpha bytes and size for the explicit-size overload. Null alpha is read
        /// from image with SaveAsRgba32; with neither, nothing is written. Without an image, the
        /// size comes from target's width and height entries, so WriteImageHeader must have run on
        /// target first.
        /// </summary>
        internal static void WriteSoftMask(INodeContainer container, System.Drawing.Image image, Appearance target, byte[] alpha)
        {
            if (alpha == null)
            {
                if (image != null)
                {
                    alpha = SaveAsRgba32(image);
                }

                if (alpha == null)
                {
                    return;
                }
            }

            int width, height;
            if (image == null)
            {
                width = ((INamedNodeCollection)target).Get(StringTable5.Lookup(-844737428)).__n7cd3014c58b48086f2484ecf().__n707023625ae1641da180be23();
                height = ((INamedNodeCollection)target).Get(StringTable5.Lookup(-844739764)).__n7cd3014c58b48086f2484ecf().__n707023625ae1641da180be23();
            }
            else
            {
                width = image.Width;
                height = image.Height;
            }

            WriteSoftMask(container, target, alpha, width, height);
        }

        /// <summary>
        /// Creates the soft-mask image: alpha is Flate-compressed, wrapped as a node and set on
        /// target under the soft-mask key. WriteMaskHeader then gives it 8 bits per component and
        /// the given size. alpha must hold width * height bytes in row order; no length check is
        /// made.
        /// </summary>
        internal static void WriteSoftMask(INodeContainer container, Appearance target, byte[] alpha, int width, int height)
        {
            Appearance mask = new ItemWrapper(container);
            ICodec2 codec = ArrayFactory.bopq(FilterKind.Flate);
            INamedNodeCollection parameters = new PdfDictionary(container);
            byte[] encoded = CipherFactory.bops(FilterKind.Flate).Transform(alpha, new object[] { parameters });
            mask.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, parameters, new MemoryStream(encoded));
            IFlowNode maskNode = PdfObjectFactory.fpxr(container, container.GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)mask);
            ((INamedNodeCollection)target).Set(StringTable5.Lookup(-845036517), (PdfObject)maskNode);
            WriteMaskHeader(mask, StringTable5.Lookup(-844685079), 8, width, height);
        }

        /// <summary>
        /// True for alpha pixel formats, for a palette whose Flags equal 1, or for an indexed
        /// format with any palette entry whose alpha is below 255. A non-indexed, non-alpha image
        /// returns false without reading pixels.
        /// </summary>
        private bool HasTransparency(System.Drawing.Image image)
        {
            if (System.Drawing.Image.IsAlphaPixelFormat(image.PixelFormat) || image.Palette.Flags == 1)
            {
                return true;
            }

            if ((image.PixelFormat & PixelFormat.Indexed) != 0)
            {
                for (int i = 0; i < image.Palette.Entries.Length; i++)
                {
                    if (image.Palette.Entries[i].A != 255)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Binarizes stream into a new 1-bit image and, on success, sets it as target's mask. The
        /// two-element array on the mask depends on mode: mode 2 gives 1, 0 and mode 1 gives 0, 1.
        /// written reports the outcome, and on failure target is left unchanged.
        /// </summary>
        private void TryWriteBinaryMask(INodeContainer container, Stream stream, Appearance target, byte mode, out bool written)
        {
            written = false;
            Appearance mask = new ItemWrapper(container);
            ThresholdOptions thresholds = new ThresholdOptions();
            thresholds.SetMode(mode);
            written = TryWriteBinarizedImage(stream, container, thresholds, mask);
            if (written)
            {
                IFlowNode maskNode = PdfObjectFactory.fpxr(container, container.GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)mask);
                ((INamedNodeCollection)target).Set(StringTable5.Lookup(-845036522), (PdfObject)maskNode);
                IItemList3 decode = new PdfArray2(container);
                decode.Append(new PdfNumber((double)(mode == 2 ? 1 : 0)));
                decode.Append(new PdfNumber((double)(mode != 2 ? 1 : 0)));
                ((INamedNodeCollection)mask).Set(StringTable5.Lookup(-845037291), (PdfObject)decode);
            }
        }

        /// <summary>
        /// Places target in the image dictionary: _content when present, otherwise a dictionary
        /// created on demand under two nested keys of the container's dictionary. With index -1 it
        /// generates a name and appends to _items and _names. Otherwise it counts entries whose
        /// second header pair matches WriteImageHeader's; at the index-th it builds the node with
        /// the old node's depth and marks the old node empty. With no match, result and name stay
        /// null.
        /// </summary>
        private IFlowNode RegisterImageObject(INodeContainer container, int index, Appearance target, out string name)
        {
            name = null;
            INamedNodeCollection xObjects = _content;
            INamedNodeCollection dictionary = (container as PdfObject).__n60ce7a6f460d0f6727ed136b();
            if (xObjects == null)
            {
                if (!dictionary.Contains(StringTable5.Lookup(-845047438)))
                {
                    dictionary.Add(StringTable5.Lookup(-845047438), new PdfDictionary(container));
                }

                INamedNodeCollection resources = dictionary[StringTable5.Lookup(-845047438)].__n60ce7a6f460d0f6727ed136b();
                if (!resources.Contains(StringTable5.Lookup(-845082739)))
                {
                    resources.Add(StringTable5.Lookup(-845082739), new PdfDictionary(container));
                }

                xObjects = resources[StringTable5.Lookup(-845082739)] as INamedNodeCollection;
            }

            IFlowNode result = null;
            if (index != -1)
            {
                int found = 0;
                if (xObjects != null)
                {
                    foreach (string key in xObjects.Keys())
                    {
                        INamedNodeCollection entry = xObjects[key].__n60ce7a6f460d0f6727ed136b();
                        if (entry != null && entry[StringTable5.Lookup(-845039016)].ToString() == StringTable5.Lookup(-845004206))
                        {
                            found++;
                            // Example: index 2 stops at the second matching entry; the count is
                            // 1-based like the public indexes.
                            if (found == index)
                            {
                                IFlowNode existing = xObjects[key].__nbad25f458777881a9093bb20();
                                result = PdfObjectFactory.fpxr(container, existing.GetDepth(), 0, (PdfObject)target);
                                existing.SetIsEmpty(true);
                                // The refreshed entry goes into both _items and _names so
                                // reference lookups between them still agree.
                                _items[index - 1] = xObjects[key];
                                _names[key] = _items[index - 1];
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                result = PdfObjectFactory.fpxr(container, container.GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)target);
                string imageName = GetNextImageName();
                ((INamedNodeCollection)result.__n2ac0737d8fb08834d040709b()).Set(StringTable5.Lookup(-844739806), new PdfName(imageName));
                xObjects.Add(imageName, (PdfObject)result);
                _items.Add(xObjects[imageName]);
                _names.Add(imageName, _items[_items.Count - 1]);
                name = imageName;
            }

            return result;
        }

        /// <summary>
        /// Reads a raw 8-bit image: two 4-byte integers in BitConverter byte order give width and
        /// height, then width * height byte pairs, each mask first and sample second. Example:
        /// width 2, height 1 is 8 header bytes followed by m0 d0 m1 d1. The samples are
        /// Flate-compressed into target with an 8-bit header, and the mask bytes are returned to
        /// the caller.
        /// </summary>
        internal static byte[] ReadRawImageData(Stream input, INodeContainer container, Appearance target)
        {
            ICodec2 codec = ArrayFactory.bopq(FilterKind.Flate);
            INamedNodeCollection parameters = new PdfDictionary(container);
            IBlockTransform flate = CipherFactory.bops(FilterKind.Flate);
            input.Seek(0, SeekOrigin.Begin);
            byte[] header = new byte[4];
            input.Read(header, 0, header.Length);
            int width = BitConverter.ToInt32(header, 0);
            input.Read(header, 0, header.Length);
            int height = BitConverter.ToInt32(header, 0);
            long pixelCount = (long)width * height;
            // Rejects negative sizes, products beyond int range, and streams with fewer than two
            // bytes per pixel left. That keeps the arrays below within range and gives every
            // ReadByte real data.
            if (width < 0 || height < 0 || pixelCount > int.MaxValue || pixelCount * 2 > input.Length - input.Position)
            {
                throw new ArgumentException("Image dimensions do not match the image data.");
            }

            byte[] mask = new byte[width * height];
            byte[] data = new byte[width * height];
            for (int i = 0; i < width * height; i++)
            {
                mask[i] = (byte)input.ReadByte();
                data[i] = (byte)input.ReadByte();
            }

            byte[] encoded = flate.Transform(data, new object[] { parameters });
            target.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, parameters, new MemoryStream(encoded));
            WriteImageHeader(target, StringTable5.Lookup(-845027385), StringTable5.Lookup(-844685079), 8, width, height);
            return mask;
        }

        /// <summary>
        /// Used by Replace; it matches the public overload but sets no mask options.
        /// </summary>
        private IFlowNode ImportStream(int index, Stream stream, int quality, bool isBlackAndWhite, ImageFilterType filterType)
        {
            ImageSource3 source = new ImageSource3();
            source.dezp(stream);
            source.dezt(quality);
            source.dezv(isBlackAndWhite);
            source.dezx(filterType);
            string name;
            return ImportStream(index, source, out name, null);
        }

        /// <summary>
        /// Replaces a metafile stream in source with a 24bpp bitmap drawn on white at the
        /// metafile's size, clears the stream with dezp(null), and returns true. BitmapInfo
        /// sources, missing or empty streams and UnmanagedMemoryStream instances are left alone.
        /// Any exception during detection or drawing rewinds the stream and returns false.
        /// </summary>
        internal static bool TryConvertMetafile(ImageSource3 source)
        {
            if (source.dezm() == ImageSourceKind.BitmapInfo)
            {
                return false;
            }

            Stream stream = source.dezo();
            if (stream == null)
            {
                return false;
            }

            if (stream.Length == 0)
            {
                return false;
            }

            if (stream is UnmanagedMemoryStream)
            {
                return false;
            }

            try
            {
                stream.Seek(0, SeekOrigin.Begin);
                if (ImageCodec.DetectFormat(stream) == ImageKind.Metafile)
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    using (Metafile metafile = new Metafile(stream))
                    {
                        // Drawing onto opaque white removes metafile transparency; the bitmap is
                        // handed to source and not disposed here.
                        Bitmap bitmap = new Bitmap(metafile.Width, metafile.Height, PixelFormat.Format24bppRgb);
                        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                        using (SolidBrush brush = new SolidBrush(System.Drawing.Color.White))
                        {
                            graphics.FillRectangle(brush, new System.Drawing.Rectangle(0, 0, metafile.Width, metafile.Height));
                            System.Drawing.Rectangle sourceRect = new System.Drawing.Rectangle(0, 0, metafile.Width, metafile.Height);
                            System.Drawing.Rectangle destRect = new System.Drawing.Rectangle(0, 0, metafile.Width, metafile.Height);
                            graphics.DrawImage(metafile, destRect, sourceRect, GraphicsUnit.Pixel);
                        }

                        source.dezr(bitmap);
                        source.dezp(null);
                        return true;
                    }
                }
            }
            catch
            {
                stream.Seek(0, SeekOrigin.Begin);
            }

            return false;
        }

        /// <summary>
        /// Converts metafiles first, then appends through ImportStream with index -1.
        /// </summary>
        internal IFlowNode AddImageFromSource(ImageSource3 source)
        {
            TryConvertMetafile(source);
            string name;
            return ImportStream(-1, source, out name, null);
        }

        internal IFlowNode AddImageFromSource(ImageSource3 source, out string name)
        {
            TryConvertMetafile(source);
            return ImportStream(-1, source, out name, null);
        }

        internal Resources GetResources()
        {
            return _resources;
        }

        public int Count
        {
            get
            {
                return _items.Count;
            }
        }

        /// <summary>
        /// The collection takes no locks itself; callers that need synchronisation lock on
        /// SyncRoot, which is _lock.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public object SyncRoot
        {
            get
            {
                return _lock;
            }
        }

        /// <summary>
        /// Returns a new array of the current names, so later changes to the collection don't
        /// affect it.
        /// </summary>
        public string[] Names
        {
            get
            {
                string[] names = new string[_names.Keys.Count];
                _names.Keys.CopyTo(names, 0);
                return names;
            }
        }

        internal bool ContainsImageName(string name)
        {
            return _names.ContainsKey(name);
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Adds image's stream object under its own Name, or under a generated one when Name is
        /// null; a Name already present throws. The object stored in _items is read back from
        /// _content, and _names gets that same object.
        /// </summary>
        public string Add(XImage image)
        {
            IFlowNode node = image.GetStreamObject();
            string name = null;
            if (image.Name != null)
            {
                if (_names.ContainsKey(image.Name))
                {
                    throw new ArgumentException(StringTable5.Lookup(-844426296) + image.Name);
                }

                name = image.Name;
            }
            else
            {
                name = GetNextImageName();
            }

            _content.Add(name, (PdfObject)node);
            _items.Add(_content[name]);
            _names.Add(name, _items[_items.Count - 1]);
            return name;
        }

        /// <summary>
        /// Adds a stream image with default settings and returns its generated name; metafiles are
        /// rasterized first.
        /// </summary>
        public string Add(Stream image)
        {
            ImageSource3 source = new ImageSource3();
            source.dezp(image);
            string name;
            AddImageFromSource(source, out name);
            return name;
        }

        public string Add(BitmapInfo bitmapInfo)
        {
            ImageSource3 source = new ImageSource3();
            source.dezl(bitmapInfo);
            string name;
            AddImageFromSource(source, out name);
            return name;
        }

        /// <summary>
        /// Same path as AddImageFromSource, written inline, with the filter type set first.
        /// </summary>
        public string Add(Stream image, ImageFilterType filterType)
        {
            ImageSource3 source = new ImageSource3();
            source.dezp(image);
            source.dezx(filterType);
            TryConvertMetafile(source);
            string name;
            ImportStream(-1, source, out name, null);
            return name;
        }

        public string Add(BitmapInfo bitmapInfo, ImageFilterType filterType)
        {
            ImageSource3 source = new ImageSource3();
            source.dezl(bitmapInfo);
            source.dezx(filterType);
            string name;
            AddImageFromSource(source, out name);
            return name;
        }

        /// <summary>
        /// Adds with the quality set through dezt; the generated name isn't returned.
        /// </summary>
        public void Add(Stream image, int quality)
        {
            ImageSource3 source = new ImageSource3();
            source.dezp(image);
            source.dezt(quality);
            AddImageFromSource(source);
        }

        public void Delete(int index)
        {
            Delete(index, ImageDeleteAction.None);
        }

        /// <summary>
        /// Removes the image at 1-based index. The name is found by reference identity with _items,
        /// or, when both are XImages, by equal hashes of their data streams, so another image with
        /// identical data can match first. Then the operators selected by Do(name) are deleted, the
        /// entries leave _items, _names and _content, and action decides what happens to the node.
        /// </summary>
        public void Delete(int index, ImageDeleteAction action)
        {
            if (index <= 0 || index > Count)
            {
                throw new ArgumentException(StringTable5.Lookup(-844426661));
            }

            string name = null;
            foreach (string key in _names.Keys)
            {
                bool same = _names[key] == _items[index - 1];
                if (!same)
                {
                    XImage stored = _names[key] as XImage;
                    XImage target = _items[index - 1] as XImage;
                    if (stored != null && target != null)
                    {
                        byte[] storedHash;
                        byte[] targetHash;
                        // Each hash uses a fresh algorithm instance from DigestHelper2 and reads
                        // the whole data stream into memory.
                        using (HashAlgorithm algorithm = DigestHelper2.GetDefaultHashAlgorithm())
                        {
                            storedHash = algorithm.ComputeHash(PdfUtilities.ReadStreamToBytes(stored.Source.GetNext().OpenDataStream()));
                        }

                        using (HashAlgorithm algorithm = DigestHelper2.GetDefaultHashAlgorithm())
                        {
                            targetHash = algorithm.ComputeHash(PdfUtilities.ReadStreamToBytes(target.Source.GetNext().OpenDataStream()));
                        }

                        same = PdfUtilities.BytesEqual(storedHash, targetHash);
                    }
                }

                if (same)
                {
                    name = key;
                    break;
                }
            }

            if (name == null)
            {
                throw new ArgumentException(StringTable5.Lookup(-844426261));
            }

            OperatorCollection operators = _resources.GetOperatorCollection();
            OperatorSelector selector = new OperatorSelector(new Do(name));
            operators.Accept(selector);
            operators.Delete(selector.Selected);
            if (index - 1 < _items.Count)
            {
                _items.RemoveAt(index - 1);
            }

            if (_names.ContainsKey(name))
            {
                _names.Remove(name);
            }

            if (_content != null)
            {
                IFlowNode node = _content[name] as IFlowNode;
                _content.Remove(name);
                ApplyDeleteAction(node, action);
            }
        }

        /// <summary>
        /// Like Delete, but the name is found by comparing width, height and data stream length
        /// against every named image, starting at position index - 1. The first key that matches
        /// wins, and that can be another image of the same size and length. It removes the
        /// operators and entries, applies no delete action, and returns the node taken out of
        /// _content, or null without _content.
        /// </summary>
        internal IFlowNode RemoveImageAt(int index)
        {
            if (index <= 0 || index > Count)
            {
                throw new ArgumentException(StringTable5.Lookup(-844426661));
            }

            string name = null;
            bool found = false;
            for (int i = index - 1; i < _items.Count && !found; i++)
            {
                foreach (string key in _names.Keys)
                {
                    XImage current = _items[i] as XImage;
                    XImage other = _names[key] as XImage;
                    if (current != null && other != null && current.Width == other.Width && current.Height == other.Height
                        && current.Source.__nb86fcbca087e7fd5a0207988().OpenDataStream().Length == other.Source.__nb86fcbca087e7fd5a0207988().OpenDataStream().Length)
                    {
                        name = key;
                    }

                    if (!string.IsNullOrEmpty(name))
                    {
                        found = true;
                        break;
                    }
                }
            }

            if (name == null)
            {
                throw new ArgumentException(StringTable5.Lookup(-844426261));
            }

            OperatorCollection operators = _resources.GetOperatorCollection();
            OperatorSelector selector = new OperatorSelector(new Do(name));
            operators.Accept(selector);
            operators.Delete(selector.Selected);

            IFlowNode node = null;
            if (_content != null)
            {
                node = _content[name] as IFlowNode;
                _content.Remove(name);
            }

            if (index - 1 < _items.Count)
            {
                _items.RemoveAt(index - 1);
            }

            if (_names.ContainsKey(name))
            {
                _names.Remove(name);
            }

            return node;
        }

        /// <summary>
        /// Finds the name for the item at index by a different rule. A key whose value is that same
        /// object wins at once. Before that happens, an XImage with an empty Name takes the first
        /// key examined; with a non-empty Name, that Name is used unless a later key matches by
        /// reference. A non-XImage with no reference match throws. Removal then follows
        /// RemoveImageAt.
        /// </summary>
        internal IFlowNode RemoveNamedImageAt(int index)
        {
            if (index <= 0 || index > Count)
            {
                throw new ArgumentException(StringTable5.Lookup(-844426661));
            }

            string name = null;
            foreach (string key in _names.Keys)
            {
                if (_names[key] == _items[index - 1])
                {
                    name = key;
                    break;
                }

                XImage image = _items[index - 1] as XImage;
                if (image != null)
                {
                    if (string.IsNullOrEmpty(image.Name))
                    {
                        name = key;
                        break;
                    }

                    name = image.Name;
                }
            }

            if (name == null)
            {
                throw new ArgumentException(StringTable5.Lookup(-844426261));
            }

            OperatorCollection operators = _resources.GetOperatorCollection();
            OperatorSelector selector = new OperatorSelector(new Do(name));
            operators.Accept(selector);
            operators.Delete(selector.Selected);

            IFlowNode node = null;
            if (_content != null)
            {
                node = _content[name] as IFlowNode;
                _content.Remove(name);
            }

            if (index - 1 < _items.Count)
            {
                _items.RemoveAt(index - 1);
            }

            if (_names.ContainsKey(name))
            {
                _names.Remove(name);
            }

            return node;
        }

        /// <summary>
        /// Searches resources' images for a stream object with the same depth as node, then
        /// recurses into each form's resources, depth first.
        /// </summary>
        private bool IsUsedIn(IFlowNode node, Resources resources)
        {
            bool used = false;
            foreach (XImage image in resources.Images)
            {
                if (image.GetStreamObject().GetDepth() == node.GetDepth())
                {
                    used = true;
                    break;
                }
            }

            if (!used)
            {
                foreach (XForm form in resources.Forms)
                {
                    if (IsUsedIn(node, form.GetResources()))
                    {
                        used = true;
                        break;
                    }
                }
            }

            return used;
        }

        /// <summary>
        /// True when any page of the document uses node directly or through its forms; the search
        /// stops at the first such page.
        /// </summary>
        private bool IsUsed(IFlowNode node)
        {
            bool used = false;
            foreach (Page page in GetResources().GetDocument().Pages)
            {
                if (!IsUsedIn(node, page.Resources))
                {
                    continue;
                }

                used = true;
                break;
            }

            return used;
        }

        /// <summary>
        /// Check removes the node only when no page uses it, ForceDelete always removes it, and
        /// None or any other value keeps it. Removal goes through the object returned by
        /// node.__n012fec635108107a72711e08().
        /// </summary>
        private void ApplyDeleteAction(IFlowNode node, ImageDeleteAction action)
        {
            bool delete;
            switch (action)
            {
                case ImageDeleteAction.Check:
                    delete = !IsUsed(node);
                    break;
                case ImageDeleteAction.ForceDelete:
                    delete = true;
                    break;
                case ImageDeleteAction.None:
                    delete = false;
                    break;
                default:
                    delete = false;
                    break;
            }

            if (delete)
            {
                node.__n012fec635108107a72711e08().__nbb0984296ffc6276535f614c(node);
            }
        }

        public void Delete(string name)
        {
            Delete(name, ImageDeleteAction.None);
        }

        /// <summary>
        /// Removes the named image from _items by reference and from _names. The operators selected
        /// by Do(name) are deleted only when action isn't None, whereas Delete(int) always deletes
        /// them. The node then leaves _content, and action decides whether it is removed.
        /// </summary>
        public void Delete(string name, ImageDeleteAction action)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                if (_items[i] == _names[name])
                {
                    _items.RemoveAt(i);
                    break;
                }
            }

            _names.Remove(name);
            if (action != ImageDeleteAction.None)
            {
                OperatorSelector selector = new OperatorSelector(new Do(name));
                _resources.GetOperatorCollection().Accept(selector);
                _resources.GetOperatorCollection().Delete(selector.Selected);
            }

            IFlowNode node = _content[name] as IFlowNode;
            _content.Remove(name);
            ApplyDeleteAction(node, action);
        }

        /// <summary>
        /// Removes every named image from _content and passes its node to _content.GetStyle(),
        /// deleting that name's Do operators when an operator collection exists. A selector built
        /// from Do() with no name is then applied and its selection deleted. Finally _items and
        /// _names are cleared. Nodes are removed whether or not they are still used.
        /// </summary>
        public void Delete()
        {
            OperatorSelector selector;
            foreach (string name in _names.Keys)
            {
                IFlowNode node = _content[name] as IFlowNode;
                _content.Remove(name);
                _content.GetStyle().__nbb0984296ffc6276535f614c(node);
                if (_resources.GetOperatorCollection() == null)
                {
                    continue;
                }

                selector = new OperatorSelector(new Do(name));
                _resources.GetOperatorCollection().Accept(selector);
                _resources.GetOperatorCollection().Delete(selector.Selected);
            }

            if (_resources.GetOperatorCollection() != null)
            {
                selector = new OperatorSelector(new Do());
                _resources.GetOperatorCollection().Accept(selector);
                if (selector.Selected.Count > 0)
                {
                    _resources.GetOperatorCollection().Delete(selector.Selected);
                }
            }

            _items.Clear();
            _names.Clear();
        }

        /// <summary>
        /// Returns the XImage at 1-based index. A raw object is wrapped on first access, and the
        /// wrapper is written back to both _items and its _names entry, so reference lookups keep
        /// matching and later calls return the same XImage.
        /// </summary>
        private XImage GetImage(int index)
        {
            if (index <= 0 || index > _items.Count)
            {
                throw new ArgumentException(StringTable5.Lookup(-844426347));
            }

            XImage image = _items[index - 1] as XImage;
            if (image == null)
            {
                string name = null;
                foreach (string key in _names.Keys)
                {
                    if (_names[key] == _items[index - 1])
                    {
                        name = key;
                        break;
                    }
                }

                image = new XImage((_items[index - 1] as PdfObject).__n2ac0737d8fb08834d040709b(), this);
                _items[index - 1] = image;
                if (name != null)
                {
                    _names[name] = _items[index - 1];
                }
            }

            return image;
        }

        /// <summary>
        /// Same lazy wrapping by name; a null stored entry throws. The wrapper replaces the raw
        /// object in _names and in the first _items slot holding it.
        /// </summary>
        private XImage GetImage(string name)
        {
            object item = _names[name];
            if (item == null)
            {
                throw new ArgumentException(StringTable5.Lookup(-844424088));
            }

            XImage image = item as XImage;
            if (image == null)
            {
                image = new XImage((item as PdfObject).__n2ac0737d8fb08834d040709b(), this);
                _names[name] = image;
                for (int i = 0; i < _items.Count; i++)
                {
                    if (_items[i] == item)
                    {
                        _items[i] = image;
                        break;
                    }
                }
            }

            return image;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The enumerator reads the live _items list; ImageEnumerator describes how entries are
            // wrapped.
            return new ImageEnumerator(_items, this);
        }

        public IEnumerator<XImage> GetEnumerator()
        {
            return new ImageEnumerator(_items, this);
        }

        public void CopyTo(XImage[] array, int index)
        {
            CopyToArray(array, index);
        }

        /// <summary>
        /// Writes each image into array starting at index; bounds are enforced only by SetValue.
        /// </summary>
        private void CopyToArray(XImage[] array, int index)
        {
            foreach (XImage image in this)
            {
                array.SetValue(image, index++);
            }
        }

        /// <summary>
        /// Replaces the image at 1-based index with stream as JPEG at quality 100.
        /// RegisterImageObject reuses the slot of the index-th matching entry.
        /// </summary>
        public void Replace(int index, Stream stream)
        {
            if (index <= 0 || index > Count)
            {
                throw new ArgumentException(StringTable5.Lookup(-844426661));
            }

            ImportStream(index, stream, 100, false, ImageFilterType.Jpeg);
        }

        public void Replace(int index, Stream stream, int quality, bool isBlackAndWhite)
        {
            if (index <= 0 || index > Count)
            {
                throw new ArgumentException(StringTable5.Lookup(-844426661));
            }

            ImportStream(index, stream, quality, isBlackAndWhite, ImageFilterType.Jpeg);
        }

        public void Replace(int index, Stream stream, int quality)
        {
            if (index <= 0 || index > Count)
            {
                throw new ArgumentException(StringTable5.Lookup(-844426661));
            }

            ImportStream(index, stream, quality, false, ImageFilterType.Jpeg);
        }

        public XImage this[int index]
        {
            get
            {
                return GetImage(index);
            }
        }

        public XImage this[string name]
        {
            get
            {
                return GetImage(name);
            }
        }

        internal void RegisterImage(string name, IFlowNode node)
        {
            _names.Add(name, node);
            _content.Add(name, (PdfObject)node);
            _items.Add(node);
        }

        internal string RegisterImage(IFlowNode node)
        {
            string name = GetNextImageName();
            RegisterImage(name, node);
            return name;
        }

        /// <summary>
        /// Probes the looked-up prefix followed by a number, starting at nextNameN, until _names
        /// lacks the name. Example: with the names for 0 and 1 taken and nextNameN at 0, it tries 0
        /// and 1, returns the name for 2 and leaves nextNameN at 2.
        /// </summary>
        private string GetNextImageName()
        {
            string name = null;
            int number = nextNameN;
            while (_names.ContainsKey(name = StringTable5.Lookup(-844456058) + number.ToString()))
            {
                number++;
            }

            nextNameN = number;
            return name;
        }

        /// <summary>
        /// Same check as ContainsImageName.
        /// </summary>
        internal bool HasImageName(string name)
        {
            return _names.ContainsKey(name);
        }

        /// <summary>
        /// Finds the first image with the same width, height and data length as image and removes
        /// it through RemoveImageAt; returns null when nothing matches. this[i] wraps and caches
        /// each entry it visits.
        /// </summary>
        internal IFlowNode RemoveDuplicateImage(XImage image)
        {
            for (int i = 1; i <= Count; i++)
            {
                if (this[i].Width == image.Width && this[i].Height == image.Height
                    && this[i].Source.__nb86fcbca087e7fd5a0207988().OpenDataStream().Length == image.Source.__nb86fcbca087e7fd5a0207988().OpenDataStream().Length)
                {
                    return RemoveImageAt(i);
                }
            }

            return null;
        }

        /// <summary>
        /// Same match as RemoveDuplicateImage, with removal through RemoveNamedImageAt.
        /// </summary>
        internal IFlowNode RemoveDuplicateNamedImage(XImage image)
        {
            for (int i = 1; i <= Count; i++)
            {
                if (this[i].Width == image.Width && this[i].Height == image.Height
                    && this[i].Source.__nb86fcbca087e7fd5a0207988().OpenDataStream().Length == image.Source.__nb86fcbca087e7fd5a0207988().OpenDataStream().Length)
                {
                    return RemoveNamedImageAt(i);
                }
            }

            return null;
        }

        /// <summary>
        /// Walks a snapshot of the names and returns the first whose image IsTheSameObject as
        /// image, or null if none is.
        /// </summary>
        public string GetImageName(XImage image)
        {
            foreach (string name in Names)
            {
                if (this[name].IsTheSameObject(image))
                {
                    return name;
                }
            }

            return null;
        }

        /// <summary>
        /// Decodes with GDI+. When FromStream rejects the data with ArgumentException, the stream
        /// is loaded as SVG, rasterized to a truecolor-with-alpha PNG on a transparent background,
        /// and that PNG is decoded instead. Other input surfaces its error from the cast or the
        /// load. The PNG stream stays open because the returned Image reads from it.
        /// </summary>
        private static System.Drawing.Image LoadDrawingImage(Stream stream)
        {
            try
            {
                return System.Drawing.Image.FromStream(stream);
            }
            catch (ArgumentException)
            {
                using (SvgImage svg = (SvgImage)SelneNo.Image.Load(stream))
                {
                    TraceReporter.SendSimpleRecord(svg);
                    PngOptions options = new PngOptions();
                    options.ColorType = PngColorType.TruecolorWithAlpha;
                    SvgRasterizationOptions rasterization = new SvgRasterizationOptions();
                    rasterization.BackgroundColor = SelneNo.Color.Transparent;
                    options.VectorRasterizationOptions = rasterization;
                    MemoryStream png = new MemoryStream();
                    svg.Save(png, options);
                    png.Seek(0, SeekOrigin.Begin);
                    return System.Drawing.Image.FromStream(png);
                }
            }
        }

        /// <summary>
        /// Always uses a generated name and ignores item.Name; the generated name is free, so no
        /// duplicate check is needed.
        /// </summary>
        void ICollection<XImage>.Add(XImage item)
        {
            IFlowNode node = item.GetStreamObject();
            string name = GetNextImageName();
            _content.Add(name, (PdfObject)node);
            _items.Add(_content[name]);
            _names.Add(name, _items[_items.Count - 1]);
        }

        public void Clear()
        {
            Delete();
        }

        /// <summary>
        /// Compares item against the values in _names. Entries not yet wrapped by an indexer still
        /// hold their raw object there.
        /// </summary>
        public bool Contains(XImage item)
        {
            return _names.ContainsValue(item);
        }

        public bool Remove(XImage item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Binarization settings for TryWriteBinarizedImage: mode 1 uses the upper threshold and
        /// mode 2 the lower one. The defaults are 150, 240 and mode 1.
        /// </summary>
        internal sealed class ThresholdOptions
        {
            private byte threshold = 150;
            private byte upperThreshold = 240;
            private byte mode = 1;

            public ThresholdOptions()
            {
            }

            public byte GetThreshold()
            {
                return threshold;
            }

            public void SetThreshold(byte value)
            {
                threshold = value;
            }

            public byte GetUpperThreshold()
            {
                return upperThreshold;
            }

            public void SetUpperThreshold(byte value)
            {
                upperThreshold = value;
            }

            public byte GetMode()
            {
                return mode;
            }

            /// <summary>
            /// Only 1 and 2 are accepted; any other value throws and leaves mode unchanged.
            /// </summary>
            public void SetMode(byte value)
            {
                if (value == 1 || value == 2)
                {
                    mode = value;
                    return;
                }

                throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844426402));
            }
        }

        /// <summary>
        /// Walks the shared _items list by position with no version check, so changes during
        /// enumeration show up or shift positions. Unlike the indexers, Current wraps a raw entry
        /// in a new XImage on each read and doesn't store it back.
        /// </summary>
        private sealed class ImageEnumerator : IEnumerator<XImage>
        {
            private readonly XImageCollection owner;
            private readonly List<object> items;
            private int position = -1;

            public ImageEnumerator(List<object> items, XImageCollection owner)
            {
                this.owner = owner;
                this.items = items;
            }

            public bool MoveNext()
            {
                position++;
                // Count is read on every step, so removals during enumeration end it early.
                return position < items.Count;
            }

            public void Reset()
            {
                position = -1;
            }

            object IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            public XImage Current
            {
                get
                {
                    XImage image = items[position] as XImage;
                    if (image == null)
                    {
                        image = new XImage((items[position] as PdfObject).__n2ac0737d8fb08834d040709b(), owner);
                    }

                    return image;
                }
            }

            public void Dispose()
            {
            }
        }
    }
}
