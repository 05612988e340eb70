/*
 * Wraps one image object of a document and exposes its size, name, filter, raw data, rendering,
 * color classification, metadata and alternative text. Rendering goes through RenderBitmap, which
 * builds an image node from the object's attributes and retries failed renders through a
 * BitmapFactory. Save, ToJpegImage, the grayscale and binarized conversions and GetColorType all
 * start from that path. Color classification dispatches on the bitmap's pixel format and folds
 * per-pixel or per-palette color types through ColorConverter.Combine. The decoded image node and
 * the metadata are cached in fields on first use, and CommitImageData needs Metadata to have been
 * read before it is called. Renaming rewrites Do operators in the owner's contents, and
 * alternative-text edits add marked content to page contents through the owning collection.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo
{
    /// <summary>
    /// An instance built with the single-argument constructor has no owning collection. Only
    /// GetNameInCollection, Rename's operator step and the alt-text methods check for that. Name's
    /// setter and GetMetadata reach the collection without a null check.
    /// </summary>
    public sealed class XImage
    {
        private readonly XImageCollection collection;
        /// <summary>
        /// Cache filled by GetDecodedImage. RenderBitmap and WriteRenderedImage do not use it and
        /// build their own node on every call.
        /// </summary>
        private IStyleNode decodedImage;
        internal IStyleSource2 imageObject;
        /// <summary>
        /// Built on the first read by GetMetadata and written back by CommitImageData, which needs
        /// it to be non-null.
        /// </summary>
        private Metadata metadata;

        internal XImage(IStyleSource2 imageObject, XImageCollection collection)
        {
            this.imageObject = imageObject;
            this.collection = collection;
        }

        /// <summary>
        /// Leaves collection null, so GetNameInCollection returns an empty string and GetMetadata
        /// cannot register metadata with a document.
        /// </summary>
        internal XImage(IStyleSource2 imageObject)
        {
            this.imageObject = imageObject;
        }

        /// <summary>
        /// Any one of the three checks on the decoded node is enough. A node that cannot be created
        /// counts as no transparency.
        /// </summary>
        public bool ContainsTransparency
        {
            get
            {
                IStyleNode image = GetDecodedImage();
                if (image == null)
                {
                    return false;
                }
                return image.GetPosition() != null || image.HasChildren() || image.GetMaskEntry() != null;
            }
        }

        /// <summary>
        /// Creates the node once and reuses it afterwards. When creation yields null, nothing is
        /// cached and the next call tries again.
        /// </summary>
        internal IStyleNode GetDecodedImage()
        {
            if (decodedImage == null)
            {
                decodedImage = PdfObjectFactory.CreateImageNode(imageObject.GetAttributes());
            }
            return decodedImage;
        }

        /// <summary>
        /// Makes only the first of the three checks that ContainsTransparency makes, so it can be
        /// false where ContainsTransparency is true.
        /// </summary>
        internal bool HasSoftMaskData()
        {
            IStyleNode image = GetDecodedImage();
            if (image == null)
            {
                return false;
            }
            return image.GetPosition() != null;
        }

        internal XImageCollection GetOwningCollection()
        {
            return collection;
        }

        /// <summary>
        /// Each read renders the image again at 150 as PNG and converts it to grayscale through
        /// ToPngBitmap. Nothing is cached between reads.
        /// </summary>
        public DraneZo.Drawing.PdfImage Grayscaled
        {
            get
            {
                return new DraneZo.Drawing.PdfImage(ToPngBitmap());
            }
        }

        /// <summary>
        /// Renders to JPEG, copies the result into a Bitmap and binarizes that copy. Both
        /// intermediates are disposed, and only the bitmap returned by ApplyOtsuBinarization
        /// survives.
        /// </summary>
        internal System.Drawing.Image ToBinarizedImage()
        {
            using (System.Drawing.Image image = ToJpegImage())
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(image))
            {
                return ApplyOtsuBinarization(bitmap);
            }
        }

        /// <summary>
        /// Reads the entry under one key of the image resource's dictionary. When IsDeleted()
        /// reports true, the entry is read as an array and only its first item's name counts;
        /// otherwise the entry's own name is used. The name is then matched against four fixed
        /// strings. A missing key, an empty array or an unmatched name all fall through to Jpeg, so
        /// a Jpeg result does not prove that one of the strings matched.
        /// </summary>
        public ImageFilterType FilterType
        {
            get
            {
                string filterName = string.Empty;
                IObjectDictionary dictionary = GetImageResource().GetCollection();
                if (dictionary.ContainsKey(StringTable2.GetString2(-1499780022)))
                {
                    if (dictionary[StringTable2.GetString2(-1499780022)].IsDeleted())
                    {
                        PdfArray filters = dictionary[StringTable2.GetString2(-1499780022)].GetRange();
                        if (filters != null && filters.GetCount() > 0)
                        {
                            filterName = filters[0].GetChildren2().GetName2();
                        }
                    }
                    else
                    {
                        filterName = dictionary[StringTable2.GetString2(-1499780022)].GetChildren2().GetName2();
                    }
                }
                if (filterName == StringTable2.GetString2(-1499787840))
                {
                    return ImageFilterType.Jpeg;
                }
                if (filterName == StringTable2.GetString2(-1500129005))
                {
                    return ImageFilterType.Jpeg2000;
                }
                if (filterName == StringTable2.GetString2(-1499787771))
                {
                    return ImageFilterType.Flate;
                }
                if (filterName == StringTable2.GetString2(-1499787811))
                {
                    return ImageFilterType.CCITTFax;
                }
                return ImageFilterType.Jpeg;
            }
        }

        /// <summary>
        /// A single-name entry gives a one-element array. For an array entry, array items that are
        /// names are collected and other items are skipped. An absent key, or an entry that is
        /// neither, gives an empty array.
        /// </summary>
        internal string[] GetFilterNames()
        {
            IObjectDictionary dictionary = imageObject.GetStream().GetOwner().GetCollection();
            if (dictionary.ContainsKey(StringTable2.GetString2(-1499779776)))
            {
                IDocumentNode2 filter = dictionary[StringTable2.GetString2(-1499779776)];
                INamedValue filterName = filter.GetChildren2();
                if (filterName != null)
                {
                    return new string[] { filterName.GetName2() };
                }
                PdfArray filters = filter.GetRange();
                if (filters != null)
                {
                    List<string> names = new List<string>();
                    foreach (IDocumentNode2 item in filters)
                    {
                        INamedValue itemName = item.GetChildren2();
                        if (itemName != null)
                        {
                            names.Add(itemName.GetName2());
                        }
                    }
                    return names.ToArray();
                }
            }
            return Array.Empty<string>();
        }

        /// <summary>
        /// The collection is 1-based and compared by reference. Only the first match is deleted,
        /// and the loop returns at once, so Count shrinking after Delete never affects it. If the
        /// image is not in the collection, nothing happens.
        /// </summary>
        internal void RemoveFromCollection()
        {
            for (int i = 1; i <= GetOwningCollection().Count; i++)
            {
                if (GetOwningCollection()[i] == this)
                {
                    GetOwningCollection().Delete(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Uses the same 1-based reference search as RemoveFromCollection and passes the stream to
        /// Replace for the first match only.
        /// </summary>
        internal void ReplaceInCollection(Stream stream)
        {
            for (int i = 1; i <= GetOwningCollection().Count; i++)
            {
                if (GetOwningCollection()[i] == this)
                {
                    GetOwningCollection().Replace(i, stream);
                    return;
                }
            }
        }

        internal static DraneZo.Drawing.ImageFormat GetDefaultFormat()
        {
            return DraneZo.Drawing.ImageFormat.Jpeg;
        }

        /// <summary>
        /// Casts the image object to IObjectDictionary and converts the number under a looked-up
        /// key to int. An object that is not a dictionary fails the cast with InvalidCastException.
        /// </summary>
        public int Width
        {
            get
            {
                return ((IObjectDictionary)imageObject)[StringTable2.GetString2(-1499676771)].GetNumber().ToInt32();
            }
        }

        /// <summary>
        /// Same lookup and cast as Width, under its own key.
        /// </summary>
        public int Height
        {
            get
            {
                return ((IObjectDictionary)imageObject)[StringTable2.GetString2(-1499684611)].GetNumber().ToInt32();
            }
        }

        public string Name
        {
            get
            {
                // Returns null when the entry under the key is not an INamedValue.
                if (((IObjectDictionary)imageObject)[StringTable2.GetString2(-1499684697)] is INamedValue)
                {
                    return ((IObjectDictionary)imageObject)[StringTable2.GetString2(-1499684697)].GetChildren2().GetName2();
                }
                return null;
            }
            set
            {
                // Deletes the entry under the old name while keeping its contents, stores the new
                // name, then adds this same instance back. This requires an owning collection,
                // because nothing here checks it for null.
                XImageCollection images = GetOwningCollection();
                images.Delete(Name, ImageDeleteAction.KeepContents);
                ((IObjectDictionary)imageObject).SetValue(StringTable2.GetString2(-1499684697), (IDocumentNode2)new PdfName(value));
                GetOwningCollection().Add(this);
            }
        }

        public void Rename(string name)
        {
            // The old name must be captured before the setter runs, because afterwards Name
            // returns the new value while the Do operators still carry the old one.
            string oldName = Name;
            Name = name;
            if (GetOwningCollection() != null)
            {
                if (GetOwningCollection().GetOwner() != null && GetOwningCollection().GetOwner().GetContents() != null)
                {
                    OperatorCollection operators = GetOwningCollection().GetOwner().GetContents();
                    // Updates are suppressed while operators are replaced one at a time. They are
                    // resumed in finally, so a failure partway through still resumes them.
                    operators.SuppressUpdate();
                    try
                    {
                        // Operators are 1-based, and every Do that drew the old name is replaced.
                        // For example, two such Do operators at positions 3 and 9 both become Do
                        // with the new name.
                        for (int i = 1; i <= operators.Count; i++)
                        {
                            Operator op = operators[i];
                            if (op is DraneZo.Operators.Do && (op as DraneZo.Operators.Do).Name == oldName)
                            {
                                operators[i] = new DraneZo.Operators.Do(Name);
                            }
                        }
                    }
                    finally
                    {
                        operators.ResumeUpdate();
                    }
                }
            }
        }

        public bool ImageMask
        {
            get
            {
                // A missing value on the decoded node reads as false.
                if (GetDecodedImage().GetFontStyle() == null)
                {
                    return false;
                }
                return GetDecodedImage().GetFontStyle().ToBoolean();
            }
        }

        /// <summary>
        /// The defaults are JPEG from GetDefaultFormat and 150 for resolution. Every Save overload
        /// ends in the three-argument one, which renders through RenderBitmap.
        /// </summary>
        public void Save(Stream stream)
        {
            Save(stream, GetDefaultFormat());
        }

        public void Save(Stream stream, DraneZo.Drawing.ImageFormat format)
        {
            Save(stream, format, 150);
        }

        /// <summary>
        /// Both ToBitmap overloads render at 150. The caller owns and must dispose the returned
        /// bitmap.
        /// </summary>
        internal System.Drawing.Bitmap ToBitmap()
        {
            return RenderBitmap(DraneZo.Drawing.ImageFormat.Bmp, 150);
        }

        internal System.Drawing.Bitmap ToBitmap(DraneZo.Drawing.ImageFormat format)
        {
            return RenderBitmap(format, 150);
        }

        internal System.Drawing.Image ToJpegImage()
        {
            // The MemoryStream is left open because Image.FromStream needs its stream for the
            // image's lifetime. It is rewound so decoding starts at the first byte.
            MemoryStream stream = new MemoryStream();
            Save(stream, DraneZo.Drawing.ImageFormat.Jpeg);
            stream.Seek(0L, SeekOrigin.Begin);
            return System.Drawing.Image.FromStream(stream);
        }

        public MemoryStream GetRawImageData()
        {
            // Copies the decoded data into a new, rewound MemoryStream that the caller owns.
            // ToStream, by contrast, returns GetDecodedData's result as it is, reached through
            // GetAttributes().
            MemoryStream data = new MemoryStream();
            DoubleComparer.CopyStream(imageObject.GetStream().GetDecodedData(), data);
            data.Seek(0L, SeekOrigin.Begin);
            return data;
        }

        /// <summary>
        /// Loads the mask stream into a new writer object with default ImageLoadOptions. It wraps
        /// that object as a stream object numbered by the parent's GetNextObjectNumber and stores
        /// it under one key of the image dictionary. It then removes another key, so the image
        /// keeps only the new entry of the two.
        /// </summary>
        public void AddStencilMask(Stream maskStream)
        {
            IDocumentNode document = imageObject;
            IStyleSource2 maskObject = new PdfObjectWriter(document);
            XImageCollection.LoadImageData(maskStream, document, new XImageCollection.ImageLoadOptions(), maskObject);
            IDrawingContext mask = PdfObjectFactory.CreateStreamObject(document, document.GetParent().GetNextObjectNumber(), 0, (IDocumentNode2)maskObject);
            ((IObjectDictionary)imageObject).SetValue(StringTable2.GetString2(-1499770508), (IDocumentNode2)mask);
            ((IObjectDictionary)imageObject).RemoveKey(StringTable2.GetString2(-1499770527));
        }

        public void Save(Stream stream, int resolution)
        {
            Save(stream, GetDefaultFormat(), resolution);
        }

        public void Save(Stream stream, DraneZo.Drawing.ImageFormat format, int resolution)
        {
            // The bitmap is disposed right after encoding. The System.Drawing format comes from
            // DoubleComparer.ToSystemImageFormat.
            using (System.Drawing.Bitmap bitmap = RenderBitmap(format, resolution))
            {
                bitmap.Save(stream, DoubleComparer.ToSystemImageFormat(format));
            }
        }

        /// <summary>
        /// Builds a fresh image node on each call and renders it against the parent's resources,
        /// passing true as the third argument only for PNG. A retryable exception asks the factory
        /// for another attempt and repeats the render; a non-retryable exception or a Failed result
        /// rethrows. Begin and End bracket the whole loop, and End runs even on failure. Any
        /// exception leaving the method is replaced by a NotImplementedException with a
        /// string-table message, so callers never see the original exception type.
        /// </summary>
        internal System.Drawing.Bitmap RenderBitmap(DraneZo.Drawing.ImageFormat format, int resolution)
        {
            try
            {
                IStyleNode image = PdfObjectFactory.CreateImageNode(imageObject.GetAttributes());
                System.Drawing.Bitmap bitmap = null;
                BitmapFactory factory = BitmapFactory.Create(imageObject.GetSettings());
                factory.Begin();
                try
                {
                    BitmapFactory.RetryResult result;
                    do
                    {
                        // Reset on each pass so that a successful render ends the loop. Only a
                        // retry result other than Completed makes it loop again.
                        result = BitmapFactory.RetryResult.Completed;
                        try
                        {
                            bitmap = image.Render(imageObject.GetParent().GetResources(), resolution, format == DraneZo.Drawing.ImageFormat.Png);
                        }
                        catch (Exception ex)
                        {
                            if (!BitmapFactory.IsRetryable(ex))
                            {
                                throw;
                            }
                            result = factory.NextAttempt();
                            if (result == BitmapFactory.RetryResult.Failed)
                            {
                                throw;
                            }
                        }
                    }
                    while (result != BitmapFactory.RetryResult.Completed);
                }
                finally
                {
                    factory.End();
                }
                return bitmap;
            }
            catch (Exception)
            {
                throw new NotImplementedException(StringTable2.GetString2(-1500391726));
            }
        }

        /// <summary>
        /// Uses the same retry, Begin/End bracketing and exception replacement as RenderBitmap. It
        /// renders through RenderToImage with the mask stream and writes JPEG straight to output at
        /// the caller's resolution, with no default.
        /// </summary>
        internal void WriteRenderedImage(Stream output, int resolution, Stream maskStream)
        {
            try
            {
                IStyleNode image = PdfObjectFactory.CreateImageNode(imageObject.GetAttributes());
                BitmapFactory factory = BitmapFactory.Create(imageObject.GetSettings());
                factory.Begin();
                try
                {
                    BitmapFactory.RetryResult result;
                    do
                    {
                        result = BitmapFactory.RetryResult.Completed;
                        try
                        {
                            using (System.Drawing.Bitmap rendered = image.RenderToImage(resolution, maskStream))
                            {
                                rendered.Save(output, DoubleComparer.ToSystemImageFormat(DraneZo.Drawing.ImageFormat.Jpeg));
                            }
                        }
                        catch (Exception ex)
                        {
                            if (!BitmapFactory.IsRetryable(ex))
                            {
                                throw;
                            }
                            result = factory.NextAttempt();
                            if (result == BitmapFactory.RetryResult.Failed)
                            {
                                throw;
                            }
                        }
                    }
                    while (result != BitmapFactory.RetryResult.Completed);
                }
                finally
                {
                    factory.End();
                }
            }
            catch (Exception)
            {
                throw new NotImplementedException(StringTable2.GetString2(-1500391726));
            }
        }

        /// <summary>
        /// Returns false when the node has no attributes or lacks the key. Otherwise it returns
        /// true only when the name under that key equals one fixed string. The attributes must be
        /// an IObjectDictionary, or the cast throws.
        /// </summary>
        internal static bool IsImageObject(IDocumentNode2 node)
        {
            if (node.GetAttributes() == null)
            {
                return false;
            }
            if (!((IObjectDictionary)node.GetAttributes()).ContainsKey(StringTable2.GetString2(-1499769950)))
            {
                return false;
            }
            return ((IObjectDictionary)node.GetAttributes()).GetValue(StringTable2.GetString2(-1499769950)).GetChildren2().GetName2() == StringTable2.GetString2(-1499944493);
        }

        private System.Drawing.Bitmap ApplyOtsuBinarization(System.Drawing.Bitmap bitmap)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                // The image goes through BMP because SelneNo loads from a stream. The cast
                // assumes the loaded image is a cached raster and throws otherwise.
                bitmap.Save(buffer, DoubleComparer.ToSystemImageFormat(DraneZo.Drawing.ImageFormat.Bmp));
                buffer.Position = 0L;
                using (SelneNo.Image image = SelneNo.Image.Load(buffer))
                {
                    // Normalize runs before the cast, in the same order LoadGrayscaleImage uses,
                    // and the pixel data is cached before BinarizeOtsu when it is not already.
                    ImageCleanup.Normalize(image);
                    SelneNo.RasterCachedImage raster = (SelneNo.RasterCachedImage)image;
                    if (!raster.IsCached)
                    {
                        raster.CacheData();
                    }
                    raster.BinarizeOtsu();
                    // This stream is not disposed because a Bitmap built from a stream needs that
                    // stream open for the bitmap's lifetime.
                    MemoryStream output = new MemoryStream();
                    raster.Save(output);
                    output.Position = 0L;
                    return new System.Drawing.Bitmap(output);
                }
            }
        }

        /// <summary>
        /// Renders PNG at 150 and passes the rewound stream to the static overload for grayscale
        /// conversion.
        /// </summary>
        private System.Drawing.Bitmap ToPngBitmap()
        {
            MemoryStream stream = new MemoryStream();
            Save(stream, DraneZo.Drawing.ImageFormat.Png);
            stream.Seek(0L, SeekOrigin.Begin);
            return ToPngBitmap(stream);
        }

        /// <summary>
        /// Same render as ToPngBitmap, after which the static ToPngStream packs the grayscale
        /// pixels.
        /// </summary>
        internal Stream ToPngStream()
        {
            MemoryStream stream = new MemoryStream();
            Save(stream, DraneZo.Drawing.ImageFormat.Png);
            stream.Seek(0L, SeekOrigin.Begin);
            return ToPngStream(stream);
        }

        /// <summary>
        /// The SelneNo image is disposed once it has been saved. The returned bitmap reads from an
        /// undisposed MemoryStream, which System.Drawing needs to stay open.
        /// </summary>
        internal static System.Drawing.Bitmap ToPngBitmap(Stream stream)
        {
            using (SelneNo.RasterCachedImage image = LoadGrayscaleImage(stream))
            {
                MemoryStream output = new MemoryStream();
                image.Save(output);
                output.Position = 0L;
                return new System.Drawing.Bitmap(output);
            }
        }

        /// <summary>
        /// Output layout: width and height as 4-byte BitConverter integers, then two bytes per
        /// pixel. For each ARGB32 value, index 3 and then index 0 of BitConverter's byte array are
        /// written; on little-endian hosts these are the alpha and the lowest, blue, channel. A 2x1
        /// image gives 8 header bytes plus 4 pixel bytes, 12 in all. The stream is returned without
        /// seeking back.
        /// </summary>
        private static Stream ToPngStream(Stream stream)
        {
            using (SelneNo.RasterCachedImage image = LoadGrayscaleImage(stream))
            {
                MemoryStream output = new MemoryStream();
                int[] pixels = image.LoadArgb32Pixels(new SelneNo.Rectangle(0, 0, image.Width, image.Height));
                byte[] width = BitConverter.GetBytes(image.Width);
                output.Write(width, 0, width.Length);
                byte[] height = BitConverter.GetBytes(image.Height);
                output.Write(height, 0, height.Length);
                for (int i = 0; i < pixels.Length; i++)
                {
                    byte[] pixel = BitConverter.GetBytes(pixels[i]);
                    output.WriteByte(pixel[3]);
                    output.WriteByte(pixel[0]);
                }
                return output;
            }
        }

        /// <summary>
        /// Formats SelneNo cannot load are first decoded by System.Drawing and re-encoded as
        /// JPEG. The caller owns and must dispose the returned image.
        /// </summary>
        private static SelneNo.RasterCachedImage LoadGrayscaleImage(Stream stream)
        {
            SelneNo.Image image;
            // CanLoad picks the path, and in both paths Normalize runs before the cast. The cast
            // throws InvalidCastException when the loaded image is not a RasterCachedImage. Data
            // is cached before Grayscale runs.
            if (SelneNo.Image.CanLoad(stream))
            {
                image = SelneNo.Image.Load(stream);
                ImageCleanup.Normalize(image);
            }
            else
            {
                using (System.Drawing.Image source = System.Drawing.Image.FromStream(stream))
                {
                    MemoryStream jpeg = new MemoryStream();
                    source.Save(jpeg, DoubleComparer.ToSystemImageFormat(DraneZo.Drawing.ImageFormat.Jpeg));
                    jpeg.Seek(0L, SeekOrigin.Begin);
                    image = SelneNo.Image.Load(jpeg);
                    ImageCleanup.Normalize(image);
                }
            }
            SelneNo.RasterCachedImage raster = (SelneNo.RasterCachedImage)image;
            if (!raster.IsCached)
            {
                raster.CacheData();
            }
            raster.Grayscale();
            return raster;
        }

        /// <summary>
        /// Five 24- and 32-bit formats go to the LockBits scan, and every other format is scanned
        /// with GetPixel, column by column. A pixel counts when any of its three color channels is
        /// below the threshold. For example, with threshold 128, (200, 100, 220) matches on 100,
        /// but (128, 128, 128) does not, because the test is strict. Any GetPixel exception ends
        /// the scan with false.
        /// </summary>
        internal static bool HasPixelBelowThreshold(System.Drawing.Bitmap bitmap, byte threshold)
        {
            switch (bitmap.PixelFormat)
            {
                case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
                case System.Drawing.Imaging.PixelFormat.Format32bppPArgb:
                case System.Drawing.Imaging.PixelFormat.Canonical:
                case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                    return HasDarkPixelsLocked(bitmap, threshold);
            }
            for (int x = 0; x < bitmap.Width; x++)
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    try
                    {
                        System.Drawing.Color color = bitmap.GetPixel(x, y);
                        if (color.B < threshold || color.G < threshold || color.R < threshold)
                        {
                            return true;
                        }
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Copies the locked rows into a managed buffer and tests the first three bytes of each
        /// pixel. It steps bytesPerPixel through each row's used bytes, so stride padding is
        /// skipped. For a 24bpp row of width 10, rowBytes is 30 and x takes 0, 3, …, 27. The scan
        /// stops after the first match, and any exception returns false.
        /// </summary>
        internal static bool HasDarkPixelsLocked(System.Drawing.Bitmap bitmap, byte threshold)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;
            bool found = false;
            try
            {
                System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.ReadWrite, bitmap.PixelFormat);
                int bytesPerPixel = System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat) / 8;
                byte[] buffer = new byte[data.Stride * height];
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, buffer, 0, buffer.Length);
                int rows = data.Height;
                int rowBytes = data.Width * bytesPerPixel;
                for (int y = 0; !found && y < rows; y++)
                {
                    int offset = y * data.Stride;
                    for (int x = 0; x < rowBytes; x += bytesPerPixel)
                    {
                        if (buffer[offset + x] < threshold || buffer[offset + x + 1] < threshold || buffer[offset + x + 2] < threshold)
                        {
                            found = true;
                            break;
                        }
                    }
                }
                bitmap.UnlockBits(data);
            }
            catch (Exception)
            {
                return false;
            }
            return found;
        }

        /// <summary>
        /// Renders at 150 as PNG and classifies that rendering. The bitmap is disposed after
        /// DetectColorType returns.
        /// </summary>
        public ColorType GetColorType()
        {
            using (System.Drawing.Bitmap bitmap = RenderBitmap(DraneZo.Drawing.ImageFormat.Png, 150))
            {
                return DetectColorType(new DraneZo.Drawing.PdfImage(bitmap));
            }
        }

        /// <summary>
        /// Picks a strategy by pixel format: palette-usage scans for 1-bit and 8-bit indexed
        /// bitmaps, a raw byte scan for 32bpp ARGB, and GetPixel for every other format. Undefined
        /// is the seed that each strategy folds into with ColorConverter.Combine.
        /// </summary>
        public static ColorType DetectColorType(DraneZo.Drawing.PdfImage bmpImage)
        {
            System.Drawing.Bitmap bitmap = bmpImage.GetBitmap();
            ColorType colorType = ColorType.Undefined;
            if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
            {
                colorType = DetectMonochromeColorType(bitmap);
            }
            else if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
            {
                colorType = DetectIndexedColorType(bitmap);
            }
            else if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                colorType = DetectArgbColorType(bitmap);
            }
            else
            {
                colorType = DetectColorTypeByPixels(bitmap);
            }
            return colorType;
        }

        /// <summary>
        /// Folds each pixel's type into the running result, row by row, and stops as soon as the
        /// result becomes Rgb. Both breaks are needed to leave the inner and the outer loop.
        /// </summary>
        private static ColorType DetectColorTypeByPixels(System.Drawing.Bitmap bitmap)
        {
            ColorType colorType = ColorType.Undefined;
            for (int y = 0; y < bitmap.Size.Height; y++)
            {
                for (int x = 0; x < bitmap.Size.Width; x++)
                {
                    ColorType pixelType = ColorConverter.GetColorType(ColorConverter.FromSystemColor(bitmap.GetPixel(x, y)));
                    colorType = ColorConverter.Combine(colorType, pixelType);
                    if (colorType == ColorType.Rgb)
                    {
                        break;
                    }
                }
                if (colorType == ColorType.Rgb)
                {
                    break;
                }
            }
            return colorType;
        }

        /// <summary>
        /// Works out which of the two palette entries the pixels use. A byte that is not all ones
        /// means entry 0 is used, and a byte that is not all zeros means entry 1 is used. It then
        /// combines the color types of the used entries.
        /// </summary>
        private static ColorType DetectMonochromeColorType(System.Drawing.Bitmap bitmap)
        {
            byte[] buffer;
            ColorType colorType = ColorType.Undefined;
            System.Drawing.Imaging.BitmapData data = LockBitmapData(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite, out buffer);
            // Seeded from the first byte of the buffer before any padding bits are masked.
            bool usesFirstEntry = buffer[0] != 255;
            bool usesSecondEntry = buffer[0] != 0;
            int padding = data.Width % 8;
            if (padding != 0)
            {
                // When a row's last byte has its top bit set, the unused trailing bits in that
                // byte are forced to 1 so they are not counted as uses of entry 0. For example,
                // width 10 gives padding 2 and lastByte 1, and mask 63 sets the 6 low bits. Only
                // the copied buffer is changed, not the bitmap.
                byte[] paddingMasks = new byte[] { 127, 63, 31, 15, 7, 3, 1 };
                for (int y = 0; y < bitmap.Size.Height; y++)
                {
                    int lastByte = y * data.Stride + bitmap.Size.Width / 8;
                    if (buffer[lastByte] >> 7 != 0)
                    {
                        buffer[lastByte] = (byte)(buffer[lastByte] | paddingMasks[padding - 1]);
                    }
                }
            }
            // The row scan is skipped when the first byte already shows both entries, and it stops
            // at the start of a row once both are found. rowBytes rounds up, so width 10 gives 2
            // bytes per row.
            if (!(usesFirstEntry & usesSecondEntry))
            {
                int rowBytes = bitmap.Size.Width / 8;
                if (bitmap.Size.Width % 8 != 0)
                {
                    rowBytes++;
                }
                for (int y = 0; y < bitmap.Size.Height; y++)
                {
                    if (usesFirstEntry & usesSecondEntry)
                    {
                        break;
                    }
                    int offset = y * data.Stride;
                    for (int i = 0; i < rowBytes; i++, offset++)
                    {
                        usesFirstEntry = usesFirstEntry || buffer[offset] != 255;
                        usesSecondEntry = usesSecondEntry || buffer[offset] != 0;
                    }
                }
            }
            if (usesFirstEntry)
            {
                Color first = ColorConverter.FromSystemColor(bitmap.Palette.Entries[0]);
                colorType = ColorConverter.Combine(colorType, ColorConverter.GetColorType(first));
            }
            if (usesSecondEntry)
            {
                Color second = ColorConverter.FromSystemColor(bitmap.Palette.Entries[1]);
                colorType = ColorConverter.Combine(colorType, ColorConverter.GetColorType(second));
            }
            bitmap.UnlockBits(data);
            return colorType;
        }

        /// <summary>
        /// Marks each palette index that occurs in the pixel bytes, checking at the start of every
        /// row whether all 256 are already marked so it can stop early. It then combines the color
        /// types of the marked palette entries in index order and stops once the result is Rgb.
        /// </summary>
        private static ColorType DetectIndexedColorType(System.Drawing.Bitmap bitmap)
        {
            byte[] buffer;
            ColorType colorType = ColorType.Undefined;
            System.Drawing.Imaging.BitmapData data = LockBitmapData(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite, out buffer);
            bool[] usedEntries = new bool[256];
            for (int y = 0; y < bitmap.Size.Height; y++)
            {
                bool allUsed = true;
                for (int i = 0; i < usedEntries.Length; i++)
                {
                    if (!usedEntries[i])
                    {
                        allUsed = false;
                        break;
                    }
                }
                if (allUsed)
                {
                    break;
                }
                int offset = y * data.Stride;
                for (int x = 0; x < bitmap.Size.Width; x++, offset++)
                {
                    // Each byte is one pixel's palette index, so every value from 0 to 255 fits
                    // usedEntries.
                    usedEntries[buffer[offset]] = true;
                }
            }
            bitmap.UnlockBits(data);
            for (int i = 0; i < usedEntries.Length; i++)
            {
                if (usedEntries[i])
                {
                    Color color = ColorConverter.FromSystemColor(bitmap.Palette.Entries[i]);
                    colorType = ColorConverter.Combine(colorType, ColorConverter.GetColorType(color));
                    if (colorType == ColorType.Rgb)
                    {
                        break;
                    }
                }
            }
            return colorType;
        }

        /// <summary>
        /// Locks the whole bitmap and copies Stride times Height bytes into a new array. The caller
        /// must call UnlockBits on the returned data, and changes to the copied buffer do not reach
        /// the bitmap.
        /// </summary>
        private static System.Drawing.Imaging.BitmapData LockBitmapData(System.Drawing.Bitmap bitmap, System.Drawing.Imaging.ImageLockMode lockMode, out byte[] buffer)
        {
            System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), lockMode, bitmap.PixelFormat);
            buffer = new byte[data.Stride * bitmap.Height];
            System.Runtime.InteropServices.Marshal.Copy(data.Scan0, buffer, 0, buffer.Length);
            return data;
        }

        /// <summary>
        /// Reads 4 bytes per pixel at y*Stride + x*4 and builds a Color from them in memory order,
        /// with the fourth byte as alpha. For example, pixel 2 of row 1 with Stride 40 starts at
        /// byte 48. The Rgb check runs only after a whole row, so the row that reaches Rgb is still
        /// finished.
        /// </summary>
        private static ColorType DetectArgbColorType(System.Drawing.Bitmap bitmap)
        {
            ColorType colorType = ColorType.Undefined;
            byte[] buffer;
            System.Drawing.Imaging.BitmapData data = LockBitmapData(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite, out buffer);
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    int offset = y * data.Stride + x * 4;
                    byte alpha = buffer[offset + 3];
                    int first = buffer[offset];
                    int second = buffer[offset + 1];
                    int third = buffer[offset + 2];
                    Color color = Color.FromArgb(alpha, first, second, third);
                    colorType = ColorConverter.Combine(colorType, ColorConverter.GetColorType(color));
                }
                if (colorType == ColorType.Rgb)
                {
                    break;
                }
            }
            bitmap.UnlockBits(data);
            return colorType;
        }

        internal IDrawingContext GetImageResource()
        {
            return imageObject.GetStreamObject();
        }

        /// <summary>
        /// Two wrappers match when their resources share a parent and an object number, even when
        /// they are distinct XImage instances. A missing object or resource on either side gives
        /// false. The argument itself must not be null.
        /// </summary>
        public bool IsTheSameObject(XImage image)
        {
            if (imageObject == null || image.imageObject == null)
            {
                return false;
            }
            if (GetImageResource() == null || image.GetImageResource() == null)
            {
                return false;
            }
            if (GetImageResource().GetParent() != image.GetImageResource().GetParent())
            {
                return false;
            }
            return GetImageResource().GetObjectNumber() == image.GetImageResource().GetObjectNumber();
        }

        /// <summary>
        /// Sum of the three pairwise channel differences, which is 0 for any gray. For example,
        /// (200, 100, 50) gives 100 + 50 + 150 = 300. The maximum, 510, comes from a color such as
        /// (255, 0, 0).
        /// </summary>
        internal static int GetChromaticity(System.Drawing.Color color)
        {
            return Math.Abs(color.R - color.G) + Math.Abs(color.G - color.B) + Math.Abs(color.B - color.R);
        }

        public string GetNameInCollection()
        {
            if (collection == null)
            {
                return string.Empty;
            }
            return collection.GetImageName(this);
        }

        public Stream ToStream()
        {
            return imageObject.GetAttributes().GetStream().GetDecodedData();
        }

        /// <summary>
        /// Built once, and only when the image dictionary has the key and its value has attributes.
        /// Otherwise it returns null and repeats the check on the next read. Building rewinds the
        /// decoded stream, binds the metadata to the image resource and registers it with the
        /// owning document, so it needs an owning collection that has an owner.
        /// </summary>
        private Metadata GetMetadata()
        {
            if (metadata == null && ((IObjectDictionary)imageObject).ContainsKey(StringTable2.GetString2(-1500233627)) && ((IObjectDictionary)imageObject)[StringTable2.GetString2(-1500233627)].GetAttributes() != null)
            {
                Stream data = ((IObjectDictionary)imageObject)[StringTable2.GetString2(-1500233627)].GetAttributes().GetStream().GetDecodedStream();
                data.Seek(0L, SeekOrigin.Begin);
                MetadataStream metadataStream = new MetadataStream(data);
                metadata = new Metadata(metadataStream, GetImageResource());
                collection.GetOwner().GetDocument().RegisterMetadata(metadata);
            }
            return metadata;
        }

        /// <summary>
        /// Writes the cached metadata back, so Metadata must have been read and be non-null first.
        /// An existing referenced stream is reused, with its data replaced under DecodeMode.None.
        /// If the reference has no attributes, it is removed from the parent and a new
        /// DecodeMode.None stream is created. In both cases the stream is stored under the metadata
        /// key of the image resource, and two name entries are set on it.
        /// </summary>
        internal void CommitImageData()
        {
            IStyleSource2 metadataObject = null;
            if (imageObject.GetCollection().ContainsKey(StringTable2.GetString2(-1500233627)))
            {
                IDrawingContext reference = imageObject.GetCollection().GetValue(StringTable2.GetString2(-1500233627)).GetOwnerStyle();
                if (reference != null)
                {
                    metadataObject = reference.GetAttributes();
                    if (metadataObject == null)
                    {
                        GetImageResource().GetParent().RemoveObject(reference);
                    }
                }
            }
            MemoryStream data = new MemoryStream();
            metadata.GetMetadataStream().WriteTo(data, 0);
            if (metadataObject == null)
            {
                metadataObject = PdfObjectFactory.CreateStream((IDocumentNode)GetImageResource(), DecodeMode.None, data.ToArray(), true);
            }
            else
            {
                IStreamFilter filter = KeyFactory.CreateFilter(DecodeMode.None);
                // The codec for DecodeMode.None is registered before SetData uses the filter built
                // for it.
                CodecFactory.EnsureRegistered(DecodeMode.None);
                IObjectDictionary parameters = new PdfDictionaryObject(metadataObject);
                metadataObject.GetStream().SetData(filter, parameters, data);
            }
            GetImageResource().GetCollection().AddValue(StringTable2.GetString2(-1500233627), (IDocumentNode2)metadataObject.GetParentStyle());
            ((IObjectDictionary)metadataObject).SetValue(StringTable2.GetString2(-1499676679), (IDocumentNode2)new PdfName(StringTable2.GetString2(-1500233627)));
            ((IObjectDictionary)metadataObject).SetValue(StringTable2.GetString2(-1499769950), (IDocumentNode2)new PdfName(StringTable2.GetString2(-1500133578)));
        }

        /// <summary>
        /// Keeps only elements whose one key holds a fixed string and that carry the value key, and
        /// skips null or empty values. With no owning collection or no marked content, the result
        /// is an empty list.
        /// </summary>
        public List<string> GetAlternativeText(Page page)
        {
            List<IObjectDictionary> elements = GetAltTextElements(page);
            List<string> texts = new List<string>();
            if (elements != null && elements.Count > 0)
            {
                foreach (IObjectDictionary element in elements)
                {
                    if (element.ContainsKey(StringTable2.GetString2(-1499676679)) && element.GetValue(StringTable2.GetString2(-1499676679)).ToString() == StringTable2.GetString2(-1500114475) && element.ContainsKey(StringTable2.GetString2(-1499684429)))
                    {
                        string text = element.GetValue(StringTable2.GetString2(-1499684429)).ToString();
                        if (!string.IsNullOrEmpty(text))
                        {
                            texts.Add(text);
                        }
                    }
                }
            }
            return texts;
        }

        /// <summary>
        /// Looks up the marked-content ids tied to this image's name on the page, then resolves
        /// each one through the page's struct-parents entry. Ids with no element are dropped, and
        /// nothing is resolved when the page has no struct-parents entry.
        /// </summary>
        private List<IObjectDictionary> GetAltTextElements(Page page)
        {
            XImageCollection images = GetOwningCollection();
            List<IObjectDictionary> elements = new List<IObjectDictionary>();
            if (images != null)
            {
                string name = images.GetImageName(this);
                List<int> markedContentIds = AlternateTextHelper.FindMarkedContentIds(page, name);
                IntegerValue2 structParents = page.pageObject.GetDictionary().GetStructParents();
                if (markedContentIds.Count > 0 && structParents != null)
                {
                    foreach (int id in markedContentIds)
                    {
                        IObjectDictionary element = AlternateTextHelper.FindStructElement(page.ownerDocument, structParents, id);
                        if (element != null)
                        {
                            elements.Add(element);
                        }
                    }
                }
            }
            return elements;
        }

        /// <summary>
        /// Chooses one of three cases by how many marked-content ids reference the image on the
        /// page: none, one, or more, where more returns false with no change. It also returns false
        /// when there is no owning collection. The page must not be null, because its
        /// struct-parents entry is read first.
        /// </summary>
        public bool TrySetAlternativeText(string alternativeText, Page page)
        {
            XImageCollection images = GetOwningCollection();
            IntegerValue2 structParents = page.pageObject.GetDictionary().GetStructParents();
            if (images == null)
            {
                return false;
            }
            string name = images.GetImageName(this);
            List<int> markedContentIds = AlternateTextHelper.FindMarkedContentIds(page, name);
            ContentObject altText = new AlternateTextObject((IDocumentNode)GetImageResource(), alternativeText, ElementKind2.TextString);
            int markedContentId;
            if (markedContentIds.Count == 0)
            {
                DraneZo.LogicalStructure.StructTreeRootElement root = page.ownerDocument.TaggedContent.StructTreeRootElement;
                // A new id is one past the largest id used in the page contents or in the
                // structure tree for this page. For example, maxima of 4 and 7 give 8.
                markedContentId = Math.Max(AlternateTextHelper.GetMaxMarkedContentId(page.Contents), AlternateTextHelper.GetMaxMarkedContentId(root.GetElementDictionary(), page.pageObject.GetObjectNumber())) + 1;
                // Only the first Do that draws this image is marked. Inserting BDC at i + 1 and
                // then EMC at i + 3 leaves the order Do, BDC, the operator that followed Do, EMC.
                // If no Do matches, no operators are inserted, but the structure element is still
                // added below.
                for (int i = 0; i < page.Contents.GetOperators().Count; i++)
                {
                    DraneZo.Operators.Do drawOperator = page.Contents.GetOperators()[i] as DraneZo.Operators.Do;
                    if (drawOperator != null && drawOperator.Name == name)
                    {
                        Dictionary<string, OperatorValue> properties = new Dictionary<string, OperatorValue>();
                        properties.Add(StringTable2.GetString2(-1500174353), new OperatorValue(markedContentId));
                        ((BaseOperatorCollection)page.Contents).Insert(i + 1, new DraneZo.Operators.BDC(StringTable2.GetString2(-1500065990), new OperatorValue(properties)));
                        ((BaseOperatorCollection)page.Contents).Insert(i + 3, new DraneZo.Operators.EMC());
                        page.Contents.MarkChanged(true);
                        break;
                    }
                }
            }
            else if (markedContentIds.Count == 1)
            {
                // With one id, an existing element only has its value set. A missing element falls
                // through to creating a new one for that id.
                IObjectDictionary element = AlternateTextHelper.FindStructElement(page.ownerDocument, structParents, markedContentIds[0]);
                if (element != null)
                {
                    element.SetValue(StringTable2.GetString2(-1499684429), (IDocumentNode2)altText);
                    return true;
                }
                markedContentId = markedContentIds[0];
            }
            else
            {
                return false;
            }
            // Reached from the no-id case and from the one-id case when no element was found.
            AlternateTextHelper.AddStructElement(alternativeText, page, markedContentId);
            return true;
        }

        /// <summary>
        /// May be null, under the conditions described on GetMetadata.
        /// </summary>
        public Metadata Metadata
        {
            get
            {
                return GetMetadata();
            }
        }
    }
}
