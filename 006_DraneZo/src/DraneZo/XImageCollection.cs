/*
 * Keeps one resource dictionary's images in step across three views: a list in insertion order, a
 * name-keyed dictionary, and the backing object collection. It also encodes new images into image
 * streams. Stream and BitmapInfo additions mostly go through AddImageInternal, which picks a JPEG,
 * JPEG 2000, Flate, CCITT or raw-sample writer. RegisterImageObject then allocates or reuses an
 * object number, and optional stencil or alpha masks are attached last. Entries read from the
 * document stay raw stream objects until the indexers wrap them in XImage and write the wrapper
 * back into both local views. Indexes for the indexer, Replace and Delete are 1-based, and -1 in
 * AddImageInternal means append.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using SelneNo.CoreExceptions;
using SelneNo.FileFormats.Jpeg2000;
using SelneNo.FileFormats.Png;
using SelneNo.FileFormats.Svg;
using SelneNo.FileFormats.Tiff;
using SelneNo.FileFormats.Tiff.Enums;
using SelneNo.ImageOptions;
using SelneNo.Sources;

namespace DraneZo
{

    /// <summary>
    /// Represents a collection of images in the resource dictionary.
    /// </summary>
    public sealed partial class XImageCollection : ICollection<XImage>
    {
        /// <summary>
        /// Cast from an integer so it can act as a constant case label in HandleJpegImageSettings.
        /// </summary>
        private const PixelFormat Format32bppCmyk = (PixelFormat)8207;

        /// <summary>
        /// Lowest numeric suffix GetNextImageName tries first; it is moved up to each name handed
        /// out, so later searches start there instead of at zero.
        /// </summary>
        private int _imageNamingIndex;
        /// <summary>
        /// Created lazily by GetBitmapCache and null until first requested.
        /// </summary>
        private Dictionary<int, System.Drawing.Bitmap> _bitmapsRev;
        private readonly Resources _resources;
        private readonly INamedValueMap _objectCollection;
        /// <summary>
        /// Holds raw stream objects read from the document or XImage wrappers that replaced them;
        /// slot i corresponds to 1-based index i+1.
        /// </summary>
        private List<object> _images;
        /// <summary>
        /// Each value is the very object held in _images, and Delete, GetImageAt and
        /// RemoveImageAndResource pair a list slot with its name by reference equality.
        /// </summary>
        private readonly DefaultValueDictionary<string, object> _images_dict;
        /// <summary>
        /// Filled only by the constructor, with the reference each existing image entry returns
        /// from GetWav.
        /// </summary>
        private readonly DefaultValueDictionary<string, IChannelState> _objectNameRel;
        /// <summary>
        /// Returned as SyncRoot; no method in this class locks on it.
        /// </summary>
        private readonly object _lockObject = new object();

        /// <summary>
        /// Scans the given collection once and keeps only entries that XImage.IsImageResource
        /// accepts, in key order. With a null collection the views start empty, and
        /// RegisterImageObject and LoadFromStream then fall back to dictionaries under the document
        /// context.
        /// </summary>
        internal XImageCollection(Resources resource, INamedValueMap objectCollection)
        {
            _resources = resource;
            _objectCollection = objectCollection;
            _images = new List<object>();
            _images_dict = new DefaultValueDictionary<string, object>();
            _objectNameRel = new DefaultValueDictionary<string, IChannelState>();

            if (objectCollection != null)
            {
                foreach (string name in objectCollection.Keys())
                {
                    IStreamObject obj = objectCollection.GetChild(name);

                    if (XImage.IsImageResource(obj))
                    {
                        // The dictionary entry added next reuses this exact list instance, which
                        // keeps the two views reference-equal for later lookups.
                        _images.Add(PdfObjectFactory.WrapStream(obj.GetAbma()));
                        _images_dict.Add(name, _images[_images.Count - 1]);
                        _objectNameRel.Add(name, obj.GetWav());
                    }
                }
            }
        }

        /// <summary>
        /// LoadFromStream passes this to CompressionSettings.SetQuality and sets binarize mode 2,
        /// so TryBinarizeImage hands 40 to BinarizeFixed as the cut-off.
        /// </summary>
        private static byte imgQuality = 40;

        /// <summary>
        /// Creates the dictionary on the first call and returns the same instance afterwards;
        /// nothing in this class adds to it.
        /// </summary>
        internal Dictionary<int, System.Drawing.Bitmap> GetBitmapCache()
        {
            if (_bitmapsRev == null)
            {
                _bitmapsRev = new Dictionary<int, System.Drawing.Bitmap>();
            }
            return _bitmapsRev;
        }

        /// <summary>
        /// Returns one alpha byte per pixel in row-major order, or null when every pixel is fully
        /// opaque, so callers can skip building a mask. The cast needs a Bitmap. Locking as
        /// Format32bppArgb makes GDI+ hand back blue, green, red, alpha per pixel with a stride of
        /// width*4, so pixel n's alpha sits at n*4+3. If locking throws, the GetPixel loop reads
        /// the same values more slowly. Example: a 2x1 image with alphas 255 and 128 yields {255,
        /// 128}; with both at 255 it yields null.
        /// </summary>
        private static byte[] GetAlpha(System.Drawing.Image image)
        {
            System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)image;
            int width = image.Width;
            int height = image.Height;
            byte[] retBuffer = new byte[width * height];
            byte[] buffer = null;

            try
            {
                var rect = new System.Drawing.Rectangle(0, 0, width, height);
                var bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    var ptr = bitmapData.Scan0;
                    int bytes = Math.Abs(bitmapData.Stride) * height;
                    buffer = new byte[bytes];
                    Marshal.Copy(ptr, buffer, 0, bytes);
                }
                finally
                {
                    // Unlocking in finally releases the bits even if the copy throws; the outer
                    // catch then switches to the GetPixel path.
                    bitmap.UnlockBits(bitmapData);
                }
            }
            catch (Exception)
            {
                buffer = null;
            }

            var solid = true;
            if (buffer != null)
            {
                int cnt = 0;
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        var alpha = buffer[cnt * 4 + 3];
                        retBuffer[cnt] = alpha;
                        if (alpha != 255)
                        {
                            solid = false;
                        }
                        cnt++;
                    }
                }
            }
            else
            {
                int cnt = 0;
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        var alpha = bitmap.GetPixel(x, y).A;
                        if (alpha != 255)
                        {
                            solid = false;
                        }

                        retBuffer[cnt] = alpha;
                        cnt++;
                    }
                }

            }

            // An all-opaque image gets no mask at all rather than a buffer filled with 255.
            if (solid)
            {
                retBuffer = null;
            }

            return retBuffer;
        }

        /// <summary>
        /// Scans the installed GDI+ decoder list and returns the first entry whose FormatID equals
        /// the format's Guid, or null when none matches.
        /// </summary>
        internal static ImageCodecInfo FindCodec(System.Drawing.Imaging.ImageFormat format)
        {
            foreach (var enc in ImageCodecInfo.GetImageDecoders())
            {
                if (enc.FormatID == format.Guid)
                {
                    return enc;
                }
            }
            return null;
        }

        /// <summary>
        /// Encodes through the codec FindCodec returns, with a single Quality parameter;
        /// EncoderParameter takes the quality value as a long, hence the widening cast.
        /// </summary>
        internal static void SaveJpeg(System.Drawing.Image image, Stream s, int quality)
        {
            ImageCodecInfo codec = FindCodec(System.Drawing.Imaging.ImageFormat.Jpeg);
            var myEncoder = System.Drawing.Imaging.Encoder.Quality;
            var myEncoderParameters = new EncoderParameters(1);
            myEncoderParameters.Param[0] = new EncoderParameter(myEncoder, (long)quality);

            image.Save(s, codec, myEncoderParameters);
        }

        /// <summary>
        /// Produces JPEG 2000 bytes in two steps: it saves the image as JPEG through GDI+, then
        /// converts that JPEG with ConvertToJpeg2000 and discards its width and height outputs. The
        /// intermediate stream is rewound so the conversion reads it from the start.
        /// </summary>
        internal static MemoryStream ToJpegStream(System.Drawing.Image image)
        {
            var resultStream = new MemoryStream();
            image.Save(resultStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            resultStream.Seek(0, SeekOrigin.Begin);
            return ConvertToJpeg2000(resultStream, out _, out _);
        }

        /// <summary>
        /// Builds a standalone image stream from the settings without registering a name. If the
        /// settings carry a stream that GDI+ decodes as JPEG in one of the five listed pixel
        /// formats, those bytes are kept and tagged with the DCT filter. Otherwise the image is
        /// re-encoded: JPEG 2000 via ToJpegStream, Flate via WriteFlateImage (returned at once with
        /// any alpha mask), or JPEG via SaveJpeg using GetResolution as the quality. The pixel
        /// format then chooses colour space and bit depth, and an alpha channel adds a separate
        /// Flate-encoded 8-bit mask object.
        /// </summary>
        internal static PdfStream BuildImageObject(ImageExportSettings settings, DocumentContext context)
        {
            System.Drawing.Image originalImage;
            Stream stream = settings.GetOutputStream();
            try
            {
                // A source image in the settings takes priority and the stream is decoded only
                // without one; the stream is rewound either way so its bytes can be copied
                // unchanged later.
                originalImage = settings.GetSourceImage() == null ? System.Drawing.Image.FromStream(stream) : settings.GetSourceImage();
                if (stream != null)
                {
                    stream.Seek(0, SeekOrigin.Begin);
                }
            }
            catch (Exception e)
            {
                // Any decode failure is rethrown as ArgumentException carrying the original
                // message.
                throw new ArgumentException(string.Format(MessageLookup.GetString(1580898834), e.Message));
            }

            // pixelFormat may be overridden below to describe re-encoded data, while format keeps
            // the source format for the support check.
            PixelFormat pixelFormat = originalImage.PixelFormat;
            PixelFormat format = originalImage.PixelFormat;
            bool supportedFormat = false;
            switch (format)
            {
                case PixelFormat.Format24bppRgb:
                case PixelFormat.Format8bppIndexed:
                case PixelFormat.Format16bppGrayScale:
                case PixelFormat.Format48bppRgb:
                case PixelFormat.Format32bppArgb:
                    supportedFormat = true;
                    break;
            }

            ObjectKind3 filterKind = ObjectKind3.Dct;
            string filterName = MessageLookup.GetString(1580223601);
            // Re-encoding happens when there is no stream to copy, the decoded image is not JPEG,
            // or its format is outside the five listed; for example, a PNG stream always takes
            // this branch.
            if (stream == null || !System.Drawing.Imaging.ImageFormat.Jpeg.Equals(originalImage.RawFormat) || !supportedFormat)
            {
                MemoryStream imageStream = new MemoryStream();
                if (settings.GetFilterType() == ImageFilterType.Jpeg2000)
                {
                    imageStream = ToJpegStream(originalImage);
                    filterKind = ObjectKind3.Jpx;
                    filterName = MessageLookup.GetString(1581160553);
                    // The JPEG 2000 data comes from a JPEG round trip, so it is described as
                    // 24-bit RGB. That also makes the alpha test below false, so this path never
                    // gets a mask.
                    pixelFormat = PixelFormat.Format24bppRgb;
                }
                else
                {
                    if (settings.GetFilterType() == ImageFilterType.Flate)
                    {
                        // The Flate path builds its own object and returns before the shared
                        // filter setup below, attaching whatever alpha WriteFlateImage returns.
                        PdfStream alternate = new LayeredContent(context);
                        var image1 = originalImage;
                        byte[] alpha = WriteFlateImage(settings, context, alternate, ref image1, null);
                        if (alpha != null)
                        {
                            EmbedRawImage(context, alternate, alpha, originalImage.Width, originalImage.Height);
                        }

                        return alternate;
                    }
                    SaveJpeg(originalImage, imageStream, settings.GetResolution());
                }

                imageStream.Seek(0, SeekOrigin.Begin);
                stream = imageStream;

                // Re-encoded palette images are described with the RGB pair instead of the colour
                // space HandleImageSettings maps Format8bppIndexed to.
                if (originalImage.PixelFormat == PixelFormat.Format8bppIndexed)
                {
                    pixelFormat = PixelFormat.Format24bppRgb;
                }
            }

            IStreamFilter2 filter = ResultFactory3.CreateByKind(filterKind);
            INamedValueMap parameters = new DictionaryNode(context);
            // The session ties the chosen filter, an empty parameter dictionary and the JPEG or
            // JPEG 2000 bytes together as the stream's content.
            IStreamSession session = new CachedResourceStream(filter, parameters, stream);
            PdfStream result = new LayeredContent(context, session);
            string colorSpace;
            int bitsPerComponent;
            HandleImageSettings(pixelFormat, out colorSpace, out bitsPerComponent);
            SetImageProperties(result, filterName, colorSpace, bitsPerComponent, originalImage.Width, originalImage.Height);
            // Only alpha formats reach GetAlpha, and GetAlpha still returns null when every pixel
            // is opaque, in which case no mask object is created.
            if (System.Drawing.Image.IsAlphaPixelFormat(pixelFormat))
            {
                byte[] alpha = GetAlpha(originalImage);
                if (alpha != null)
                {
                    IStreamFilter2 alphaFilter = ResultFactory3.CreateByKind(ObjectKind3.Flate);
                    INamedValueMap alphaParameters = new DictionaryNode(context);
                    PdfStream mask = new LayeredContent(context);
                    // The alpha bytes are Flate-encoded up front and written with a Flate filter.
                    // The mask then gets its own object number and is linked from the image under
                    // the key EmbedRawImage also uses.
                    byte[] bufferToAdd = ObjectFactory8.Create(ObjectKind3.Flate).Encode(alpha, new object[] { alphaParameters });
                    mask.Source().Write(alphaFilter, alphaParameters, new MemoryStream(bufferToAdd));
                    IChannelState maskReference = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().AllocateNumber(), 0, mask);
                    ((INamedValueMap)result).AddChild(MessageLookup.GetString(1580228758), (IStreamObject)maskReference);
                    SetMaskProperties(mask, MessageLookup.GetString(1580633118), 8, originalImage.Width, originalImage.Height);
                }
            }
            return result;
        }

        /// <summary>
        /// Copies a 1bpp bitmap into a tightly packed buffer, rounding each row up to whole bytes
        /// and dropping the stride padding GDI+ adds. Example: width 10 gives (10+7)/8 = 2 bytes
        /// per row; with a stride of 4 the loop skips 2 bytes after each row, so a 10x3 image
        /// yields 6 bytes. Any other pixel format throws ArgumentException before the bits are
        /// locked.
        /// </summary>
        private static byte[] GetMonochromeBytes(System.Drawing.Bitmap image)
        {
            if (image.PixelFormat != PixelFormat.Format1bppIndexed)
            {
                throw new ArgumentException(MessageLookup.GetString(1580899021));
            }

            BitmapData bmpData = image.LockBits(new System.Drawing.Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadWrite, image.PixelFormat);
            int bytesPerLine = (image.Width + 7) / 8;

            byte[] pixelData = new byte[bytesPerLine * image.Height];

            byte[] byteBuffer = new byte[image.Height * bmpData.Stride];

            Marshal.Copy(bmpData.Scan0, byteBuffer, 0, byteBuffer.Length);

            int dest = 0;
            int src = 0;
            int unused = bmpData.Stride - bytesPerLine;
            for (var index = 0; index < image.Height; index++)
            {
                for (int i = 0; i < bytesPerLine; i++)
                {
                    pixelData[dest++] = byteBuffer[src++];
                }

                src += unused;
            }
            image.UnlockBits(bmpData);
            return pixelData;
        }

        /// <summary>
        /// Turns a 1bpp bitmap into a 1-bit image stream. The packed rows from GetMonochromeBytes
        /// are Flate-encoded here and handed to the session with a Raw-kind filter, while the
        /// dictionary names the same filter WriteFlateImage uses. A white-then-black palette
        /// detected by IsInvertedMonochrome gets the reversed decode array from SetDefaultDecode. A
        /// non-1bpp bitmap throws from GetMonochromeBytes.
        /// </summary>
        internal static PdfStream CreateFromBitmap(System.Drawing.Bitmap bitmap, DocumentContext context)
        {
            IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Raw);
            INamedValueMap parameters = new DictionaryNode(context);
            ByteCodec2 codec = ObjectFactory8.Create(ObjectKind3.Flate);
            byte[] pixelData = GetMonochromeBytes(bitmap);
            byte[] data = codec.Encode(pixelData, new object[] { parameters });
            IStreamSession session = new CachedResourceStream(filter, parameters, new MemoryStream(data));
            PdfStream result = new LayeredContent(context, session);
            SetImageProperties(result, MessageLookup.GetString(1580223922), MessageLookup.GetString(1580633118), 1, bitmap.Width, bitmap.Height);
            if (IsInvertedMonochrome(bitmap))
            {
                SetDefaultDecode(result);
            }
            return result;
        }

        /// <summary>
        /// True only for a 1bpp palette whose entry 0 is opaque white and entry 1 opaque black; the
        /// black-then-white order, and every other format, returns false.
        /// </summary>
        private static bool IsInvertedMonochrome(System.Drawing.Bitmap bitmap)
        {
            if (bitmap.PixelFormat == PixelFormat.Format1bppIndexed)
            {
                ColorPalette palette = bitmap.Palette;
                System.Drawing.Color black = System.Drawing.Color.FromArgb(255, 0, 0, 0);
                System.Drawing.Color white = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                if (palette.Entries[0].Equals(white))
                {
                    if (palette.Entries[1].Equals(black))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes JPEG 2000 data into imageStream with the Jpx filter at 8 bits per component. In
        /// BitmapInfo mode, the ARGB pixels are saved into a new Jpeg2000Image of the same size.
        /// Otherwise ConvertToJpeg2000 converts the output stream and also supplies the size. The
        /// image ref receives a GDI+ copy only in Default mode and is null otherwise, so
        /// AddImageInternal then skips its mask checks for this image.
        /// </summary>
        private void WriteJpeg2000Image(ImageExportSettings settings, DocumentContext context, PdfStream imageStream, ref System.Drawing.Image image)
        {
            Stream stream = settings.GetOutputStream();
            System.Drawing.Image loadedImage = null;
            int width, height;
            try
            {
                if (settings.GetColorMode() == ImageExportSettings.ColorMode.Default)
                {
                    loadedImage = LoadImage(stream);
                    // GDI+ has consumed the stream, so it is rewound for ConvertToJpeg2000 to read
                    // again from the start.
                    stream.Seek(0, SeekOrigin.Begin);
                }
            }
            catch (Exception e)
            {
                throw new ArgumentException(string.Format(MessageLookup.GetString(1580898834), e.Message));
            }

            image = loadedImage;
            MemoryStream jpeg2000Stream = new MemoryStream();
            if (settings.GetColorMode() == ImageExportSettings.ColorMode.BitmapInfo)
            {
                width = settings.GetBitmapInfo().Width;
                height = settings.GetBitmapInfo().Height;
                var jpeg2000Options = new Jpeg2000Options();
                jpeg2000Options.Source = new StreamSource(new MemoryStream(), true);
                var jpeg2000Image = SelneNo.Image.Create(jpeg2000Options, settings.GetBitmapInfo().Width, settings.GetBitmapInfo().Height) as Jpeg2000Image;
                jpeg2000Image.SaveArgb32Pixels(new SelneNo.Rectangle(0, 0, width, height), settings.GetBitmapInfo().ToArgbPixels());
                XorEncodedRecord.SubmitDefault(jpeg2000Image);
                jpeg2000Image.Save(jpeg2000Stream);
            }
            else
            {
                jpeg2000Stream = ConvertToJpeg2000(stream, out width, out height);
            }

            IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Jpx);
            INamedValueMap parameters = new DictionaryNode(context);
            imageStream.Source().Write(filter, parameters, jpeg2000Stream);
            SetImageProperties(imageStream, MessageLookup.GetString(1581160553), MessageLookup.GetString(1580633129), 8, width, height);
        }

        /// <summary>
        /// Loads any format the SelneNo library recognises and draws it onto a new JP2-codec image
        /// of the same size that was first cleared to white. Transparent areas therefore end up
        /// white rather than being carried as alpha. width and height report the source size, and
        /// the result is returned as Save leaves it, without being rewound here.
        /// </summary>
        private static MemoryStream ConvertToJpeg2000(Stream fileName, out int width, out int height)
        {
            MemoryStream result = new MemoryStream();

            using (SelneNo.Image image = SelneNo.Image.Load(fileName))
            {
                Jpeg2000Options jpeg2000Options = new Jpeg2000Options();
                jpeg2000Options.Source = new StreamSource(new MemoryStream(), true);

                width = image.Width;
                height = image.Height;
                jpeg2000Options.Codec = Jpeg2000Codec.Jp2;
                XorEncodedRecord.SubmitDefault(image);

                using (SelneNo.Image image2 = SelneNo.Image.Create(jpeg2000Options, width, height))
                {
                    XorEncodedRecord.SubmitDefault(image2);
                    var graphics = new SelneNo.Graphics(image2);
                    graphics.Clear(SelneNo.Color.White);
                    graphics.DrawImage(image, image2.Bounds);

                    image2.Save(result, jpeg2000Options);
                }
            }
            return result;
        }

        /// <summary>
        /// Writes Flate-encoded RGB samples, 3 bytes per pixel with no row padding, into
        /// imageStream and returns any separate alpha bytes for the caller to attach as a mask.
        /// sourceStream, when given, replaces the output stream as the place to load from. In
        /// Default mode the image, taken from the settings first, is locked as 32bppArgb when its
        /// format has alpha and as 24bppRgb otherwise. In BitmapInfo mode ExportPixels fills the
        /// buffer and supplies the alpha. The image ref is never assigned here.
        /// </summary>
        private static byte[] WriteFlateImage(ImageExportSettings settings, DocumentContext context, PdfStream imageStream,
            ref System.Drawing.Image image, Stream sourceStream)
        {
            System.Drawing.Image currentImage = null;
            byte[] jpegbuff;
            byte[] alpha;
            int imgWidth;
            int imgHeight;
            Stream stream = settings.GetOutputStream();
            if (sourceStream != null)
            {
                stream = sourceStream;
            }

            try
            {
                if (settings.GetColorMode() == ImageExportSettings.ColorMode.Default)
                {
                    currentImage = settings.GetSourceImage() != null ? settings.GetSourceImage() : LoadImage(stream);
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(string.Format(MessageLookup.GetString(1580898834), ex.Message));
            }

            IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Flate);
            INamedValueMap parameters = new DictionaryNode(context);
            ByteCodec2 codec = ObjectFactory8.Create(ObjectKind3.Flate);

            if (settings.GetColorMode() == ImageExportSettings.ColorMode.Default)
            {
                imgWidth = currentImage.Width;
                imgHeight = currentImage.Height;
                var imgBmp = (System.Drawing.Bitmap)currentImage;
                var hasAlpha = System.Drawing.Image.IsAlphaPixelFormat(currentImage.PixelFormat);
                BitmapData imgData = imgBmp.LockBits(new System.Drawing.Rectangle(0, 0, imgBmp.Width, imgBmp.Height), ImageLockMode.ReadOnly,
                    hasAlpha ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb);
                // Example: a 4x2 image needs 3*4*2 = 24 bytes, one red, green and blue triple per
                // pixel.
                jpegbuff = new byte[3 * imgWidth * imgHeight];
                alpha = hasAlpha ? GetAlphaJpeg(imgData, jpegbuff) : GetColor(imgData, jpegbuff);
                imgBmp.UnlockBits(imgData);
            }
            else
            {
                imgWidth = settings.GetBitmapInfo().Width;
                imgHeight = settings.GetBitmapInfo().Height;
                jpegbuff = new byte[3 * imgWidth * imgHeight];
                alpha = settings.GetBitmapInfo().ExportPixels(jpegbuff);
            }

            byte[] bufferToAdd = codec.Encode(jpegbuff, new object[] { parameters });
            imageStream.Source().Write(filter, parameters, new MemoryStream(bufferToAdd));
            SetImageProperties(imageStream, MessageLookup.GetString(1580223922), MessageLookup.GetString(1580633129), 8, imgWidth, imgHeight);
            return alpha;
        }

        /// <summary>
        /// Builds a Flate-encoded image from caller-supplied samples, taking bitsPerComponent,
        /// width and height as given. No colour space is set unless a palette is passed, in which
        /// case SetColorPalette adds a palette-based one. A non-null alpha becomes a separate 8-bit
        /// mask via EmbedRawImage.
        /// </summary>
        internal static PdfStream CreateFromRaw(DocumentContext context, byte[] pixels, byte[] alpha, System.Drawing.Color[] palette,
            int width, int height, int bitsPerComponent)
        {
            IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Flate);
            INamedValueMap parameters = new DictionaryNode(context);
            byte[] data = ObjectFactory8.Create(ObjectKind3.Flate).Encode(pixels, new object[] { parameters });
            IStreamSession session = new CachedResourceStream(filter, parameters, new MemoryStream(data));
            PdfStream result = new LayeredContent(context, session);
            SetImageProperties(result, MessageLookup.GetString(1580223922), null, bitsPerComponent, width, height);
            SetColorPalette(result, palette);
            if (alpha != null)
            {
                EmbedRawImage(context, result, alpha, width, height);
            }
            return result;
        }

        /// <summary>
        /// Splits 32bpp bitmap data into the RGB buffer and a returned alpha buffer. GDI+ stores
        /// each pixel as blue, green, red, alpha, so with x counted from 1, rowStart + 4x - 1 is
        /// the alpha byte and the three bytes before it are red, green and blue going backwards.
        /// Example: a row's first pixel has alpha at rowStart + 3, red at +2, green at +1 and blue
        /// at +0. Rows advance by Stride, so any padding is skipped.
        /// </summary>
        private static byte[] GetAlphaJpeg(BitmapData data, byte[] jpegbuff)
        {
            int width = data.Width;
            int height = data.Height;
            byte[] buff = new byte[width * height];
            byte[] bufferData = new byte[data.Stride * height];
            Marshal.Copy(data.Scan0, bufferData, 0, data.Stride * height);
            int jpData = 0;
            int idx = 0;
            for (int y = 0; y < height; y++)
            {
                int rowStart = y * data.Stride;
                for (int x = 1; x <= width; x++)
                {
                    int alphaOffset = rowStart + x * 4 - 1;
                    jpegbuff[jpData++] = bufferData[alphaOffset - 1];        //R
                    jpegbuff[jpData++] = bufferData[alphaOffset - 2];        //G
                    jpegbuff[jpData++] = bufferData[alphaOffset - 3];        //B
                    buff[idx++] = bufferData[alphaOffset];
                }
            }
            return buff;
        }

        /// <summary>
        /// Copies 24bpp bitmap data into the RGB buffer, reversing GDI+'s blue-green-red order, and
        /// always returns null because this format carries no alpha. Rows are padded to Stride, so
        /// Stride - 3*width bytes are skipped per row; for example, width 5 gives 15 data bytes, a
        /// stride of 16 and one padding byte.
        /// </summary>
        private static byte[] GetColor(BitmapData data, byte[] jpegbuff)
        {
            int width = data.Width;
            int height = data.Height;
            byte[] bufferData = new byte[data.Stride * height];
            Marshal.Copy(data.Scan0, bufferData, 0, data.Stride * height);
            int jpData = 0;
            int padding = data.Stride - width * 3;
            int idx_px = 0;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    jpegbuff[jpData++] = bufferData[idx_px + 2];        //R
                    jpegbuff[jpData++] = bufferData[idx_px + 1];        //G
                    jpegbuff[jpData++] = bufferData[idx_px];            //B
                    idx_px += 3;
                }
                idx_px += padding;
            }
            return null;
        }

        /// <summary>
        /// Copies an existing image's mask and soft-mask values onto target under two lookup keys,
        /// and a missing value adds nothing. A mask that is an IChannelState is stored through
        /// GetPdfValue, any other mask object is stored as is, and the soft mask is always stored
        /// through GetPdfValue.
        /// </summary>
        internal static void LinkImageResources(PdfStream target, XImage image)
        {
            IStreamObject mask = image.GetImageData().GetMask();
            if (mask != null)
            {
                if (mask is IChannelState)
                {
                    ((INamedValueMap)target).AddChild(MessageLookup.GetString(1580228765), (IStreamObject)mask.GetPdfValue());
                }
                else
                {
                    ((INamedValueMap)target).AddChild(MessageLookup.GetString(1580228765), mask);
                }
            }

            PdfStream softMask = image.GetImageData().GetSoftMask();
            if (softMask != null)
            {
                ((INamedValueMap)target).AddChild(MessageLookup.GetString(1580228758), (IStreamObject)softMask.GetPdfValue());
            }
        }

        /// <summary>
        /// Writes DCT-filtered JPEG data into imageStream and returns the alpha produced by
        /// BitmapInfo decoding, which is null in other modes. A 1bpp image with a pure black/white
        /// palette in either order goes to WriteCcittImage instead. A given sourceStream is written
        /// as is. Original JPEG bytes are copied only when there is a stream, the decoded image is
        /// JPEG and GetResolution is 100; any other case re-encodes at that quality with 24-bit
        /// colour depth.
        /// </summary>
        private byte[] WriteJpegImage(ImageExportSettings settings, DocumentContext context, PdfStream imageStream,
            ref System.Drawing.Image image, Stream sourceStream)
        {
            System.Drawing.Image currentImage;
            Stream stream = settings.GetOutputStream();
            byte[] alpha = null;
            try
            {
                if (settings.GetColorMode() == ImageExportSettings.ColorMode.BitmapInfo)
                {
                    System.Drawing.Bitmap bitmap;
                    alpha = ImageEncoder.DecodeBitmapInfo(settings.GetBitmapInfo(), out bitmap);
                    currentImage = bitmap;
                }
                else
                {
                    currentImage = settings.GetSourceImage() == null ? LoadImage(stream) : settings.GetSourceImage();
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(string.Format(MessageLookup.GetString(1580898834), ex.Message));
            }

            image = currentImage;
            if (currentImage.PixelFormat == PixelFormat.Format1bppIndexed)
            {
                ColorPalette palette = currentImage.Palette;
                System.Drawing.Color black = System.Drawing.Color.FromArgb(255, 0, 0, 0);
                System.Drawing.Color white = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                if (palette.Entries[0].Equals(black) && palette.Entries[1].Equals(white)
                    || palette.Entries[0].Equals(white) && palette.Entries[1].Equals(black))
                {
                    WriteCcittImage(settings, context, imageStream);
                    return alpha;
                }
            }

            MemoryStream imageStream1 = new MemoryStream();
            if (sourceStream != null)
            {
                stream = sourceStream;
            }
            else if (stream == null || !currentImage.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg) || settings.GetResolution() != 100)
            {
                EncoderParameters encoderParameters = new EncoderParameters(2);
                encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)settings.GetResolution());
                encoderParameters.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, 24L);
                var jpgInfo = FindCodec(System.Drawing.Imaging.ImageFormat.Jpeg);
                try
                {
                    currentImage.Save(imageStream1, jpgInfo, encoderParameters);
                }
                catch (Exception)
                {
                    // If GDI+ cannot encode the image directly, it is reloaded from the stream and
                    // handed back through image. A BMP round trip via GetImage then gives a copy
                    // that is encoded with the same parameters, and a second failure propagates.
                    imageStream1 = new MemoryStream();
                    currentImage = LoadImage(stream);
                    image = currentImage;
                    currentImage = GetImage(currentImage, System.Drawing.Imaging.ImageFormat.Bmp);
                    currentImage.Save(imageStream1, jpgInfo, encoderParameters);
                }

                stream = imageStream1;
            }
            else
            {
                // A JPEG at quality 100 keeps its original bytes; they are copied into a fresh
                // stream, so the writer reads the copy rather than the caller's stream.
                CommonHelpers.CopyStream(stream, imageStream1);
                stream = imageStream1;
            }

            stream.Seek(0, SeekOrigin.Begin);
            IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Dct);
            INamedValueMap parameters = new DictionaryNode(context);
            imageStream.Source().Write(filter, parameters, stream);
            stream.Seek(0, SeekOrigin.Begin);
            string colorSpace;
            int bitsPerComponent;
            HandleJpegImageSettings(currentImage.PixelFormat, out colorSpace, out bitsPerComponent);

            // A JPEG that decodes as 8bpp indexed and is kept unchanged at quality 100 gets no
            // colour-space name here; SetColorPalette supplies a colour space from the palette
            // when there is one.
            if (currentImage.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg) && currentImage.PixelFormat == PixelFormat.Format8bppIndexed && settings.GetResolution() == 100)
            {
                SetImageProperties(imageStream, MessageLookup.GetString(1580223601), null, bitsPerComponent, currentImage.Width, currentImage.Height);
                if (currentImage.Palette != null)
                {
                    SetColorPalette(imageStream, currentImage.Palette.Entries);
                }
            }
            else
            {
                SetImageProperties(imageStream, MessageLookup.GetString(1580223601), colorSpace, bitsPerComponent, currentImage.Width, currentImage.Height);
            }
            return alpha;
        }

        /// <summary>
        /// Maps a pixel format to a colour-space name and bits per component for JPEG output.
        /// Unlike HandleImageSettings, it has cases for the Format32bppCmyk constant and for
        /// 32bppRgb, and Format8bppIndexed falls to the default. As a result, 8bpp indexed yields
        /// the same pair as 24bppRgb: the RGB-case name with 8 bits.
        /// </summary>
        private static void HandleJpegImageSettings(PixelFormat format, out string colorspace, out int bitspercomponent)
        {
            switch (format)
            {
                case Format32bppCmyk:
                    colorspace = MessageLookup.GetString(1580633103);
                    bitspercomponent = 8;
                    break;
                case PixelFormat.Format24bppRgb:
                    colorspace = MessageLookup.GetString(1580633129);
                    bitspercomponent = 8;
                    break;
                case PixelFormat.Format16bppGrayScale:
                    colorspace = MessageLookup.GetString(1580633118);
                    bitspercomponent = 16;
                    break;
                case PixelFormat.Format48bppRgb:
                    colorspace = MessageLookup.GetString(1580633129);
                    bitspercomponent = 16;
                    break;
                case PixelFormat.Format32bppRgb:
                    colorspace = MessageLookup.GetString(1580633129);
                    bitspercomponent = 8;
                    break;
                default:
                    colorspace = MessageLookup.GetString(1580633129);
                    bitspercomponent = 8;
                    break;
            }
        }

        /// <summary>
        /// 16bpp grayscale and 48bpp RGB get 16 bits per component and every other format gets 8.
        /// Format8bppIndexed and 16bpp grayscale share one colour-space name, while all other
        /// formats, including those with alpha, get the other.
        /// </summary>
        internal static void HandleImageSettings(PixelFormat format, out string colorspace, out int bitspercomponent)
        {
            switch (format)
            {
                case PixelFormat.Format24bppRgb:
                    colorspace = MessageLookup.GetString(1580633129);
                    bitspercomponent = 8;
                    break;
                case PixelFormat.Format8bppIndexed:
                    colorspace = MessageLookup.GetString(1580633118);
                    bitspercomponent = 8;
                    break;
                case PixelFormat.Format16bppGrayScale:
                    colorspace = MessageLookup.GetString(1580633118);
                    bitspercomponent = 16;
                    break;
                case PixelFormat.Format48bppRgb:
                    colorspace = MessageLookup.GetString(1580633129);
                    bitspercomponent = 16;
                    break;
                default:
                    colorspace = MessageLookup.GetString(1580633129);
                    bitspercomponent = 8;
                    break;
            }
        }

        /// <summary>
        /// Re-decodes an image after saving it in the given format; the MemoryStream stays open
        /// because GDI+ needs the source stream for the lifetime of an image created by FromStream.
        /// </summary>
        private static System.Drawing.Image GetImage(System.Drawing.Image image, System.Drawing.Imaging.ImageFormat format)
        {
            var stream = new MemoryStream();
            image.Save(stream, format);
            return System.Drawing.Image.FromStream(stream);
        }

        /// <summary>
        /// Produces a CCITT fax-encoded 1-bit image. Without an output stream, ImageEncoder first
        /// writes the settings' source image as a compressed TIFF. When TryGetTiffCompression
        /// reports a compression for the loaded image, WriteTiffImage reuses its strip data.
        /// Otherwise the image is re-saved as CcittFax4 with RowsPerStrip at uint.MaxValue, so all
        /// rows land in one strip. Its strip bytes are read back, and the parameters get K = -1
        /// with BlackIs1 false.
        /// </summary>
        private void WriteCcittImage(ImageExportSettings settings, DocumentContext context, PdfStream imageStream)
        {
            Stream stream;
            if (settings.GetOutputStream() == null)
            {
                stream = new MemoryStream();
                ImageEncoder.SaveAsCompressedTiff(settings.GetSourceImage(), stream);
            }
            else
            {
                stream = settings.GetOutputStream();
            }

            stream.Position = 0;
            using (SelneNo.Image image = SelneNo.Image.Load(stream))
            {
                TiffImage tiffImage = image as TiffImage;
                TiffCompressions compression;
                if (TryGetTiffCompression(tiffImage, out compression))
                {
                    WriteTiffImage(tiffImage, imageStream, compression);
                    return;
                }

                XorEncodedRecord.SubmitDefault(image);
                var tiffOptions = new TiffOptions(TiffExpectedFormat.TiffCcittFax4);
                tiffOptions.Compression = TiffCompressions.CcittFax4;
                tiffOptions.BitsPerSample = new ushort[] { 1 };
                tiffOptions.RowsPerStrip = uint.MaxValue;
                tiffOptions.FaxT4Options = Group3Options.Encoding2D;

                byte[] data;
                using (var tiffStream = new MemoryStream())
                {
                    image.Save(tiffStream, tiffOptions);
                    tiffStream.Seek(0, SeekOrigin.Begin);
                    using (var faxImage = (TiffImage)SelneNo.Image.Load(tiffStream))
                    {
                        XorEncodedRecord.SubmitDefault(faxImage);
                        data = ImageEncoder.ReadTiffStripData(faxImage);
                    }
                }

                IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.CcittFax);
                INamedValueMap parameters = new DictionaryNode(context);
                imageStream.Source().Write(filter, parameters, new MemoryStream(data));
                SetImageProperties(imageStream, MessageLookup.GetString(1580223594), MessageLookup.GetString(1580633118), 1, image.Width, image.Height);
                SetImageDictionary(imageStream, image.Width, image.Height, -1, false);
            }
        }

        /// <summary>
        /// Passes the TIFF strip bytes straight through when the frame has at most one strip and
        /// its fill order is not LSB-first. Several strips or LSB-first bits force a rewrite: rows
        /// per strip become the image height, and fill order becomes MSB-first. The frame is then
        /// re-saved with CcittFax4, and the compression argument is switched to match so
        /// WriteTiffData picks the fax filter. Example: a three-strip LZW TIFF comes out
        /// CcittFax4-encoded.
        /// </summary>
        private static void WriteTiffImage(TiffImage tiffImage, PdfStream imageStream, TiffCompressions compression)
        {
            TiffOptions frameOptions = tiffImage.ActiveFrame.FrameOptions;
            byte[] data = null;
            if (frameOptions.StripByteCounts.Length > 1 || frameOptions.FillOrder == TiffFillOrders.Lsb2Msb)
            {
                if (frameOptions.StripByteCounts.Length > 1)
                {
                    frameOptions.RowsPerStrip = (uint)tiffImage.Height;
                }

                if (frameOptions.FillOrder == TiffFillOrders.Lsb2Msb)
                {
                    frameOptions.FillOrder = TiffFillOrders.Msb2Lsb;
                }

                var tiffStream = new MemoryStream();
                XorEncodedRecord.SubmitDefault(tiffImage);
                frameOptions.Compression = TiffCompressions.CcittFax4;
                compression = TiffCompressions.CcittFax4;
                tiffImage.Save(tiffStream);
                tiffStream.Position = 0;
                using (var savedImage = SelneNo.Image.Load(tiffStream) as TiffImage)
                {
                    data = ImageEncoder.ReadTiffStripData(savedImage);
                }
            }
            else
            {
                data = ImageEncoder.ReadTiffStripData(tiffImage);
            }

            WriteTiffData(tiffImage, imageStream, compression, data);
        }

        /// <summary>
        /// Chooses the stream filter and image entries from the TIFF compression. LZW and Deflate
        /// data are described as 1-bit, with the reversed decode array for MinIsWhite. CcittFax4
        /// uses K = -1. CcittFax3 uses K = 0 for Encoding1D and 1 for anything else, with BlackIs1
        /// true only for MinIsBlack. Any other compression leaves the filter null and sets no image
        /// entries.
        /// </summary>
        internal static void WriteTiffData(TiffImage tiffImage, PdfStream imageStream, TiffCompressions compression, byte[] data)
        {
            IStreamFilter2 filter = null;
            switch (compression)
            {
                case TiffCompressions.Lzw:
                    filter = ResultFactory3.CreateByKind(ObjectKind3.Lzw);
                    break;
                case TiffCompressions.AdobeDeflate:
                case TiffCompressions.Deflate:
                    filter = ResultFactory3.CreateByKind(ObjectKind3.Flate);
                    break;
                case TiffCompressions.CcittFax4:
                    filter = ResultFactory3.CreateByKind(ObjectKind3.CcittFax);
                    break;
                case TiffCompressions.CcittFax3:
                    filter = ResultFactory3.CreateByKind(ObjectKind3.CcittFax);
                    break;
            }

            INamedValueMap parameters = new DictionaryNode((DocumentContext)imageStream);
            imageStream.Source().Write(filter, parameters, new MemoryStream(data));
            TiffOptions frameOptions = tiffImage.ActiveFrame.FrameOptions;
            switch (compression)
            {
                case TiffCompressions.Lzw:
                    SetImageProperties(imageStream, MessageLookup.GetString(1580223906), MessageLookup.GetString(1580633118), 1, tiffImage.Width, tiffImage.Height);
                    if (frameOptions.Photometric == TiffPhotometrics.MinIsWhite)
                    {
                        SetDefaultDecode(imageStream);
                    }
                    break;
                case TiffCompressions.AdobeDeflate:
                case TiffCompressions.Deflate:
                    SetImageProperties(imageStream, MessageLookup.GetString(1580223922), MessageLookup.GetString(1580633118), 1, tiffImage.Width, tiffImage.Height);
                    if (frameOptions.Photometric == TiffPhotometrics.MinIsWhite)
                    {
                        SetDefaultDecode(imageStream);
                    }
                    break;
                case TiffCompressions.CcittFax4:
                    SetImageDictionary(imageStream, tiffImage.Width, tiffImage.Height, -1, frameOptions.Photometric == TiffPhotometrics.MinIsBlack);
                    SetImageProperties(imageStream, MessageLookup.GetString(1580223594), MessageLookup.GetString(1580633118), 1, tiffImage.Width, tiffImage.Height);
                    break;
                case TiffCompressions.CcittFax3:
                    int encoding = frameOptions.FaxT4Options != Group3Options.Encoding1D ? 1 : 0;
                    SetImageDictionary(imageStream, tiffImage.Width, tiffImage.Height, encoding, frameOptions.Photometric == TiffPhotometrics.MinIsBlack);
                    SetImageProperties(imageStream, MessageLookup.GetString(1580223594), MessageLookup.GetString(1580633118), 1, tiffImage.Width, tiffImage.Height);
                    break;
            }
        }

        /// <summary>
        /// Builds a fresh parameter dictionary holding columns, rows, k and blackIs1, each under
        /// its own lookup key, and stores it on the image stream.
        /// </summary>
        internal static void SetImageDictionary(PdfStream imageStream, int columns, int rows, int k, bool blackIs1)
        {
            var decodeParameters = new DictionaryNode((DocumentContext)imageStream);
            decodeParameters.SetChild(MessageLookup.GetString(1581235617), new NumericValue4((double)columns));
            decodeParameters.SetChild(MessageLookup.GetString(1580722920), new NumericValue4((double)rows));
            decodeParameters.SetChild(MessageLookup.GetString(1580565954), new NumericValue4((double)k));
            decodeParameters.SetChild(MessageLookup.GetString(1581235639), new PdfBoolean(blackIs1));
            ((INamedValueMap)imageStream).SetChild(MessageLookup.GetString(1581179903), decodeParameters);
        }

        /// <summary>
        /// Stores the two-element array [1, 0] on the stream, which reverses how sample values map
        /// for the callers' 1-bit images: palettes that IsInvertedMonochrome accepts and MinIsWhite
        /// TIFFs.
        /// </summary>
        internal static void SetDefaultDecode(PdfStream imageStream)
        {
            var decode = new JsonArrayNode((DocumentContext)imageStream);
            decode.Add(new NumericValue4(1d));
            decode.Add(new NumericValue4(0d));
            ((INamedValueMap)imageStream).SetChild(MessageLookup.GetString(1580232604), decode);
        }

        /// <summary>
        /// Writes the entries shared by all image writers: two fixed name values, the filter name,
        /// width, height and bits per component. The colour space is written only when colorSpace
        /// is non-null, which CreateFromRaw and TryBinarizeImage rely on to leave it out.
        /// EmbedImageData later reads the width and height entries back.
        /// </summary>
        private static void SetImageProperties(PdfStream imageStream, string filterName, string colorSpace, int bitsPerComponent, int width, int height)
        {
            var dictionary = (INamedValueMap)imageStream;
            dictionary.SetChild(MessageLookup.GetString(1580725613), new PathReference(MessageLookup.GetString(1580250535)));
            dictionary.SetChild(MessageLookup.GetString(1580230355), new PathReference(MessageLookup.GetString(1580461630)));
            dictionary.SetChild(MessageLookup.GetString(1580232699), new PathReference(filterName));
            dictionary.SetChild(MessageLookup.GetString(1580725513), new NumericValue4((double)width));
            dictionary.SetChild(MessageLookup.GetString(1580722793), new NumericValue4((double)height));
            dictionary.SetChild(MessageLookup.GetString(1580231550), new NumericValue4((double)bitsPerComponent));
            if (colorSpace != null)
            {
                dictionary.SetChild(MessageLookup.GetString(1580231921), new PathReference(colorSpace));
            }
        }

        /// <summary>
        /// Builds a four-element colour-space array in its own object: two fixed names, the highest
        /// palette index, and a Flate-compressed stream of RGB triples with alpha dropped. Example:
        /// a 256-entry palette gives 255 as the third element and a 768-byte lookup table. A null
        /// palette leaves the stream untouched.
        /// </summary>
        internal static void SetColorPalette(PdfStream imageStream, System.Drawing.Color[] palette)
        {
            if (palette == null)
            {
                return;
            }

            var colorSpace = new JsonArrayNode((DocumentContext)imageStream, 4);
            // The array is linked from the image before its elements are added and is filled in
            // place afterwards.
            IChannelState colorSpaceReference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)imageStream,
                imageStream.GetObjectTable().AllocateNumber(), 0, colorSpace);
            ((INamedValueMap)imageStream).SetChild(MessageLookup.GetString(1580231921), (IStreamObject)colorSpaceReference);
            colorSpace.Add(new PathReference(MessageLookup.GetString(1580292668)));
            colorSpace.Add(new PathReference(MessageLookup.GetString(1580633129)));
            colorSpace.Add(new NumericValue4((double)(palette.Length - 1)));
            var lookup = new MemoryStream();
            for (int i = 0; i < palette.Length; i++)
            {
                System.Drawing.Color color = palette[i];
                lookup.WriteByte(color.R);
                lookup.WriteByte(color.G);
                lookup.WriteByte(color.B);
            }
            colorSpace.Add((IStreamObject)PdfObjectFactory.CreateStreamFromBytesWithSave((DocumentContext)imageStream, ObjectKind3.Flate, lookup.ToArray(), true).GetPdfValue());
        }

        /// <summary>
        /// Adds bits per component, colour space, width, height and the two fixed name entries
        /// SetImageProperties also writes, all through AddChild.
        /// </summary>
        private static void SetMaskProperties(PdfStream mask, string colorSpace, int bitsPerComponent, int width, int height)
        {
            var dictionary = (INamedValueMap)mask;
            dictionary.AddChild(MessageLookup.GetString(1580231550), new NumericValue4((double)bitsPerComponent));
            dictionary.AddChild(MessageLookup.GetString(1580231921), new PathReference(colorSpace));
            dictionary.AddChild(MessageLookup.GetString(1580725513), new NumericValue4((double)width));
            dictionary.AddChild(MessageLookup.GetString(1580722793), new NumericValue4((double)height));
            dictionary.AddChild(MessageLookup.GetString(1580725613), new PathReference(MessageLookup.GetString(1580250535)));
            dictionary.AddChild(MessageLookup.GetString(1580230355), new PathReference(MessageLookup.GetString(1580461630)));
        }

        /// <summary>
        /// Tries to turn the stream's image into a 1-bit CcittFax4 stencil written into
        /// imageStream. It returns false with nothing written when the library cannot load the
        /// data, loading throws ImageLoadException, or the result is not a raster image. Mode 1
        /// binarizes at GetThreshold and any other mode at GetQuality; with default settings that
        /// means a threshold of 240. The re-saved TIFF holds all rows in one strip, so only the
        /// first strip's offset and byte count are read from its data stream.
        /// </summary>
        internal static bool TryBinarizeImage(Stream stream, DocumentContext context, CompressionSettings settings, PdfStream imageStream)
        {
            stream.Position = 0;
            if (!SelneNo.Image.CanLoad(stream))
            {
                return false;
            }

            stream.Seek(0, SeekOrigin.Begin);
            SelneNo.Image image;
            try
            {
                image = SelneNo.Image.Load(stream);
                XorEncodedRecord.SubmitDefault(image);
            }
            catch (ImageLoadException)
            {
                return false;
            }

            var rasterImage = image as SelneNo.RasterCachedImage;
            try
            {
                if (rasterImage == null)
                {
                    image.Dispose();
                    return false;
                }

                using (var tiffStream = new MemoryStream())
                {
                    var tiffOptions = new TiffOptions(TiffExpectedFormat.TiffCcittFax4);
                    tiffOptions.Compression = TiffCompressions.CcittFax4;
                    tiffOptions.BitsPerSample = new ushort[] { 1 };
                    tiffOptions.RowsPerStrip = uint.MaxValue;
                    tiffOptions.FaxT4Options = Group3Options.Encoding2D;
                    rasterImage.BinarizeFixed(settings.GetBinarizeMode() == 1 ? settings.GetThreshold() : settings.GetQuality());
                    image.Save(tiffStream, tiffOptions);
                    tiffStream.Seek(0, SeekOrigin.Begin);
                    using (var tiffImage = (TiffImage)SelneNo.Image.Load(tiffStream))
                    {
                        XorEncodedRecord.SubmitDefault(tiffImage);
                        ulong length = tiffImage.ActiveFrame.FrameOptions.StripByteCounts[0];
                        long offset = (long)tiffImage.ActiveFrame.FrameOptions.StripOffsets[0];
                        byte[] data = new byte[length];
                        tiffImage.DataStreamContainer.Stream.Seek(offset, SeekOrigin.Begin);
                        tiffImage.DataStreamContainer.Stream.Read(data, 0, (int)length);
                        IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.CcittFax);
                        INamedValueMap parameters = new DictionaryNode(context);
                        imageStream.Source().Write(filter, parameters, new MemoryStream(data));
                    }
                }

                // Besides the shared entries with 1 bit and no colour space, a boolean true entry
                // is added, and the parameters use K = -1 with BlackIs1 false, the same values
                // WriteCcittImage writes.
                SetImageProperties(imageStream, MessageLookup.GetString(1580223594), null, 1, image.Width, image.Height);
                ((INamedValueMap)imageStream).AddChild(MessageLookup.GetString(1580231431), new PdfBoolean(true));
                var decodeParameters = new DictionaryNode(context);
                decodeParameters.SetChild(MessageLookup.GetString(1581235617), new NumericValue4((double)image.Width));
                decodeParameters.SetChild(MessageLookup.GetString(1580722920), new NumericValue4((double)image.Height));
                decodeParameters.SetChild(MessageLookup.GetString(1580565954), new NumericValue4(-1d));
                decodeParameters.SetChild(MessageLookup.GetString(1581235639), new PdfBoolean(false));
                ((INamedValueMap)imageStream).SetChild(MessageLookup.GetString(1581179903), decodeParameters);
                return true;
            }
            finally
            {
                // rasterImage is the same object as image, so this disposes the loaded image on
                // every path after the type check.
                if (rasterImage != null)
                {
                    rasterImage.Dispose();
                }
            }
        }

        /// <summary>
        /// Re-encodes any GDI+-readable stream as JPEG, swaps that JPEG into the settings and
        /// registers it under a new generated name. It then tries to binarize the same JPEG in mode
        /// 2 at quality 40; on success the result is attached as a stencil mask with decode [1, 0].
        /// Only when that fails and the image has an alpha format is a Flate alpha mask attached
        /// instead. The JPEG stream is disposed in finally, after every read from it.
        /// </summary>
        internal IChannelState LoadFromStream(ImageExportSettings settings)
        {
            IChannelState result = null;
            Stream stream = settings.GetOutputStream();
            stream.Seek(0, SeekOrigin.Begin);
            var jpegStream = new MemoryStream();
            try
            {
                using (System.Drawing.Image original = System.Drawing.Image.FromStream(stream))
                {
                    original.Save(jpegStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                }

                jpegStream.Seek(0, SeekOrigin.Begin);
                settings.SetOutputStream(jpegStream);
                DocumentContext context = _resources.GetDocumentContext();
                PdfStream imageObject = new LayeredContent(context);
                System.Drawing.Image image = null;
                WriteJpegImage(settings, context, imageObject, ref image, null);

                INamedValueMap xObjects = _objectCollection;
                if (xObjects == null)
                {
                    // Without an object collection, two nested dictionaries are created on demand
                    // under the document context's dictionary, one per lookup key, and the inner
                    // one receives the new entry.
                    INamedValueMap resources = (context as IStreamObject).AsDictionary();
                    if (!resources.ContainsKey(MessageLookup.GetString(1580206073)))
                    {
                        resources.SetChild(MessageLookup.GetString(1580206073), new DictionaryNode(context));
                    }

                    INamedValueMap resourceDictionary = resources[MessageLookup.GetString(1580206073)].AsDictionary();
                    if (!resourceDictionary.ContainsKey(MessageLookup.GetString(1580250535)))
                    {
                        resourceDictionary.SetChild(MessageLookup.GetString(1580250535), new DictionaryNode(context));
                    }

                    xObjects = resourceDictionary[MessageLookup.GetString(1580250535)] as INamedValueMap;
                }

                result = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().AllocateNumber(), 0, imageObject);
                // The generated name is also written into the object's own dictionary under a name
                // key, matching the key it is stored under.
                string name = GetNextImageName();
                ((INamedValueMap)result.GetAbma()).AddChild(MessageLookup.GetString(1580722739), new PathReference(name));
                xObjects.SetChild(name, (IStreamObject)result);
                _images.Add(xObjects[name]);
                _images_dict.Add(name, _images[_images.Count - 1]);

                PdfStream mask = new LayeredContent(context);
                var compressionSettings = new CompressionSettings();
                compressionSettings.SetBinarizeMode(2);
                compressionSettings.SetQuality(imgQuality);
                // The mask object is shared: if binarization writes into it, it becomes the
                // stencil; otherwise the same empty object can still receive alpha data below.
                bool binarized = TryBinarizeImage(jpegStream, context, compressionSettings, mask);
                if (binarized)
                {
                    IChannelState maskReference = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().AllocateNumber(), 0, mask);
                    ((INamedValueMap)imageObject).AddChild(MessageLookup.GetString(1580228765), (IStreamObject)maskReference);
                    IMutableNodeList decode = new JsonArrayNode(context);
                    decode.Add(new NumericValue4(1d));
                    decode.Add(new NumericValue4(0d));
                    ((INamedValueMap)mask).AddChild(MessageLookup.GetString(1580232604), (IStreamObject)decode);
                }

                if (!binarized && System.Drawing.Image.IsAlphaPixelFormat(image.PixelFormat))
                {
                    byte[] alpha = GetAlpha(image);
                    if (alpha != null)
                    {
                        IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Flate);
                        INamedValueMap parameters = new DictionaryNode(context);
                        byte[] data = ObjectFactory8.Create(ObjectKind3.Flate).Encode(alpha, new object[] { parameters });
                        mask.Source().Write(filter, parameters, new MemoryStream(data));
                        IChannelState maskReference = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().AllocateNumber(), 0, mask);
                        ((INamedValueMap)imageObject).AddChild(MessageLookup.GetString(1580228758), (IStreamObject)maskReference);
                        SetMaskProperties(mask, MessageLookup.GetString(1580633118), 8, image.Width, image.Height);
                    }
                }
            }
            finally
            {
                jpegStream.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Packs the arguments into ImageExportSettings for AddImageInternal with this mapping.
        /// isBlackAndWhite goes to SetUseAlpha, which routes to WriteCcittImage, and quality goes
        /// to SetResolution. binarizeMode goes to SetQuality, which AddImageInternal passes to
        /// ApplyStencilMask when interlaced is set.
        /// </summary>
        internal IChannelState AddImageWithOptions(int index, Stream stream, int quality, bool isBlackAndWhite, ImageFilterType filterType,
            byte binarizeMode, bool interlaced)
        {
            var settings = new ImageExportSettings();
            settings.SetOutputStream(stream);
            settings.SetResolution(quality);
            settings.SetUseAlpha(isBlackAndWhite);
            settings.SetFilterType(filterType);
            settings.SetQuality(binarizeMode);
            settings.SetInterlaced(interlaced);
            string name;
            return AddImageInternal(index, settings, out name, null);
        }

        /// <summary>
        /// Sets grayscale, so AddImageInternal reads the stream with ReadRawImage even though the
        /// filter type is Flate. withAlpha is stored through SetStripMetadata, and that flag
        /// decides whether the returned alpha becomes a mask; with withAlpha false the alpha bytes
        /// are dropped.
        /// </summary>
        internal IChannelState AddFlateImage(int index, Stream stream, int quality, bool withAlpha)
        {
            var settings = new ImageExportSettings();
            settings.SetOutputStream(stream);
            settings.SetResolution(quality);
            settings.SetFilterType(ImageFilterType.Flate);
            settings.SetGrayscale(true);
            settings.SetStripMetadata(withAlpha);
            string name;
            return AddImageInternal(index, settings, out name, null);
        }

        /// <summary>
        /// Routes the settings to one writer in a fixed order: UseAlpha, then grayscale, then
        /// filter type, with JPEG as the fallback. RegisterImageObject then appends a new named
        /// entry for index -1 or overwrites the index-th image entry. Masks come last. A GDI+ image
        /// handed back by the writer may get a stencil via ApplyStencilMask when interlaced and
        /// opaque-format, else an alpha mask if HasTransparency. Without such an image,
        /// writer-returned alpha is attached only outside grayscale mode or with StripMetadata set.
        /// </summary>
        internal IChannelState AddImageInternal(int index, ImageExportSettings settings, out string name, Stream sourceStream)
        {
            // Stays null on the replace path, because only a new entry is given a name.
            name = null;
            byte[] alpha = null;
            Stream stream = settings.GetOutputStream();
            DocumentContext context = _resources.GetDocumentContext();
            PdfStream imageStream = new LayeredContent(context);
            System.Drawing.Image image = null;
            if (settings.GetUseAlpha())
            {
                WriteCcittImage(settings, context, imageStream);
            }
            else if (settings.IsGrayscale())
            {
                alpha = ReadRawImage(stream, context, imageStream);
            }
            else if (settings.GetFilterType() == ImageFilterType.Jpeg2000)
            {
                WriteJpeg2000Image(settings, context, imageStream, ref image);
            }
            else if (settings.GetFilterType() == ImageFilterType.Flate)
            {
                alpha = WriteFlateImage(settings, context, imageStream, ref image, sourceStream);
            }
            else if (settings.GetFilterType() == ImageFilterType.CCITTFax)
            {
                WriteCcittImage(settings, context, imageStream);
            }
            else
            {
                alpha = WriteJpegImage(settings, context, imageStream, ref image, sourceStream);
            }

            IChannelState result = RegisterImageObject(context, index, imageStream, out name);
            if (image != null)
            {
                bool masked = false;
                // The binarize mode comes from GetQuality, and ApplyStencilMask hands it to
                // SetBinarizeMode, which throws for anything but 1 or 2.
                if (settings.IsInterlaced() && !System.Drawing.Image.IsAlphaPixelFormat(image.PixelFormat))
                {
                    ApplyStencilMask(context, stream, imageStream, settings.GetQuality(), out masked);
                }

                // An alpha mask is skipped once the stencil was applied; EmbedImageData computes
                // the alpha from the image when the writer returned none.
                if (!masked && HasTransparency(image))
                {
                    EmbedImageData(context, image, imageStream, alpha);
                    return result;
                }
            }
            else if (alpha != null && (!settings.IsGrayscale() || settings.IsStripMetadata()))
            {
                EmbedImageData(context, null, imageStream, alpha);
            }
            return result;
        }

        /// <summary>
        /// Attaches an 8-bit alpha mask, computing alpha with GetAlpha when none is passed. It
        /// returns without change when there is still none, as for a fully opaque image. Without an
        /// image, the size is read back from the width and height entries SetImageProperties wrote,
        /// so this must run after the writer.
        /// </summary>
        internal static void EmbedImageData(DocumentContext context, System.Drawing.Image image, PdfStream imageStream, byte[] alpha)
        {
            if (alpha == null)
            {
                if (image != null)
                {
                    alpha = GetAlpha(image);
                }

                if (alpha == null)
                {
                    return;
                }
            }

            int width, height;
            if (image == null)
            {
                width = ((INamedValueMap)imageStream).GetChild(MessageLookup.GetString(1580725513)).GetSm().IntValue();
                height = ((INamedValueMap)imageStream).GetChild(MessageLookup.GetString(1580722793)).GetSm().IntValue();
            }
            else
            {
                width = image.Width;
                height = image.Height;
            }
            EmbedRawImage(context, imageStream, alpha, width, height);
        }

        /// <summary>
        /// Builds a mask stream of Flate-encoded alpha bytes, one per pixel, gives it a new object
        /// number and links it from the image. alpha must hold width*height bytes for the mask to
        /// cover the image; for example, 100x50 needs 5000 bytes.
        /// </summary>
        internal static void EmbedRawImage(DocumentContext context, PdfStream imageStream, byte[] alpha, int width, int height)
        {
            PdfStream mask = new LayeredContent(context);
            IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Flate);
            INamedValueMap parameters = new DictionaryNode(context);
            byte[] data = ObjectFactory8.Create(ObjectKind3.Flate).Encode(alpha, new object[] { parameters });
            mask.Source().Write(filter, parameters, new MemoryStream(data));
            IChannelState maskReference = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().AllocateNumber(), 0, mask);
            ((INamedValueMap)imageStream).AddChild(MessageLookup.GetString(1580228758), (IStreamObject)maskReference);
            SetMaskProperties(mask, MessageLookup.GetString(1580633118), 8, width, height);
        }

        /// <summary>
        /// True for formats with alpha, for a palette whose Flags equal 1, or for an indexed format
        /// with any palette entry whose alpha is below 255; for example, an 8bpp indexed image with
        /// one entry at alpha 0 returns true.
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
        /// Binarizes the original stream into a separate stencil object and, on success, links it
        /// from the image with a decode array chosen by binarizeMode. Mode 2 gives [1, 0] and mode
        /// 1 gives [0, 1]. masked reports whether TryBinarizeImage succeeded; any other mode throws
        /// from SetBinarizeMode before any work is done.
        /// </summary>
        private void ApplyStencilMask(DocumentContext context, Stream stream, PdfStream imageStream, byte binarizeMode, out bool masked)
        {
            masked = false;
            PdfStream mask = new LayeredContent(context);
            var compressionSettings = new CompressionSettings();
            compressionSettings.SetBinarizeMode(binarizeMode);
            masked = TryBinarizeImage(stream, context, compressionSettings, mask);
            if (masked)
            {
                IChannelState maskReference = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().AllocateNumber(), 0, mask);
                ((INamedValueMap)imageStream).AddChild(MessageLookup.GetString(1580228765), (IStreamObject)maskReference);
                IMutableNodeList decode = new JsonArrayNode(context);
                decode.Add(new NumericValue4((double)(binarizeMode == 2 ? 1 : 0)));
                decode.Add(new NumericValue4((double)(binarizeMode != 2 ? 1 : 0)));
                ((INamedValueMap)mask).AddChild(MessageLookup.GetString(1580232604), (IStreamObject)decode);
            }
        }

        /// <summary>
        /// For index -1, allocates a new object number, names the entry with GetNextImageName,
        /// stores it in the object collection and appends it to both local views. For a positive
        /// index, it walks the collection's keys and counts only entries whose value under one
        /// lookup key prints as the fixed value SetImageProperties writes there. When the count
        /// reaches index, imageStream takes over that entry's object number and the old reference
        /// is marked cached. Example: index 2 skips the first counted entry and replaces the
        /// second. With no match, result stays null.
        /// </summary>
        private IChannelState RegisterImageObject(DocumentContext context, int index, PdfStream imageStream, out string name)
        {
            name = null;
            INamedValueMap xObjects = _objectCollection;
            INamedValueMap resources = (context as IStreamObject).AsDictionary();
            if (xObjects == null)
            {
                if (!resources.ContainsKey(MessageLookup.GetString(1580206073)))
                {
                    resources.SetChild(MessageLookup.GetString(1580206073), new DictionaryNode(context));
                }

                INamedValueMap resourceDictionary = resources[MessageLookup.GetString(1580206073)].AsDictionary();
                if (!resourceDictionary.ContainsKey(MessageLookup.GetString(1580250535)))
                {
                    resourceDictionary.SetChild(MessageLookup.GetString(1580250535), new DictionaryNode(context));
                }

                xObjects = resourceDictionary[MessageLookup.GetString(1580250535)] as INamedValueMap;
            }

            IChannelState result = null;
            if (index != -1)
            {
                int imageIndex = 0;
                if (xObjects != null)
                {
                    foreach (string key in xObjects.Keys())
                    {
                        INamedValueMap entry = xObjects[key].AsDictionary();
                        if (entry != null && entry[MessageLookup.GetString(1580230355)].ToString() == MessageLookup.GetString(1580461630))
                        {
                            imageIndex++;
                            if (imageIndex == index)
                            {
                                IChannelState reference = xObjects[key].GetWav();
                                result = PdfObjectFactory.CreateDictionaryWithParent(context, reference.GetObjectNumber(), 0, imageStream);
                                reference.IsCached(true);
                                // The list slot index-1 and the dictionary key both point to the
                                // collection's current value for that key, which keeps the two
                                // views reference-equal.
                                _images[index - 1] = xObjects[key];
                                _images_dict[key] = _images[index - 1];
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                result = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().AllocateNumber(), 0, imageStream);
                string newName = GetNextImageName();
                ((INamedValueMap)result.GetAbma()).AddChild(MessageLookup.GetString(1580722739), new PathReference(newName));
                xObjects.SetChild(newName, (IStreamObject)result);
                _images.Add(xObjects[newName]);
                _images_dict.Add(newName, _images[_images.Count - 1]);
                name = newName;
            }
            return result;
        }

        /// <summary>
        /// Reads a raw layout: two 4-byte integers in machine byte order for width and height, then
        /// an alpha byte followed by a sample byte for each pixel. The samples are Flate-encoded
        /// into imageStream as 8-bit data and the alpha bytes are returned. A negative size, more
        /// than int.MaxValue pixels, or fewer than two bytes per pixel left in the stream throws
        /// InvalidDataException; for example, a 3x2 image needs 12 bytes after the 8-byte header.
        /// </summary>
        internal static byte[] ReadRawImage(Stream stream, DocumentContext context, PdfStream imageStream)
        {
            IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Flate);
            INamedValueMap parameters = new DictionaryNode(context);
            ByteCodec2 codec = ObjectFactory8.Create(ObjectKind3.Flate);
            stream.Seek(0, SeekOrigin.Begin);
            byte[] header = new byte[4];
            stream.Read(header, 0, header.Length);
            int width = BitConverter.ToInt32(header, 0);
            stream.Read(header, 0, header.Length);
            int height = BitConverter.ToInt32(header, 0);
            long pixelCount = (long)width * height;
            if (width < 0 || height < 0 || pixelCount > int.MaxValue || pixelCount * 2 > stream.Length - stream.Position)
            {
                throw new InvalidDataException();
            }

            byte[] alpha = new byte[width * height];
            byte[] pixels = new byte[width * height];
            for (int i = 0; i < width * height; i++)
            {
                alpha[i] = (byte)stream.ReadByte();
                pixels[i] = (byte)stream.ReadByte();
            }

            byte[] data = codec.Encode(pixels, new object[] { parameters });
            imageStream.Source().Write(filter, parameters, new MemoryStream(data));
            SetImageProperties(imageStream, MessageLookup.GetString(1580223922), MessageLookup.GetString(1580633118), 8, width, height);
            return alpha;
        }

        /// <summary>
        /// Used by Replace; maps the arguments like the seven-argument overload but leaves binarize
        /// mode and interlacing at their settings defaults.
        /// </summary>
        private IChannelState AddImageWithOptions(int index, Stream stream, int quality, bool isBlackAndWhite, ImageFilterType filterType)
        {
            var settings = new ImageExportSettings();
            settings.SetOutputStream(stream);
            settings.SetResolution(quality);
            settings.SetUseAlpha(isBlackAndWhite);
            settings.SetFilterType(filterType);
            string name;
            return AddImageInternal(index, settings, out name, null);
        }

        /// <summary>
        /// Returns true and rewrites the settings when the output stream holds a metafile. The
        /// metafile is drawn onto a white 24bpp bitmap of its pixel size, and that bitmap becomes
        /// the source image. The output stream is then cleared, so the writers read the bitmap
        /// instead. BitmapInfo mode, a null or empty stream, an UnmanagedMemoryStream or any
        /// exception gives false, and after an exception the stream is rewound.
        /// </summary>
        internal static bool IsMetafileSource(ImageExportSettings settings)
        {
            if (settings.GetColorMode() == ImageExportSettings.ColorMode.BitmapInfo)
            {
                return false;
            }

            Stream stream = settings.GetOutputStream();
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
                if (ImageUtilities.DetectFormat(stream) == ImageKind2.Metafile)
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    using (var metafile = new Metafile(stream))
                    {
                        var bitmap = new System.Drawing.Bitmap(metafile.Width, metafile.Height, PixelFormat.Format24bppRgb);
                        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                        using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.White))
                        {
                            graphics.FillRectangle(brush, new System.Drawing.Rectangle(0, 0, metafile.Width, metafile.Height));
                            var sourceRect = new System.Drawing.Rectangle(0, 0, metafile.Width, metafile.Height);
                            var destRect = new System.Drawing.Rectangle(0, 0, metafile.Width, metafile.Height);
                            graphics.DrawImage(metafile, destRect, sourceRect, System.Drawing.GraphicsUnit.Pixel);
                        }
                        settings.SetSourceImage(bitmap);
                        settings.SetOutputStream(null);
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

        internal IChannelState AddFromSource(ImageExportSettings settings)
        {
            // The return value is not needed here, because a metafile is handled entirely by the
            // change to the settings.
            IsMetafileSource(settings);
            string name;
            return AddImageInternal(-1, settings, out name, null);
        }

        internal IChannelState AddFromSourceNamed(ImageExportSettings settings, out string name)
        {
            IsMetafileSource(settings);
            return AddImageInternal(-1, settings, out name, null);
        }

        internal Resources GetResources()
        {
            return _resources;
        }

        public int Count
        {
            get
            {
                return _images.Count;
            }
        }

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
                return _lockObject;
            }
        }

        /// <summary>
        /// Copies the keys into a new array, so a caller can delete by name while iterating it.
        /// </summary>
        public string[] Names
        {
            get
            {
                string[] names = new string[_images_dict.Keys.Count];
                _images_dict.Keys.CopyTo(names, 0);
                return names;
            }
        }

        internal bool ContainsName(string name)
        {
            return _images_dict.ContainsKey(name);
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Registers an existing image object under its own name, or under a generated one when
        /// Name is null, and a name already present throws ArgumentException. The value read back
        /// from the object collection, not the XImage itself, goes into the list and dictionary.
        /// </summary>
        public string Add(XImage image)
        {
            IChannelState imageDictionary = image.GetImageDictionary();
            string name = null;
            if (image.Name != null)
            {
                if (_images_dict.ContainsKey(image.Name))
                {
                    throw new ArgumentException(string.Concat(MessageLookup.GetString(1580899067), image.Name));
                }
                name = image.Name;
            }
            else
            {
                name = GetNextImageName();
            }

            _objectCollection.SetChild(name, (IStreamObject)imageDictionary);
            _images.Add(_objectCollection[name]);
            _images_dict.Add(name, _images[_images.Count - 1]);
            return name;
        }

        /// <summary>
        /// Returns the generated name under which the stream's image was stored.
        /// </summary>
        public string Add(Stream image)
        {
            var settings = new ImageExportSettings();
            settings.SetOutputStream(image);
            string name;
            AddFromSourceNamed(settings, out name);
            return name;
        }

        public string Add(BitmapInfo bitmapInfo)
        {
            var settings = new ImageExportSettings();
            settings.SetBitmapInfo(bitmapInfo);
            string name;
            AddFromSourceNamed(settings, out name);
            return name;
        }

        public string Add(Stream image, ImageFilterType filterType)
        {
            var settings = new ImageExportSettings();
            settings.SetOutputStream(image);
            settings.SetFilterType(filterType);
            IsMetafileSource(settings);
            string name;
            AddImageInternal(-1, settings, out name, null);
            return name;
        }

        public string Add(BitmapInfo bitmapInfo, ImageFilterType filterType)
        {
            var settings = new ImageExportSettings();
            settings.SetBitmapInfo(bitmapInfo);
            settings.SetFilterType(filterType);
            string name;
            AddFromSourceNamed(settings, out name);
            return name;
        }

        /// <summary>
        /// Unlike the other Add overloads, this does not return the generated name.
        /// </summary>
        public void Add(Stream image, int quality)
        {
            var settings = new ImageExportSettings();
            settings.SetOutputStream(image);
            settings.SetResolution(quality);
            AddFromSource(settings);
        }

        public void Delete(int index)
        {
            Delete(index, ImageDeleteAction.None);
        }

        /// <summary>
        /// Finds the name for the 1-based index by reference equality between the list slot and the
        /// dictionary values. When both are XImage wrappers, equal hashes of their stream buffers
        /// also count as a match. It then deletes that name's Do operators from the contents,
        /// removes the entry from every view and applies action to the removed reference. An
        /// out-of-range index or a missing name throws ArgumentException.
        /// </summary>
        public void Delete(int index, ImageDeleteAction action)
        {
            if (index <= 0 || index > Count)
            {
                throw new ArgumentException(MessageLookup.GetString(1580899086));
            }

            string name = null;
            foreach (string key in _images_dict.Keys)
            {
                bool same = _images_dict[key] == _images[index - 1];
                if (!same)
                {
                    XImage stored = _images_dict[key] as XImage;
                    XImage target = _images[index - 1] as XImage;
                    if (stored != null && target != null)
                    {
                        byte[] storedHash;
                        using (HashAlgorithm hashAlgorithm = DigestAlgorithms.CreateDefaultHashAlgorithm())
                        {
                            storedHash = hashAlgorithm.ComputeHash(CommonHelpers.ReadStreamToBytes(stored.sourceObject.Source2().GetBuffer()));
                        }

                        byte[] targetHash;
                        using (HashAlgorithm hashAlgorithm = DigestAlgorithms.CreateDefaultHashAlgorithm())
                        {
                            targetHash = hashAlgorithm.ComputeHash(CommonHelpers.ReadStreamToBytes(target.sourceObject.Source2().GetBuffer()));
                        }

                        same = CommonHelpers.BytesEqual(storedHash, targetHash);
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
                throw new ArgumentException(MessageLookup.GetString(1580898974));
            }

            // Every Do operator naming this image is selected in the contents and deleted, so no
            // drawing operator keeps referring to the removed name.
            OperatorCollection contents = _resources.GetContents();
            var selector = new OperatorSelector(new Operators.Do(name));
            contents.Accept(selector);
            contents.Delete(selector.Selected);
            if (index - 1 < _images.Count)
            {
                _images.RemoveAt(index - 1);
            }

            if (_images_dict.ContainsKey(name))
            {
                _images_dict.Remove(name);
            }

            // Without an object collection, the object stays where it is and the delete action is
            // not applied.
            if (_objectCollection != null)
            {
                IChannelState reference = _objectCollection[name] as IChannelState;
                _objectCollection.RemoveChild(name);
                ApplyDeleteAction(reference, action);
            }
        }

        /// <summary>
        /// Removes like Delete by index, but matches a name by width, height and stream buffer
        /// length only, among XImage-wrapped entries. Matching starts at slot index-1 and moves to
        /// later slots if nothing matches there, while removal is still at index-1. Returns the
        /// removed collection reference, or null without a collection, and applies no delete
        /// action.
        /// </summary>
        internal IChannelState RemoveImageAt(int index)
        {
            if (index <= 0 || index > Count)
            {
                throw new ArgumentException(MessageLookup.GetString(1580899086));
            }

            string name = null;
            bool found = false;
            for (int i = index - 1; i < _images.Count && !found; i++)
            {
                foreach (string key in _images_dict.Keys)
                {
                    XImage current = _images[i] as XImage;
                    XImage stored = _images_dict[key] as XImage;
                    if (current != null && stored != null && current.Width == stored.Width && current.Height == stored.Height
                        && current.sourceObject.Source().GetBuffer().Length == stored.sourceObject.Source().GetBuffer().Length)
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
                throw new ArgumentException(MessageLookup.GetString(1580898974));
            }

            OperatorCollection contents = _resources.GetContents();
            var selector = new OperatorSelector(new Operators.Do(name));
            contents.Accept(selector);
            contents.Delete(selector.Selected);
            IChannelState reference = null;
            if (_objectCollection != null)
            {
                reference = _objectCollection[name] as IChannelState;
                _objectCollection.RemoveChild(name);
            }

            if (index - 1 < _images.Count)
            {
                _images.RemoveAt(index - 1);
            }

            if (_images_dict.ContainsKey(name))
            {
                _images_dict.Remove(name);
            }
            return reference;
        }

        /// <summary>
        /// Picks a name for slot index-1, and a dictionary value that is the same object wins.
        /// Otherwise an unnamed XImage in the slot takes the first key examined. For a named
        /// XImage, its own Name is kept as the answer while the loop goes on looking for a
        /// reference match. The removal steps then match RemoveImageAt.
        /// </summary>
        internal IChannelState RemoveImageAndResource(int index)
        {
            if (index <= 0 || index > Count)
            {
                throw new ArgumentException(MessageLookup.GetString(1580899086));
            }

            string name = null;
            foreach (string key in _images_dict.Keys)
            {
                if (_images_dict[key] == _images[index - 1])
                {
                    name = key;
                    break;
                }

                XImage image = _images[index - 1] as XImage;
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
                throw new ArgumentException(MessageLookup.GetString(1580898974));
            }

            OperatorCollection contents = _resources.GetContents();
            var selector = new OperatorSelector(new Operators.Do(name));
            contents.Accept(selector);
            contents.Delete(selector.Selected);
            IChannelState reference = null;
            if (_objectCollection != null)
            {
                reference = _objectCollection[name] as IChannelState;
                _objectCollection.RemoveChild(name);
            }

            if (index - 1 < _images.Count)
            {
                _images.RemoveAt(index - 1);
            }

            if (_images_dict.ContainsKey(name))
            {
                _images_dict.Remove(name);
            }
            return reference;
        }

        /// <summary>
        /// Matches the resource set's images by object number, then recurses into every form's
        /// resources, so an image reached only through nested forms still counts as used.
        /// </summary>
        private bool IsImageUsed(IChannelState reference, Resources resources)
        {
            bool used = false;
            foreach (XImage image in resources.Images)
            {
                if (image.GetImageDictionary().GetObjectNumber() == reference.GetObjectNumber())
                {
                    used = true;
                    break;
                }
            }

            if (!used)
            {
                foreach (XForm form in resources.Forms)
                {
                    if (IsImageUsed(reference, form.GetResources()))
                    {
                        used = true;
                        break;
                    }
                }
            }
            return used;
        }

        /// <summary>
        /// Checks each page of the owning document and stops at the first page whose resources,
        /// directly or through forms, hold the object number.
        /// </summary>
        private bool IsImageUsed(IChannelState reference)
        {
            bool used = false;
            foreach (Page page in GetResources().GetDocument().Pages)
            {
                if (!IsImageUsed(reference, page.Resources))
                {
                    continue;
                }
                used = true;
                break;
            }
            return used;
        }

        /// <summary>
        /// Check removes the object from its table only when no page uses it, ForceDelete always
        /// removes it, and None or any other value leaves it in the table.
        /// </summary>
        private void ApplyDeleteAction(IChannelState reference, ImageDeleteAction action)
        {
            bool delete;
            switch (action)
            {
                case ImageDeleteAction.Check:
                    delete = !IsImageUsed(reference);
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
                reference.GetObjectTable().RemoveObject(reference);
            }
        }

        public void Delete(string name)
        {
            Delete(name, ImageDeleteAction.None);
        }

        /// <summary>
        /// The list slot is found by reference equality with the dictionary value before that value
        /// is removed. Do operators in the contents are deleted only when action is not None, so
        /// Delete(name) leaves drawing operators in place, unlike Delete(index).
        /// </summary>
        public void Delete(string name, ImageDeleteAction action)
        {
            for (int i = 0; i < _images.Count; i++)
            {
                if (_images[i] == _images_dict[name])
                {
                    _images.RemoveAt(i);
                    break;
                }
            }

            _images_dict.Remove(name);
            if (action != ImageDeleteAction.None)
            {
                var selector = new OperatorSelector(new Operators.Do(name));
                _resources.GetContents().Accept(selector);
                _resources.GetContents().Delete(selector.Selected);
            }

            IChannelState reference = _objectCollection[name] as IChannelState;
            _objectCollection.RemoveChild(name);
            ApplyDeleteAction(reference, action);
        }

        /// <summary>
        /// Removes every named entry from the object collection and the object table
        /// unconditionally, and deletes each name's Do operators. It then runs a selector built
        /// from a nameless Do operator, deletes whatever that selects, and clears both local views.
        /// Null contents skip only the operator steps.
        /// </summary>
        public void Delete()
        {
            OperatorSelector selector;
            foreach (string name in _images_dict.Keys)
            {
                IChannelState reference = _objectCollection[name] as IChannelState;
                _objectCollection.RemoveChild(name);
                _objectCollection.GetObjectTable().RemoveObject(reference);
                if (_resources.GetContents() == null)
                {
                    continue;
                }

                selector = new OperatorSelector(new Operators.Do(name));
                _resources.GetContents().Accept(selector);
                _resources.GetContents().Delete(selector.Selected);
            }

            if (_resources.GetContents() != null)
            {
                selector = new OperatorSelector(new Operators.Do());
                _resources.GetContents().Accept(selector);
                if (selector.Selected.Count > 0)
                {
                    _resources.GetContents().Delete(selector.Selected);
                }
            }

            _images.Clear();
            _images_dict.Clear();
        }

        /// <summary>
        /// Returns the XImage at the 1-based index, wrapping a raw stream object on first access.
        /// The wrapper is written into both the list slot and the matching dictionary key, so later
        /// lookups and reference-equality checks see the same instance.
        /// </summary>
        private XImage GetImageAt(int index)
        {
            if (index <= 0 || index > _images.Count)
            {
                throw new ArgumentException(MessageLookup.GetString(1580898996));
            }

            XImage image = _images[index - 1] as XImage;
            if (image == null)
            {
                string name = null;
                foreach (string key in _images_dict.Keys)
                {
                    if (_images_dict[key] == _images[index - 1])
                    {
                        name = key;
                        break;
                    }
                }

                image = new XImage((_images[index - 1] as IStreamObject).GetAbma(), this);
                _images[index - 1] = image;
                if (name != null)
                {
                    _images_dict[name] = _images[index - 1];
                }
            }
            return image;
        }

        /// <summary>
        /// A null dictionary value throws ArgumentException. A raw entry is wrapped, and the
        /// wrapper replaces it in the dictionary and in the first list slot holding the same
        /// object.
        /// </summary>
        private XImage GetImageByName(string name)
        {
            object item = _images_dict[name];
            if (item == null)
            {
                throw new ArgumentException(MessageLookup.GetString(1580918043));
            }

            XImage image = item as XImage;
            if (image == null)
            {
                image = new XImage((item as IStreamObject).GetAbma(), this);
                _images_dict[name] = image;
                for (int i = 0; i < _images.Count; i++)
                {
                    if (_images[i] == item)
                    {
                        _images[i] = image;
                        break;
                    }
                }
            }
            return image;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new ImageEnumerator(_images, this);
        }

        public IEnumerator<XImage> GetEnumerator()
        {
            return new ImageEnumerator(_images, this);
        }

        public void CopyTo(XImage[] array, int index)
        {
            CopyImagesTo(array, index);
        }

        /// <summary>
        /// Enumerates through ImageEnumerator, so raw entries arrive as fresh wrappers that are not
        /// stored back; array needs room from index onwards or SetValue throws.
        /// </summary>
        private void CopyImagesTo(XImage[] array, int index)
        {
            foreach (XImage image in this)
            {
                array.SetValue(image, index++);
            }
        }

        /// <summary>
        /// Re-encodes stream as JPEG at quality 100 into the index-th entry. The index is checked
        /// against Count here, and RegisterImageObject then resolves it among the collection's
        /// image entries.
        /// </summary>
        public void Replace(int index, Stream stream)
        {
            if (index <= 0 || index > Count)
            {
                throw new ArgumentException(MessageLookup.GetString(1580899086));
            }

            AddImageWithOptions(index, stream, 100, false, ImageFilterType.Jpeg);
        }

        /// <summary>
        /// isBlackAndWhite true sends the stream through WriteCcittImage instead of the JPEG
        /// writer.
        /// </summary>
        public void Replace(int index, Stream stream, int quality, bool isBlackAndWhite)
        {
            if (index <= 0 || index > Count)
            {
                throw new ArgumentException(MessageLookup.GetString(1580899086));
            }

            AddImageWithOptions(index, stream, quality, isBlackAndWhite, ImageFilterType.Jpeg);
        }

        public void Replace(int index, Stream stream, int quality)
        {
            if (index <= 0 || index > Count)
            {
                throw new ArgumentException(MessageLookup.GetString(1580899086));
            }

            AddImageWithOptions(index, stream, quality, false, ImageFilterType.Jpeg);
        }

        public XImage this[int index]
        {
            get
            {
                return GetImageAt(index);
            }
        }

        public XImage this[string name]
        {
            get
            {
                return GetImageByName(name);
            }
        }

        /// <summary>
        /// The reference itself is stored in the local views, unlike Add(XImage), which stores the
        /// value read back from the collection.
        /// </summary>
        internal void RegisterImage(string name, IChannelState reference)
        {
            _images_dict.Add(name, reference);
            _objectCollection.SetChild(name, (IStreamObject)reference);
            _images.Add(reference);
        }

        internal string RegisterNewImage(IChannelState reference)
        {
            string name = GetNextImageName();
            RegisterImage(name, reference);
            return name;
        }

        /// <summary>
        /// Appends an increasing number to a fixed lookup prefix and returns the first name not yet
        /// in the dictionary, starting from _imageNamingIndex. Example: with suffixes 0 and 1 taken
        /// and the index at 0, it returns suffix 2 and stores 2, so the next call starts checking
        /// there. The name is not reserved until the caller adds it.
        /// </summary>
        private string GetNextImageName()
        {
            string name = null;
            int index = _imageNamingIndex;
            while (_images_dict.ContainsKey(name = MessageLookup.GetString(1580931742) + index.ToString()))
            {
                index++;
            }
            _imageNamingIndex = index;
            return name;
        }

        internal bool HasImageName(string name)
        {
            return _images_dict.ContainsKey(name);
        }

        /// <summary>
        /// Treats the first entry with equal width, height and stream buffer length as a duplicate,
        /// removes it through RemoveImageAt and returns its reference, or null when none matches.
        /// Indexing through this wraps raw entries along the way.
        /// </summary>
        internal IChannelState FindSameImage(XImage image)
        {
            for (int i = 1; i <= Count; i++)
            {
                if (this[i].Width == image.Width && this[i].Height == image.Height
                    && this[i].sourceObject.Source().GetBuffer().Length == image.sourceObject.Source().GetBuffer().Length)
                {
                    return RemoveImageAt(i);
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same matching as FindSameImage but removes the match through
        /// RemoveImageAndResource.
        /// </summary>
        internal IChannelState FindSameImageResource(XImage image)
        {
            for (int i = 1; i <= Count; i++)
            {
                if (this[i].Width == image.Width && this[i].Height == image.Height
                    && this[i].sourceObject.Source().GetBuffer().Length == image.sourceObject.Source().GetBuffer().Length)
                {
                    return RemoveImageAndResource(i);
                }
            }
            return null;
        }

        /// <summary>
        /// Compares against each name in a copied snapshot using IsTheSameObject, and the indexer
        /// wraps entries as it goes; returns null when nothing matches.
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
        /// Tries GDI+ first. When GDI+ rejects the data with ArgumentException, the SelneNo library
        /// loads the stream, and the result is cast to SvgImage. It is rasterized to a
        /// truecolour-with-alpha PNG on a transparent background, and GDI+ decodes that PNG. A
        /// non-SVG image in the fallback throws InvalidCastException.
        /// </summary>
        private static System.Drawing.Image LoadImage(Stream stream)
        {
            System.Drawing.Image image;
            try
            {
                image = System.Drawing.Image.FromStream(stream);
            }
            catch (ArgumentException)
            {
                using (var svgImage = (SvgImage)SelneNo.Image.Load(stream))
                {
                    XorEncodedRecord.SubmitDefault(svgImage);
                    var pngOptions = new PngOptions();
                    pngOptions.ColorType = PngColorType.TruecolorWithAlpha;
                    var rasterizationOptions = new SvgRasterizationOptions();
                    rasterizationOptions.BackgroundColor = SelneNo.Color.Transparent;
                    pngOptions.VectorRasterizationOptions = rasterizationOptions;
                    var pngStream = new MemoryStream();
                    svgImage.Save(pngStream, pngOptions);
                    pngStream.Seek(0, SeekOrigin.Begin);
                    image = System.Drawing.Image.FromStream(pngStream);
                }
            }
            return image;
        }

        /// <summary>
        /// Always uses a generated name, even when item has a Name, and does not report it.
        /// </summary>
        void ICollection<XImage>.Add(XImage item)
        {
            IChannelState imageDictionary = item.GetImageDictionary();
            string name = GetNextImageName();
            _objectCollection.SetChild(name, (IStreamObject)imageDictionary);
            _images.Add(_objectCollection[name]);
            _images_dict.Add(name, _images[_images.Count - 1]);
        }

        public void Clear()
        {
            Delete();
        }

        /// <summary>
        /// Compares against the dictionary values, which hold XImage wrappers only for entries an
        /// indexer has already wrapped.
        /// </summary>
        public bool Contains(XImage item)
        {
            return _images_dict.ContainsValue(item);
        }

        /// <summary>
        /// Saves each image to bytes keyed by its Name. An image whose Save throws is skipped
        /// silently, and a later image with the same Name overwrites an earlier one. Returns null
        /// rather than an empty dictionary.
        /// </summary>
        internal Dictionary<string, byte[]> ExportFields(ExportFieldsOptions options, FieldSerializationResult result)
        {
            var images = new Dictionary<string, byte[]>();
            foreach (XImage image in this)
            {
                try
                {
                    using (var stream = new MemoryStream())
                    {
                        image.Save(stream);
                        images[image.Name] = stream.ToArray();
                    }
                }
                catch
                {
                }
            }

            if (images.Count > 0)
            {
                return images;
            }
            return null;
        }

        /// <summary>
        /// Adds each byte array as a new image through Add(Stream) and renames it to its key. A
        /// failure on one entry is swallowed and the loop continues; null or empty input does
        /// nothing.
        /// </summary>
        internal void ImportFields(Dictionary<string, byte[]> images, ImportOptions2 options, FieldSerializationResult result)
        {
            if (images == null || images.Count == 0)
            {
                return;
            }

            foreach (KeyValuePair<string, byte[]> pair in images)
            {
                try
                {
                    string name;
                    using (var stream = new MemoryStream(pair.Value))
                    {
                        name = Add(stream);
                    }

                    if (!string.IsNullOrEmpty(name))
                    {
                        this[name].Rename(pair.Key);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Walks the live list by position, starting before the first item. Each Current read wraps
        /// a raw entry in a new XImage without storing it back, so repeated reads of a raw slot
        /// give different instances. Reset returns to the start.
        /// </summary>
        private sealed class ImageEnumerator : IEnumerator<XImage>
        {
            private readonly XImageCollection _collection;
            private readonly List<object> _items;
            private int _position = -1;

            public ImageEnumerator(List<object> items, XImageCollection collection)
            {
                _collection = collection;
                _items = items;
            }

            public bool MoveNext()
            {
                _position++;
                return _position < _items.Count;
            }

            public void Reset()
            {
                _position = -1;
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
                    XImage image = _items[_position] as XImage;
                    if (image == null)
                    {
                        image = new XImage((_items[_position] as IStreamObject).GetAbma(), _collection);
                    }
                    return image;
                }
            }

            public void Dispose()
            {
            }
        }

        /// <summary>
        /// Holds binarization settings for TryBinarizeImage: mode 1, the default, binarizes at the
        /// threshold (240 by default), and mode 2 at the quality (150 by default). SetBinarizeMode
        /// accepts only 1 or 2 and throws ArgumentOutOfRangeException otherwise.
        /// </summary>
        internal sealed class CompressionSettings
        {
            private byte _quality = 150;
            private byte _threshold = 240;
            private byte _binarizeMode = 1;

            public CompressionSettings()
            {
            }

            public byte GetQuality()
            {
                return _quality;
            }

            public void SetQuality(byte value)
            {
                _quality = value;
            }

            public byte GetThreshold()
            {
                return _threshold;
            }

            public void SetThreshold(byte value)
            {
                _threshold = value;
            }

            public byte GetBinarizeMode()
            {
                return _binarizeMode;
            }

            public void SetBinarizeMode(byte value)
            {
                if (value == 1 || value == 2)
                {
                    _binarizeMode = value;
                    return;
                }
                throw new ArgumentOutOfRangeException(MessageLookup.GetString(1580898829));
            }
        }
    }
}
