/*
 * Wraps one PDF image stream object and turns it into System.Drawing bitmaps, encoded streams and
 * analysis results. It also edits the image's dictionary, name, mask, metadata and alternative
 * text. The public Save overloads, ToImage, GetColorType and the gray variants all reach
 * RenderBitmap, which builds a renderer from the stream's object and retries under an
 * ImageDownscaler scope after memory errors. Gray and binarized variants re-encode the rendered
 * bitmap and pass it through the SelneNo image library. Renaming, removing and replacing go
 * through the owning XImageCollection, which uses 1-based indices, while page operators and the
 * structure tree are edited to keep names and marked-content identifiers in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DraneZo.LogicalStructure;
using DraneZo.Operators;

namespace DraneZo
{
    /// <summary>
    /// A class for PDF XImage
    /// </summary>
    public sealed class XImage
    {
        /// <summary>
        /// Owning collection, null when the single-argument constructor is used;
        /// GetNameInCollection then returns an empty string, and members that call into the
        /// collection need it set.
        /// </summary>
        private readonly XImageCollection _owner;

        /// <summary>
        /// Renderer cached by GetImageData; RenderBitmap and SaveRendered build their own renderer
        /// instead of reading this cache.
        /// </summary>
        private IPdfPageRenderer _imageInfo;

        /// <summary>
        /// The image's stream object; every dictionary lookup, render and raw-data read starts from
        /// it.
        /// </summary>
        internal PdfStream sourceObject;

        /// <summary>
        /// XMP metadata built lazily by GetMetadata and written back by SaveMetadata.
        /// </summary>
        private Metadata _metadata;

        internal XImage(PdfStream xObject, XImageCollection container)
        {
            sourceObject = xObject;
            _owner = container;
        }

        /// <summary>
        /// Leaves _owner null, so collection-based members can't be used on this instance.
        /// </summary>
        internal XImage(PdfStream xObject)
        {
            sourceObject = xObject;
        }

        /// <summary>
        /// Gets a value indicating whether the image contains transparency.
        /// </summary>
        public bool ContainsTransparency
        {
            get
            {
                IPdfPageRenderer info = GetImageData();
                if (info == null)
                {
                    return false;
                }

                // True when the renderer reports any one of a color space object, device gray, or
                // a filter; false when no renderer could be built.
                return info.ColorSpaceObject() != null ||
                       info.IsDeviceGray() ||
                       info.Filter() != null;
            }
        }

        internal IPdfPageRenderer GetImageData()
        {
            // The renderer is created on the first call and reused; a null result isn't cached, so
            // creation is tried again on the next call.
            if (_imageInfo == null)
            {
                _imageInfo = PdfObjectFactory.CreateRenderer(sourceObject.GetAbma());
            }

            return _imageInfo;
        }

        internal bool HasSoftMask()
        {
            IPdfPageRenderer info = GetImageData();
            if (info == null)
            {
                return false;
            }

            // True exactly when the renderer has a color space object, the same test
            // ContainsTransparency makes first.
            return info.ColorSpaceObject() != null;
        }

        internal XImageCollection GetCollection()
        {
            // Returns the owner passed to the two-argument constructor, or null.
            return _owner;
        }

        /// <summary>
        /// Gets a grayscaled version of the image.
        /// </summary>
        public System.Drawing.Image Grayscaled
        {
            // Each read renders the image to PNG at 150 and returns a new gray Bitmap through
            // LoadCachedBitmap, which the caller owns.
            get { return LoadCachedBitmap(); }
        }

        internal System.Drawing.Image CloneAsBitmap()
        {
            // Renders to JPEG via ToImage, copies it into a Bitmap, and returns the Otsu-binarized
            // result of GetGrayImage; both intermediates are disposed once the new bitmap exists.
            using (System.Drawing.Image sourceImage = ToImage())
            using (Bitmap bitmap = new Bitmap(sourceImage))
            {
                return GetGrayImage(bitmap);
            }
        }

        /// <summary>
        /// Gets a value indicating the type of the image filter being used to encode the image data.
        /// </summary>
        public ImageFilterType FilterType
        {
            get
            {
                // Extracting image format
                string format = string.Empty;
                // The filter entry may hold a single name or an array; only the first element of
                // an array is used.
                INamedValueMap resource = GetImageDictionary().GetDictionary();

                if (resource.ContainsKey(MessageLookup.GetString(1580232699)))
                {
                    if (resource[MessageLookup.GetString(1580232699)].HasSdl())
                    {
                        IMutableNodeList filters = resource[MessageLookup.GetString(1580232699)].GetSdl();
                        if (filters != null && filters.GetCount() > 0)
                        {
                            // Example: a filter array of FlateDecode then DCTDecode gives format
                            // "FlateDecode", so the result is Flate.
                            format = filters[0].GetYuv().GetValue();
                        }
                    }
                    else
                    {
                        format = resource[MessageLookup.GetString(1580232699)].GetYuv().GetValue();
                    }
                }

                // An empty or unlisted format, including a missing filter entry, falls through to
                // Jpeg.
                switch (format)
                {
                    case "DCTDecode":
                        return ImageFilterType.Jpeg;
                    case "JPXDecode":
                        return ImageFilterType.Jpeg2000;
                    case "FlateDecode":
                        return ImageFilterType.Flate;
                    case "CCITTFaxDecode":
                        return ImageFilterType.CCITTFax;
                }
                return ImageFilterType.Jpeg;
            }
        }

        internal string[] GetFilterNames()
        {
            // Unlike FilterType, reads the source stream's parameters dictionary under a different
            // key and returns every name, not only the first.
            INamedValueMap resource = sourceObject.Source().GetParameters().GetDictionary();
            if (resource.ContainsKey(MessageLookup.GetString(1580231921)))
            {
                var c = resource[MessageLookup.GetString(1580231921)];
                // A single name yields a one-element array.
                var nc = c.GetYuv();
                if (nc != null)
                {
                    return new[] {nc.GetValue()};
                }

                // For an array, non-name entries are skipped, so the result can be shorter than
                // the array or empty.
                var ca = c.GetSdl();
                if (ca != null)
                {
                    var list = new List<string>();
                    foreach (IStreamObject n in ca)
                    {
                        var na = n.GetYuv();
                        if (na != null)
                            list.Add(na.GetValue());
                    }
                    return list.ToArray();
                }
            }
            // A missing key, or a value that is neither a name nor an array, gives an empty array.
            return Array.Empty<string>();
        }

        /// <summary>
        /// Method to remove image from collection
        /// </summary>
        internal void RemoveFromCollection()
        {
            // search XImage in collection
            for (int i = 1; i <= GetCollection().Count; i++)
            {
                // The collection is 1-based, so the loop runs from 1 through Count; identity
                // comparison finds this exact instance even when another XImage wraps the same
                // stream.
                if (ReferenceEquals(GetCollection()[i], this))
                {
                    // if XImage is found delete it  
                    GetCollection().Delete(i);
                    // Only the first match is deleted; if this instance isn't in the collection,
                    // nothing happens.
                    return;
                }
            }
        }

        internal void ReplaceInCollection(Stream imageData)
        {
            // search XImage in collection
            for (int i = 1; i <= GetCollection().Count; i++)
            {
                // Same 1-based identity search as RemoveFromCollection; the entry at the found
                // index is replaced with imageData, and nothing happens when this instance is
                // absent.
                if (ReferenceEquals(GetCollection()[i], this))
                {
                    // if XImage is found replace on it  
                    GetCollection().Replace(i, imageData);
                    return;
                }
            }
        }

        internal static System.Drawing.Imaging.ImageFormat GetDefaultSaveFormat()
        {
            // Format used by Save(Stream) and Save(Stream, int).
            return System.Drawing.Imaging.ImageFormat.Jpeg;
        }

        /// <summary>
        /// Width of Image
        /// </summary>
        public int Width => ((INamedValueMap)sourceObject)[MessageLookup.GetString(1580725513)].GetSm().IntValue();

        /// <summary>
        /// Height of  Image
        /// </summary>
        public int Height => ((INamedValueMap)sourceObject)[MessageLookup.GetString(1580722793)].GetSm().IntValue();

        /// <summary>
        /// Name of  image in image collection
        /// </summary>
        public string Name
        {
            get
            {
                // The name is returned only when the entry is a name object; a missing or
                // differently typed entry yields null.
                if (((INamedValueMap)sourceObject)[MessageLookup.GetString(1580722739)] is INamedValue)
                {
                    return ((INamedValueMap)sourceObject)[MessageLookup.GetString(1580722739)].GetYuv().GetValue();
                }

                return null;
            }

            set
            {
                // Order matters: the entry under the current name is deleted while keeping its
                // contents, the name entry is rewritten, then this instance is added back so the
                // collection records the new name; an owning collection is required.
                GetCollection().Delete(Name, ImageDeleteAction.KeepContents);
                ((INamedValueMap)sourceObject).AddChild(MessageLookup.GetString(1580722739), (IStreamObject)new PathReference(value));
                GetCollection().Add(this);
            }
        }

        /// <summary>
        /// Method to rename image
        /// </summary>
        /// <param name="name">new image name</param>
        public void Rename(string name)
        {
            // The old name is captured before assignment because the Name setter replaces it, and
            // it's needed to match existing operators.
            string originalName = Name;
            Name = name;

            // Do operators correction
            if (GetCollection() != null &&
                GetCollection().GetResources() != null &&
                GetCollection().GetResources().GetContents() != null)
            {
                // Only the content operators of the owning collection's resources are rewritten.
                OperatorCollection operators = GetCollection().GetResources().GetContents();
                // Updates stay suppressed during the loop and are resumed in finally, so the
                // operator collection resumes even if a replacement throws.
                operators.SuppressUpdate();
                try
                {
                    // do correction of operators
                    for (int i = 1; i <= operators.Count; i++)
                    {
                        // Operators are 1-based; each Do whose Name equals the old name is
                        // replaced by a new Do built from the new Name, e.g. renaming Im1 to Im7
                        // turns every Do naming Im1 into one naming Im7.
                        if (operators[i] is DraneZo.Operators.Do &&
                            (operators[i] as DraneZo.Operators.Do).Name == originalName)
                        {
                            operators[i] = new Do(Name);
                        }
                    }
                }
                finally
                {
                    operators.ResumeUpdate();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the image is an image mask.
        /// </summary>
        public bool ImageMask
        {
            get
            {
                // A null BitsPerComponent result means not a mask; otherwise its IsMask gives the
                // answer.
                if (GetImageData().BitsPerComponent() == null)
                {
                    return false;
                }

                return GetImageData().BitsPerComponent().IsMask();
            }
        }

        /// <summary>
        /// Save image in JPEG format to stream
        /// </summary>
        /// <param name="stream">stream used to save</param>
        public void Save(Stream stream)
        {
            // JPEG at resolution 150, through the three-argument Save.
            Save(stream, GetDefaultSaveFormat());
        }

        /// <summary>
        /// Saves the image to the specified stream, using the specified format.
        /// </summary>
        /// <param name="stream">stream used to save</param>
        /// <param name="format">output format</param>
        public void Save(Stream stream, System.Drawing.Imaging.ImageFormat format)
        {
            Save(stream, format, 150);
        }

        internal Bitmap ToBitmap()
        {
            // BMP at 150; the format only matters to RenderBitmap as the PNG flag handed to the
            // renderer, which is false here.
            return RenderBitmap(System.Drawing.Imaging.ImageFormat.Bmp, 150);
        }

        internal Bitmap ToBitmap(System.Drawing.Imaging.ImageFormat format)
        {
            System.Drawing.Imaging.ImageFormat savedFormat = format;
            return RenderBitmap(savedFormat, 150);
        }

        internal System.Drawing.Image ToImage()
        {
            // The stream isn't disposed because an Image created by Image.FromStream needs its
            // stream open for the image's lifetime; rewinding makes decoding start at the first
            // byte.
            MemoryStream memoryStream = new MemoryStream();
            Save(memoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            memoryStream.Seek(0, SeekOrigin.Begin);
            return System.Drawing.Image.FromStream(memoryStream);
        }

        // Add methods for get raw image data
        public MemoryStream GetRawImageData()
        {
            // Copies the source's raw stream into a new MemoryStream rewound to 0, so the caller
            // reads its own copy.
            MemoryStream memoryStream = new MemoryStream();
            CommonHelpers.CopyStream(sourceObject.Source().GetRawStream(), memoryStream);
            memoryStream.Seek(0, SeekOrigin.Begin);
            return memoryStream;
        }

        public void AddStencilMask(Stream maskStream)
        {
            DocumentContext im = sourceObject;
            // A new stream in the image's document context that will receive the mask data.
            PdfStream smask = new LayeredContent(im);

            // TryBinarizeImage fills smask from maskStream using default compression settings.
            XImageCollection.TryBinarizeImage(maskStream, im, new XImageCollection.CompressionSettings(), smask);
            // The mask becomes a new indirect object with the document's next object number and
            // generation 0, is linked from the image dictionary under one key, and another key is
            // removed.
            IChannelState obj = PdfObjectFactory.CreateDictionaryWithParent(im, im.GetOwner().GetNextObjectNumber(), 0, (IStreamObject)smask);
            ((INamedValueMap)sourceObject).AddChild(MessageLookup.GetString(1580228765), (IStreamObject)obj);
            ((INamedValueMap)sourceObject).RemoveChild(MessageLookup.GetString(1580228758));
        }

        /// <summary>
        /// Saves the image to the specified stream, using the specified resolution.
        /// </summary>
        /// <param name="stream">stream used to save</param>
        /// <param name="resolution">output resolution</param>
        public void Save(Stream stream, int resolution)
        {
            Save(stream, GetDefaultSaveFormat(), resolution);
        }

        /// <summary>
        /// Saves the image to the specified stream in the specified format and with specified resolution.
        /// </summary>
        /// <param name="stream">stream used to save</param>
        /// <param name="format">output format</param>
        /// <param name="resolution">output resolution</param>
        public void Save(Stream stream, System.Drawing.Imaging.ImageFormat format, int resolution)
        {
            // The rendered bitmap is disposed after encoding; format both picks the encoder and,
            // for PNG, sets the renderer flag.
            using (Bitmap bitmap = RenderBitmap(format, resolution))
            {
                bitmap.Save(stream, format);
            }
        }

        internal Bitmap RenderBitmap(System.Drawing.Imaging.ImageFormat format, int resolution)
        {
            try
            {
                // A fresh renderer is built on each call, independent of the GetImageData cache.
                var image = PdfObjectFactory.CreateRenderer(sourceObject.GetAbma());
                Bitmap bmp = null;
                // The downscaler comes from the stream's context; BeginScope here is always paired
                // with EndScope in the finally block.
                ImageDownscaler mw = ImageDownscaler.FromContext(sourceObject.GetContext());
                mw.BeginScope();
                try
                {
                    ImageDownscaler.GcResult result;
                    do
                    {
                        // Reset to Done each pass so a successful render ends the loop.
                        result = ImageDownscaler.GcResult.Done;
                        try
                        {
                            // The third argument is true when format is ImageFormat.Png.
                            bmp = image.RenderPage(sourceObject.GetOwner().GetDocument(), resolution, format == System.Drawing.Imaging.ImageFormat.Png);
                        }
                        catch (Exception e)
                        {
                            // Errors other than memory errors are rethrown immediately.
                            if (!ImageDownscaler.IsMemoryError(e))
                            {
                                throw;
                            }

                            // After a memory error, garbage collection is requested; Failed
                            // rethrows, and any result other than Done repeats the render.
                            result = mw.CollectGarbage();
                            if (result == ImageDownscaler.GcResult.Failed)
                            {
                                throw;
                            }
                        }
                    } while (result != ImageDownscaler.GcResult.Done);
                }
                finally
                {
                    mw.EndScope();
                }

                return bmp;
            }
            catch (Exception)
            {
                // Every exception from the block, including rethrown memory errors, reaches the
                // caller as NotImplementedException with this fixed message.
                throw new NotImplementedException("Unknown transparent error.");
            }
        }

        /// <summary>
        /// Renders data at graphicsResolution with the same memory-retry loop as RenderBitmap and
        /// writes the result to stream as JPEG; the rendered bitmap is disposed inside the loop.
        /// </summary>
        internal void SaveRendered(Stream stream, int graphicsResolution, Stream data)
        {
            try
            {
                var image = PdfObjectFactory.CreateRenderer(sourceObject.GetAbma());
                ImageDownscaler mw = ImageDownscaler.FromContext(sourceObject.GetContext());
                mw.BeginScope();
                try
                {
                    ImageDownscaler.GcResult result;
                    do
                    {
                        result = ImageDownscaler.GcResult.Done;
                        try
                        {
                            using (Bitmap rendered = image.RenderStream(graphicsResolution, data))
                            {
                                rendered.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                            }
                        }
                        catch (Exception e)
                        {
                            if (!ImageDownscaler.IsMemoryError(e))
                            {
                                throw;
                            }

                            result = mw.CollectGarbage();
                            if (result == ImageDownscaler.GcResult.Failed)
                            {
                                throw;
                            }
                        }
                    } while (result != ImageDownscaler.GcResult.Done);
                }
                finally
                {
                    mw.EndScope();
                }
            }
            catch (Exception)
            {
                // As in RenderBitmap, every failure surfaces as NotImplementedException.
                throw new NotImplementedException("Unknown transparent error.");
            }
        }

        /// <summary>
        /// Returns whether the object refers to a stream whose subtype matches the image resource subtype.
        /// </summary>
        internal static bool IsImageResource(IStreamObject p)
        {
            // Objects that don't resolve to a stream, or whose dictionary lacks Subtype, are not
            // image resources.
            if (p.GetAbma() == null)
            {
                return false;
            }

            if (!((INamedValueMap)p.GetAbma()).ContainsKey("Subtype"))
            {
                return false;
            }

            // Plain string equality between the Subtype name and the value from MessageLookup.
            return ((INamedValueMap)p.GetAbma()).GetChild("Subtype").GetYuv().GetValue() ==
                   MessageLookup.GetString(1580461630);
        }

        private Bitmap GetGrayImage(Bitmap sourceImage)
        {
            // The bitmap round-trips through BMP in memory so SelneNo can load it.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                sourceImage.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
                memoryStream.Position = 0;
                using (var imagingImage = SelneNo.Image.Load(memoryStream))
                {
                    // SubmitDefault is applied to each image loaded through SelneNo in this class
                    // before its pixels are used.
                    XorEncodedRecord.SubmitDefault(imagingImage);
                    var image = (SelneNo.RasterCachedImage)imagingImage;
                    // Pixel data is cached first when needed, then BinarizeOtsu runs on the cached
                    // image.
                    if (!image.IsCached)
                        image.CacheData();
                    image.BinarizeOtsu();
                    // Left open because a Bitmap built from a stream needs that stream for its
                    // lifetime.
                    MemoryStream memoryImageStream = new MemoryStream();
                    image.Save(memoryImageStream);
                    memoryImageStream.Position = 0;
                    return new Bitmap(memoryImageStream);
                }
            }
        }

        private Bitmap LoadCachedBitmap()
        {
            // Renders to PNG at 150 and passes the rewound stream to the static overload, which
            // grayscales it.
            MemoryStream memoryStream = new MemoryStream();
            Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
            memoryStream.Seek(0, SeekOrigin.Begin);
            return LoadCachedBitmap(memoryStream);
        }

        internal Stream GetPngStream()
        {
            // Same PNG render as LoadCachedBitmap, but the static overload produces a packed byte
            // stream instead of a Bitmap.
            MemoryStream memoryStream = new MemoryStream();
            Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
            memoryStream.Seek(0, SeekOrigin.Begin);
            return GetPngStream(memoryStream);
        }

        internal static Bitmap LoadCachedBitmap(Stream imageStream)
        {
            // ProccessImage returns a cached, grayscaled image; it's disposed here after being
            // saved into the new stream that backs the returned Bitmap.
            using (var image = ProccessImage(imageStream))
            {
                var memoryOutStream = new MemoryStream();

                image.Save(memoryOutStream);
                memoryOutStream.Position = 0;
                return new Bitmap(memoryOutStream);
            }
        }

        private static Stream GetPngStream(Stream imageStream)
        {
            using (var image = ProccessImage(imageStream))
            {
                var memoryOutStream = new MemoryStream();
                // Output layout: width and height as 4 bytes each in BitConverter byte order, then
                // two bytes per pixel, so a 10 by 10 image gives 8 + 200 = 208 bytes.
                int[] imageData = image.LoadArgb32Pixels(new SelneNo.Rectangle(0, 0, image.Width, image.Height));
                byte[] bitmapBytes = BitConverter.GetBytes(image.Width);
                memoryOutStream.Write(bitmapBytes, 0, bitmapBytes.Length);
                bitmapBytes = BitConverter.GetBytes(image.Height);
                memoryOutStream.Write(bitmapBytes, 0, bitmapBytes.Length);
                foreach (int pix in imageData)
                {
                    // On a little-endian machine, GetBytes of an ARGB int yields blue, green, red,
                    // alpha, so pixel[3] is alpha and pixel[0] is blue; e.g. 0x80FF4010 writes
                    // 0x80 then 0x10.
                    byte[] pixel = BitConverter.GetBytes(pix);
                    memoryOutStream.WriteByte(pixel[3]);
                    memoryOutStream.WriteByte(pixel[0]);
                }
                // The stream is returned positioned after the last byte, so readers must rewind it
                // first.
                return memoryOutStream;
            }
        }

        private static SelneNo.RasterCachedImage ProccessImage(Stream imageStream)
        {
            SelneNo.Image tempImg;
            // Formats SelneNo can load are read directly; anything else is decoded with
            // System.Drawing and re-encoded as JPEG first.
            if (SelneNo.Image.CanLoad(imageStream))
            {
                tempImg = SelneNo.Image.Load(imageStream);
                XorEncodedRecord.SubmitDefault(tempImg);
            }
            else
            {
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(imageStream))
                {
                    MemoryStream memoryImageStream = new MemoryStream();
                    image.Save(memoryImageStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    memoryImageStream.Seek(0, SeekOrigin.Begin);
                    tempImg = SelneNo.Image.Load(memoryImageStream);
                    XorEncodedRecord.SubmitDefault(tempImg);
                }
            }

            // The loaded image is cast to RasterCachedImage, cached if needed and grayscaled in
            // place; the caller owns and disposes it.
            var cachedImage = (SelneNo.RasterCachedImage)tempImg;
            if (!cachedImage.IsCached)
                cachedImage.CacheData();
            cachedImage.Grayscale();

            return cachedImage;
        }

        /// <summary>
        /// Returns flag: whether the image has a pixel darker than the limit.
        /// </summary>
        internal static bool HasDarkPixels(Bitmap bitmap, byte limit)
        {
            // Only the listed formats take the byte-scanning path; every other format uses
            // GetPixel.
            System.Drawing.Imaging.PixelFormat format = bitmap.PixelFormat;
            if (format == System.Drawing.Imaging.PixelFormat.Format24bppRgb ||
                format == System.Drawing.Imaging.PixelFormat.Format32bppRgb ||
                format == System.Drawing.Imaging.PixelFormat.Format32bppPArgb ||
                format == System.Drawing.Imaging.PixelFormat.Canonical ||
                format == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                return HasDarkPixelsFast(bitmap, limit);
            }

            // Pixels are visited column by column, and one channel below limit makes a pixel dark,
            // e.g. limit 128 and color (200, 100, 250) returns true because green 100 is below
            // 128.
            for (int i = 0; i < bitmap.Width; i++)
            {
                for (int j = 0; j < bitmap.Height; j++)
                {
                    try
                    {
                        // Color of the pixel
                        System.Drawing.Color color = bitmap.GetPixel(i, j);

                        if (color.B < limit || color.G < limit || color.R < limit)
                        {
                            return true;
                        }
                    }
                    catch (Exception)
                    {
                        // Any GetPixel failure ends the scan with false.
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns flag: whether the image has a pixel darker than the limit.
        /// </summary>
        internal static bool HasDarkPixelsFast(Bitmap bitmap, byte limit)
        {
            int width = bitmap.Width, height = bitmap.Height;
            bool result = false;

            try
            {
                // format bitmap
                System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height),
                                                        System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                                        bitmap.PixelFormat);

                // bytes per pixel
                int bytesPerPixel = System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat) / 8;

                // raw data
                byte[] rawData = new byte[bitmapData.Stride * height];
                // Copies Stride * height bytes; Stride includes row padding, so each row starts at
                // y * Stride and only its first Width * bytesPerPixel bytes are read.
                System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, rawData, 0, rawData.Length);

                // for each row
                int heightInPixels = bitmapData.Height;
                int widthInBytes = bitmapData.Width * bytesPerPixel;
                // The !result test stops the row loop after the inner break finds a dark pixel.
                for (int y = 0; !result && y < heightInPixels; y++)
                {
                    int currentLine = y * bitmapData.Stride;

                    // for each pixel
                    for (int position = 0; position < widthInBytes; position += bytesPerPixel)
                    {
                        // pixel information
                        int blue = rawData[currentLine + position + 0];
                        // Bytes 0, 1 and 2 of each pixel are read as blue, green and red; any
                        // fourth byte isn't examined.
                        int green = rawData[currentLine + position + 1];
                        int red = rawData[currentLine + position + 2];
                        if (blue < limit || green < limit || red < limit)
                        {
                            result = true;
                            break;
                        }
                    }
                }

                bitmap.UnlockBits(bitmapData);
            }
            catch (Exception)
            {
                // Any exception, from LockBits or the scan, returns false.
                return false;
            }

            return result;
        }

        /// <summary>
        /// Get color type
        /// </summary>
        /// <returns>ColorType</returns>
        public ColorType GetColorType()
        {
            // Renders to PNG at 150 and disposes the bitmap once detection finishes.
            using (Bitmap bitmap = RenderBitmap(System.Drawing.Imaging.ImageFormat.Png, 150))
            {
                return DetectColorType(bitmap);
            }
        }

        /// <summary>
        /// Detecting color type common algorithm
        /// </summary>
        /// <param name="bmp">bitmap image</param>
        /// <returns>ColorType</returns>
        public static ColorType DetectColorType(Bitmap bmp)
        {
            // Indexed 1- and 8-bit bitmaps are judged by which palette entries are used, 32-bit
            // ARGB by raw bytes, and anything else pixel by pixel through GetPixel.
            ColorType result = ColorType.Undefined;
            // check pixel format
            if (bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
            {
                result = DetectColorTypeFor1bpp(bmp);
            }
            else if (bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
            {
                result = DetectColorTypeFor8bpp(bmp);
            }
            else if (bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                result = DetectColorTypeFor32bpp(bmp);
            }
            else
            {
                result = DetectColorTypeCommon(bmp);
            }

            return result;
        }

        private static ColorType DetectColorTypeCommon(Bitmap bmp)
        {
            ColorType result = ColorType.Undefined;

            // Row-major scan that stops at the first pixel that makes the merged result Rgb; an
            // empty bitmap stays Undefined.
            for (int y = 0; y < bmp.Size.Height; y++)
            {
                for (int x = 0; x < bmp.Size.Width; x++)
                {
                    // Get type for current pixel (Rgb or Gray)
                    ColorType pixelColorType = PageColorAnalyzer.GetColorTypeOf(PageColorAnalyzer.FromPixel(bmp.GetPixel(x, y)));
                    // Calc emerge of colors with priority Rgb
                    result = PageColorAnalyzer.MergeColorType(result, pixelColorType);
                    // for performance purposes, if we enough color - break check
                    if (result == ColorType.Rgb)
                    {
                        break;
                    }
                }

                // for performance purposes, if we enough color - break check
                if (result == ColorType.Rgb)
                {
                    break;
                }
            }

            return result;
        }

        private static ColorType DetectColorTypeFor1bpp(Bitmap bmp)
        {
            byte[] bmpData;
            ColorType result = ColorType.Undefined;
            bool bit1 = false;  // specifies pixel with value 0
            bool bit2 = false;  // specifies pixel with value 1

            // get raw bitmap data
            System.Drawing.Imaging.BitmapData bitmapDataBgr = LockBitmap(bmp, System.Drawing.Imaging.ImageLockMode.ReadWrite, out bmpData);

            // detect bit values of the first byte 
            bit1 = bmpData[0] != 255;
            // The first byte alone seeds both flags: 255 means no 0 bit, 0 means no 1 bit, and any
            // other value means both.
            bit2 = bmpData[0] != 0;

            // if number of pixels in width isn't divisible by 8, than last byte in rows is partially filled
            // we need set bits that are out of image to one
            int extraX = bitmapDataBgr.Width % 8;
            // Example: width 10 gives extraX 2, lastInd is the second byte of each row, and
            // fillTable[1] = 0b00111111 sets the six padding bits after the two real pixels; the
            // fill happens only when that byte's top bit is 1.
            if (extraX != 0)
            {
                byte[] fillTable = new byte[7] { 0b01111111, 0b00111111, 0b00011111, 0b00001111, 0b00000111, 0b00000011, 0b00000001 };
                for (int j = 0; j < bmp.Size.Height; j++)
                {
                    var lastInd = j * bitmapDataBgr.Stride + bmp.Size.Width / 8;
                    if (bmpData[lastInd] >> 7 != 0)
                    {
                        bmpData[lastInd] |= fillTable[extraX - 1];
                    }
                }
            }

            // Rows are scanned only while a value is still unseen, reading Width / 8 rounded up
            // bytes per row, e.g. 2 bytes for 10 pixels.
            if (!bit1 || !bit2)
            {
                var bytesInWidth = bmp.Size.Width / 8;          // number of bytes in one row
                if (bmp.Size.Width % 8 != 0)
                {
                    bytesInWidth += 1;
                }

                // Cycle for rows
                for (int j = 0; j < bmp.Size.Height; j++)
                {
                    // Stops once both bit values have been seen.
                    if (bit1 && bit2)
                    {
                        break;
                    }

                    var jStart = j * bitmapDataBgr.Stride;          // index of the first byte of current row

                    // Cycle for raw in row
                    for (int ind = 0; ind < bytesInWidth; ind++)
                    {
                        bit1 = bit1 || (bmpData[jStart] != 255);    // Bits with value 0 has been detected?
                        bit2 = bit2 || (bmpData[jStart] != 0);      // Bits with value 1 has been detected?
                        jStart += 1;
                    }
                }
            }

            // Palette entry 0 contributes when a 0 bit was seen and entry 1 when a 1 bit was seen,
            // merged through PageColorAnalyzer.
            if (bit1)
            {
                Color color = PageColorAnalyzer.FromPixel(bmp.Palette.Entries[0]);
                result = PageColorAnalyzer.MergeColorType(result, PageColorAnalyzer.GetColorTypeOf(color));
            }
            if (bit2)
            {
                Color color = PageColorAnalyzer.FromPixel(bmp.Palette.Entries[1]);
                result = PageColorAnalyzer.MergeColorType(result, PageColorAnalyzer.GetColorTypeOf(color));
            }

            // The padding edits were made only in the copied array, so the bitmap's pixels are
            // unchanged when it is unlocked.
            bmp.UnlockBits(bitmapDataBgr);

            return result;
        }

        private static ColorType DetectColorTypeFor8bpp(Bitmap bmp)
        {
            byte[] bmpData;
            // One flag per possible 8-bit palette index.
            bool[] hasIndex = new bool[256];
            ColorType result = ColorType.Undefined;

            // get raw bitmap data
            System.Drawing.Imaging.BitmapData bitmapDataBgr = LockBitmap(bmp, System.Drawing.Imaging.ImageLockMode.ReadWrite, out bmpData);

            // Cycle for rows
            for (int j = 0; j < bmp.Size.Height; j++)
            {
                // Check, all values has been detected?
                bool hasAllIndex = true;
                // Before each row, the scan stops if all 256 indices have already been seen.
                for (int i = 0; i < hasIndex.Length; i++)
                {
                    if (!hasIndex[i])
                    {
                        hasAllIndex = false;
                        break;
                    }
                }

                if (hasAllIndex)
                {
                    break;
                }

                var jStart = j * bitmapDataBgr.Stride;          // index of the first byte of current row

                // Cycle for raw in row
                for (int ind = 0; ind < bmp.Size.Width; ind++)
                {
                    // Each of the row's first Width bytes is a palette index; padding up to Stride
                    // is skipped.
                    int palleteIndex = bmpData[jStart];
                    hasIndex[palleteIndex] = true;                          // Mark, this palette index has been detected.
                    jStart += 1;
                }
            }

            bmp.UnlockBits(bitmapDataBgr);

            // Create summary color type for detected indexes
            for (int i = 0; i < hasIndex.Length; i++)
            {
                // Only palette entries actually used are classified, stopping once the merge
                // reaches Rgb.
                if (hasIndex[i])
                {
                    Color color = PageColorAnalyzer.FromPixel(bmp.Palette.Entries[i]);
                    result = PageColorAnalyzer.MergeColorType(result, PageColorAnalyzer.GetColorTypeOf(color));
                    if (result == ColorType.Rgb)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The returned BitmapData stays locked until the caller passes it to UnlockBits; bmpData
        /// is a copy of Stride * Height bytes, so writes to it don't reach the bitmap.
        /// </summary>
        private static System.Drawing.Imaging.BitmapData LockBitmap(Bitmap originBmp, System.Drawing.Imaging.ImageLockMode imageLockMode, out byte[] bmpData)
        {
            System.Drawing.Imaging.BitmapData bitmapDataBgr = originBmp.LockBits(
                new System.Drawing.Rectangle(0, 0, originBmp.Width, originBmp.Height),
                imageLockMode,
                originBmp.PixelFormat);

            // raw bitmap data
            bmpData = new byte[bitmapDataBgr.Stride * originBmp.Height];
            System.Runtime.InteropServices.Marshal.Copy(bitmapDataBgr.Scan0, bmpData, 0, bmpData.Length);

            return bitmapDataBgr;
        }

        private static ColorType DetectColorTypeFor32bpp(Bitmap bmp)
        {
            ColorType result = ColorType.Undefined;

            // Raw data bitmap
            byte[] bmpData;

            // get raw bitmap data
            System.Drawing.Imaging.BitmapData bitmapDataBgr = LockBitmap(bmp, System.Drawing.Imaging.ImageLockMode.ReadWrite, out bmpData);

            // line digits work
            for (int y = 0; y < bmp.Height; ++y)
            {
                for (int x = 0; x < bmp.Width; ++x)
                {
                    // four bytes per pixel
                    int position = y * bitmapDataBgr.Stride + x * 4;

                    // pixel information
                    int a = bmpData[position + 3];
                    // Pixels are read at 4 bytes each from the row start, e.g. x 2, y 1 with
                    // Stride 40 gives position 48.
                    int b = bmpData[position + 0];
                    int g = bmpData[position + 1];
                    int r = bmpData[position + 2];

                    Color colorA = Color.FromArgb(a, b, g, r);

                    result = PageColorAnalyzer.MergeColorType(result, PageColorAnalyzer.GetColorTypeOf(colorA));
                }

                // Checked after each full row, so the row that reaches Rgb is always finished
                // before the loop stops.
                if (result == ColorType.Rgb)
                {
                    break;
                }
            }

            bmp.UnlockBits(bitmapDataBgr);

            return result;
        }

        internal IChannelState GetImageDictionary()
        {
            // The image dictionary comes from the source object's CachedStream.
            return sourceObject.CachedStream();
        }

        /// <summary>
        /// Checks whether the object is the same as the specified image.
        /// </summary>
        public bool IsTheSameObject(XImage image)
        {
            if (sourceObject == null || image.sourceObject == null)
            {
                return false;
            }

            if (GetImageDictionary() == null || image.GetImageDictionary() == null)
            {
                return false;
            }

            // Two images match only when their dictionaries share the same owner instance and
            // object number, e.g. two wrappers over object 12 of one document match, while object
            // 12 in two documents don't.
            if (!ReferenceEquals(GetImageDictionary().GetOwner(), image.GetImageDictionary().GetOwner()))
            {
                return false;
            }

            return GetImageDictionary().GetObjectNumber() == image.GetImageDictionary().GetObjectNumber();
        }

        internal static int GetChromaDeviation(System.Drawing.Color color)
        {
            // Sum of pairwise channel differences, 0 for any gray, e.g. (200, 100, 50) gives 100 +
            // 50 + 150 = 300.
            return Math.Abs(color.R - color.G) + Math.Abs(color.G - color.B) + Math.Abs(color.B - color.R);
        }

        /// <summary>
        /// Returns the name of the XImage in the collection
        /// </summary>
        public string GetNameInCollection()
        {
            if (_owner == null)
            {
                return string.Empty;
            }
            // Without an owner the name is an empty string rather than null.
            return _owner.GetImageName(this);
        }

        /// <summary>
        /// Converts an object to a stream
        /// </summary>
        public Stream ToStream()
        {
            // Returns GetRawStream's result directly, whereas GetRawImageData copies it into a new
            // MemoryStream.
            return sourceObject.GetAbma().Source().GetRawStream();
        }

        private Metadata GetMetadata()
        {
            // Loaded once; with no Metadata entry, or one that isn't a stream, null is returned
            // and the check repeats on the next call.
            if (_metadata == null &&
                ((INamedValueMap)sourceObject).ContainsKey("Metadata") &&
                ((INamedValueMap)sourceObject)["Metadata"].GetAbma() != null)
            {
                var stream = ((INamedValueMap)sourceObject)["Metadata"].GetAbma().Source().GetDecodedStream();
                // Rewound so XmpDictionary parses from the start.
                stream.Seek(0L, SeekOrigin.Begin);
                XmpDictionary xmpPackage = new XmpDictionary(stream);
                _metadata = new Metadata(xmpPackage, GetImageDictionary());
                // The new Metadata is registered with the document metadata through the owner,
                // which must be set here.
                _owner.GetResources().GetDocumentMetadata().Register(_metadata);
            }
            return _metadata;
        }

        internal void SaveMetadata()
        {
            PdfStream metadata = null;
            if (sourceObject.GetDictionary().ContainsKey("Metadata"))
            {
                IChannelState c = sourceObject.GetDictionary().GetChild("Metadata").GetWav();
                if (c != null)
                {
                    metadata = c.GetAbma();
                    if (metadata == null)
                    {
                        // A Metadata entry that resolves to an object without a stream is
                        // registered with the owner, and a new stream is then created below.
                        GetImageDictionary().GetOwner().Register(c);
                    }
                }
            }
            MemoryStream data = new MemoryStream();
            // Requires _metadata to be set, i.e. Metadata read first; the XMP is serialized into
            // memory.
            _metadata.GetXmp().SaveSchema(data, 0);
            if (metadata == null)
            {
                // With no existing stream, a new one is created from the bytes with kind None.
                metadata = PdfObjectFactory.CreateStreamFromBytesWithSave((DocumentContext)GetImageDictionary(), ObjectKind3.None, data.ToArray(), true);
            }
            else
            {
                IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.None);
                ObjectFactory8.Create(ObjectKind3.None);
                INamedValueMap parameters = new DictionaryNode((DocumentContext)metadata);
                // An existing stream has its content refreshed from data, with a filter of kind
                // None and a new parameter dictionary.
                metadata.Source().Refresh(filter, parameters, data);
            }
            // The dictionary entry is then pointed at the stream, which is marked with Type
            // Metadata and Subtype XML.
            GetImageDictionary().GetDictionary().SetChild("Metadata", (IStreamObject)metadata.GetPdfValue());
            ((INamedValueMap)metadata).AddChild("Type", (IStreamObject)new PathReference("Metadata"));
            ((INamedValueMap)metadata).AddChild("Subtype", (IStreamObject)new PathReference("XML"));
        }

        /// <summary>
        /// Returns a list of alternative texts associated with the object.
        /// </summary>
        public List<string> GetAlternativeText(Page page)
        {
            var objDicList = GetImageCosDictionaries(page);

            List<string> alternativeList = new List<string>();
            if (objDicList != null)
            {
                if (objDicList.Count > 0)
                {
                    foreach (var objDic in objDicList)
                    {
                        // Only structure items whose S entry prints as Figure count; their text
                        // under the lookup key is added when non-empty, and repeated texts aren't
                        // merged.
                        if (objDic.ContainsKey("S") && objDic.GetChild("S").ToString() == "Figure")
                        {
                            if (objDic.ContainsKey(MessageLookup.GetString(1580722983)))
                            {
                                string altText = objDic.GetChild(MessageLookup.GetString(1580722983)).ToString();
                                if (!string.IsNullOrEmpty(altText))
                                    alternativeList.Add(altText);
                            }
                        }
                    }
                }
            }

            // Empty when the image has no structure items or none qualify.
            return alternativeList;
        }

        /// <summary>
        /// Gets the structure dictionaries that correspond to this image by the marked-content identifiers of its Do operators.
        /// </summary>
        private List<INamedValueMap> GetImageCosDictionaries(Page page)
        {
            var collection = GetCollection();
            var linkList = new List<INamedValueMap>();
            if (collection != null)
            {
                // The collection's name for this image yields the page's MCIDs for it, and each
                // MCID is resolved through the catalog's parent tree.
                var imageName = collection.GetImageName(this);
                var mcidList = LogicalStructureHelpers.GetPageMcids(page, imageName);
                var parentTree = page.PageDictionary.GetCatalog().GetStructParents();
                if (mcidList.Count > 0)
                {
                    if (parentTree != null)
                    {
                        foreach (var mcid in mcidList)
                        {
                            var objDic = LogicalStructureHelpers.GetStructureItem(page.OwnerDocument, parentTree, mcid);
                            if (objDic != null)
                            {
                                linkList.Add(objDic);
                            }
                        }
                    }
                }
            }
            // Empty when there's no collection, no MCID, or no parent tree; MCIDs that don't
            // resolve are left out.
            return linkList;
        }

        /// <summary>
        /// sets alternative text for figure
        /// </summary>
        public bool TrySetAlternativeText(string alternativeText, Page page)
        {
            var collection = GetCollection();
            var parentTree = page.PageDictionary.GetCatalog().GetStructParents();
            if (collection != null)
            {
                var imageName = collection.GetImageName(this);
                var mcidList = LogicalStructureHelpers.GetPageMcids(page, imageName);
                // The text is wrapped as a Unicode text object, which is stored directly only when
                // a single MCID resolves to an existing structure item.
                ITextCursor smth = new EncodedText2((DocumentContext)GetImageDictionary(), alternativeText, ImageFormat2.UnicodeText);
                int mcid;

                // Zero MCIDs: mark the image and add a figure; one MCID: update the item or add a
                // figure for it; more than one: return false without changes.
                switch (mcidList.Count)
                {
                    case 0:
                        StructTreeRootElement structTreeRoot = page.OwnerDocument.TaggedContent.StructTreeRootElement;
                        // Example: a highest MCID of 4 in the page contents and 6 in this page's
                        // structure elements gives a new MCID of 7.
                        mcid = Math.Max(LogicalStructureHelpers.GetMaxMcid(page.Contents), LogicalStructureHelpers.GetMaxMcid(structTreeRoot.GetChildElements(), page.PageDictionary.GetObjectNumber())) + 1;

                        // Only the first Do whose name matches is marked; the loop ends after it.
                        for (int i = 0; i < page.Contents.GetOperatorList2().Count; i++)
                        {
                            var o = page.Contents.GetOperatorList2()[i] as Do;
                            if (o != null && o.Name == imageName)
                            {
                                Dictionary<string, PdfValue> properties = new Dictionary<string, PdfValue>();
                                // BDC goes in at i + 1 and EMC at i + 3 after the BDC insert, e.g.
                                // a Do at index 5 gives BDC at 6 and EMC at 8; the contents are
                                // then marked dirty.
                                properties.Add("MCID", new PdfValue(mcid));

                                ((BaseOperatorCollection)page.Contents).Insert(i + 1, new BDC("metadata", new PdfValue(properties)));
                                ((BaseOperatorCollection)page.Contents).Insert(i + 3, new EMC());
                                page.Contents.SetDirty(true);
                                break;
                            }
                        }
                        // If no matching operator is found, the figure is still added with the new
                        // MCID.
                        break;

                    case 1:
                        // An existing structure item gets the text and the method returns true; if
                        // none resolves, the existing MCID is reused for a new figure.
                        var objDic = LogicalStructureHelpers.GetStructureItem(page.OwnerDocument, parentTree, mcidList[0]);
                        if (objDic != null)
                        {
                            objDic.AddChild(MessageLookup.GetString(1580722983), (IStreamObject)smth);
                            return true;
                        }
                        else
                        {
                            mcid = mcidList[0];
                        }
                        break;
                    default:
                        return false;
                }

                LogicalStructureHelpers.AddFigure(alternativeText, page, mcid);

                return true;
            }
            // Without an owning collection nothing is changed and false is returned.
            return false;
        }

        /// <summary>
        /// Gets the metadata of the image.
        /// </summary>
        public Metadata Metadata
        {
            // Loaded lazily through GetMetadata; null if the image has no Metadata stream.
            get { return GetMetadata(); }
        }
    }
}
