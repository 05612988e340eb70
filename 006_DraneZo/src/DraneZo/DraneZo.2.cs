/*
 * Wraps one image XObject from a PDF document and exposes it as System.Drawing bitmaps, as raw
 * stream bytes, and through values read from its dictionary. Save, ToBitmap, ToImage, the
 * grayscale and binarize helpers and GetColorType all end in RenderBitmap, which builds a PdfImage
 * from Source and runs the decode inside a BitmapFactory retry loop. The Name setter, Rename and
 * the remove, replace and lookup helpers work through the owning XImageCollection given at
 * construction, which the one-argument constructor leaves null. Metadata is read lazily into a
 * cached field, and CommitChanges writes that cache back. The alternative-text members tie the
 * image's name in page content to marked-content IDs and structure elements.
 */
namespace DraneZo
{
    /// <summary>
    /// XImage represents an image placed in the PDF XObject collection. Instances of this class are obtained from the <see cref="XImageCollection" />.
    /// Use the index operator of the collection to access the required image, or iterate the collection through IEnumerable, and then use
    /// the provided methods and properties such as <see cref="XImage.Width"/>, <see cref="XImage.Height"/>, <see cref="XImage.Save(System.IO.Stream,int)"/> (outputs stream), <see cref="XImage.Save(System.IO.Stream, System.Drawing.Imaging.ImageFormat, int)"/> etc. Some of them provide the functionality of
    /// the <see cref="System.Drawing.Image" /> class and <see cref="System.Drawing.Bitmap" /> class of the System.Drawing.
    /// </summary>
    public sealed class XImage
    {
        /// <summary>
        /// Owning collection, set only by the two-argument constructor; GetNameInCollection,
        /// Rename's operator pass and GetTagObjects check it for null before use.
        /// </summary>
        private readonly XImageCollection collection;

        /// <summary>
        /// Decoder object cached by GetImage; RenderBitmap and SaveEncodedImage build their own
        /// PdfImage on each call and do not read this field.
        /// </summary>
        private PdfImage pdfImage;

        /// <summary>
        /// The image object being wrapped; Width, Height, Name and the other dictionary reads go
        /// through this field.
        /// </summary>
        internal Appearance Source;

        /// <summary>
        /// Cache filled by GetMetadata and read by CommitChanges; it stays null until the image
        /// dictionary holds the entry GetMetadata checks for.
        /// </summary>
        private Metadata metadata;

        /// <summary>
        /// Constructor for images that belong to a collection; the other constructor leaves
        /// collection null.
        /// </summary>
        internal XImage(Appearance imageObject, XImageCollection collection)
        {
            Source = imageObject;
            this.collection = collection;
        }

        internal XImage(Appearance imageObject)
        {
            Source = imageObject;
        }

        /// <summary>
        /// Shared zero-length result for GetFilterNames, so callers get an empty array rather than
        /// null when no names are found.
        /// </summary>
        private static readonly string[] emptyNames = new string[0];

        /// <summary>
        /// Defines whether source image contains alpha channel or transparencyMask.
        /// </summary>
        public bool ContainsTransparency
        {
            get
            {
                // Returns false when no PdfImage can be built; otherwise true when any of three
                // checks on the decoder succeeds, the first being the same check HasSoftMask
                // makes.
                PdfImage rasterImage = GetImage();
                if (rasterImage == null)
                {
                    return false;
                }
                return rasterImage.__nabc2aa7a36b0176838318b29() != null || rasterImage.__nf34a2a6b5773a4ba7175bf92() || rasterImage.__n625243df51666caebbe68d8f() != null;
            }
        }

        /// <summary>
        /// The PdfImage is built on the first call and cached; if the factory returns null the
        /// field stays null and the next call tries again.
        /// </summary>
        internal PdfImage GetImage()
        {
            if (pdfImage == null)
            {
                pdfImage = PdfObjectFactory.fqbx(Source.__n2ac0737d8fb08834d040709b());
            }
            return pdfImage;
        }

        internal bool HasSoftMask()
        {
            // Same null guard as ContainsTransparency, followed by only the first of its three
            // checks.
            PdfImage rasterImage = GetImage();
            if (rasterImage == null)
            {
                return false;
            }
            return rasterImage.__nabc2aa7a36b0176838318b29() != null;
        }

        internal XImageCollection GetCollection()
        {
            return this.collection;
        }

        /// <summary>
        /// Gets an image in grayscale.
        /// </summary>
        public System.Drawing.Image Grayscaled
        {
            get
            {
                // Each read renders a fresh PNG and builds a new grayscale bitmap, so repeated
                // reads do not share an instance and the caller owns each result.
                return this.GetGrayscaleBitmap();
            }
        }

        internal System.Drawing.Image GetBinarizedImage()
        {
            // The image is copied into a new Bitmap before binarizing; both the ToImage result and
            // the copy are disposed on return, and only the bitmap built by Binarize is handed
            // back.
            using (System.Drawing.Image image = this.ToImage())
            using (var bitmap = new System.Drawing.Bitmap(image))
            {
                return this.Binarize(bitmap);
            }
        }

        /// <summary>
        /// Gets filter type for image.
        /// </summary>
        public ImageFilterType FilterType
        {
            get
            {
                // The name starts empty, so a missing entry, an empty list or a name matching none
                // of the four compared strings all fall through to the final Jpeg return.
                string text = string.Empty;
                INamedNodeCollection dictionary = this.GetStreamObject().__n60ce7a6f460d0f6727ed136b();
                if (dictionary.Contains(StringTable5.Lookup(-845037200)))
                {
                    // When this check on the entry succeeds, the value is read as an item list and
                    // only its first element's name counts; otherwise the entry itself is read as
                    // a name.
                    if (dictionary[StringTable5.Lookup(-845037200)].__n5a785295b18b9d9dc573f12f())
                    {
                        IItemList3 array = dictionary[StringTable5.Lookup(-845037200)].__n11a3872c28fcfe6b207b95d2();
                        if (array != null && array.Count() > 0)
                        {
                            text = array[0].__n487f7410cdcd3a7db89440b4().GetName();
                        }
                    }
                    else
                    {
                        text = dictionary[StringTable5.Lookup(-845037200)].__n487f7410cdcd3a7db89440b4().GetName();
                    }
                }
                // Compared in order and the first match wins; the closing return makes an
                // unrecognised filter name look the same as a Jpeg one.
                if (text == StringTable5.Lookup(-845027334))
                {
                    return ImageFilterType.Jpeg;
                }
                if (text == StringTable5.Lookup(-844164227))
                {
                    return ImageFilterType.Jpeg2000;
                }
                if (text == StringTable5.Lookup(-845027385))
                {
                    return ImageFilterType.Flate;
                }
                if (text == StringTable5.Lookup(-845027345))
                {
                    return ImageFilterType.CCITTFax;
                }
                return ImageFilterType.Jpeg;
            }
        }

        internal string[] GetFilterNames()
        {
            // Reads through Source rather than GetStreamObject, and looks up its own key rather
            // than the one FilterType uses.
            INamedNodeCollection dictionary = Source.__nb86fcbca087e7fd5a0207988().__n7b868da539e74b19e6ccb12a().__n60ce7a6f460d0f6727ed136b();
            if (dictionary.Contains(StringTable5.Lookup(-845037446)))
            {
                PdfObject aPointer = dictionary[StringTable5.Lookup(-845037446)];
                // A value that reads as a name gives a one-element array; otherwise the value is
                // tried as an item list, and list items that do not read as names are skipped.
                INamedValue iPointerItem = aPointer.__n487f7410cdcd3a7db89440b4();
                if (iPointerItem != null)
                {
                    return new string[]
                    {
                        iPointerItem.GetName()
                    };
                }
                IItemList3 aPointerArray = aPointer.__n11a3872c28fcfe6b207b95d2();
                if (aPointerArray != null)
                {
                    var list = new System.Collections.Generic.List<string>();
                    foreach (PdfObject item in aPointerArray)
                    {
                        INamedValue iPointerItem2 = item.__n487f7410cdcd3a7db89440b4();
                        if (iPointerItem2 != null)
                        {
                            list.Add(iPointerItem2.GetName());
                        }
                    }
                    return list.ToArray();
                }
            }
            // Reached when the key is missing or its value reads as neither a name nor a list.
            return XImage.emptyNames;
        }

        internal void RemoveFromCollection()
        {
            // Collection indexes run from 1 to Count inclusive; the search compares references and
            // acts on the first match only, and an instance not found leaves the collection
            // untouched.
            for (int i = 1; i <= this.GetCollection().Count; i++)
            {
                if (this.GetCollection()[i] == this)
                {
                    this.GetCollection().Delete(i);
                    break;
                }
            }
        }

        internal void ReplaceInCollection(System.IO.Stream stream)
        {
            // Same 1-based reference search as RemoveFromCollection; the stream is passed to
            // Replace for the matched index, and nothing happens when this instance is not in the
            // collection.
            for (int i = 1; i <= this.GetCollection().Count; i++)
            {
                if (this.GetCollection()[i] == this)
                {
                    this.GetCollection().Replace(i, stream);
                    break;
                }
            }
        }

        internal static System.Drawing.Imaging.ImageFormat GetDefaultFormat()
        {
            // Format used by the Save overloads that take no format argument.
            return System.Drawing.Imaging.ImageFormat.Jpeg;
        }

        /// <summary>
        /// Returns the image width in pixels.
        /// </summary>
        public int Width
        {
            get
            {
                // Width and Height read an integer entry straight from Source's dictionary without
                // decoding pixels, so they give the declared size, not the size of any rendered
                // bitmap.
                return ((INamedNodeCollection)this.Source)[StringTable5.Lookup(-844737428)].__n7cd3014c58b48086f2484ecf().GetInt();
            }
        }

        /// <summary>
        /// Returns the image height in pixels.
        /// </summary>
        public int Height
        {
            get
            {
                return ((INamedNodeCollection)this.Source)[StringTable5.Lookup(-844739764)].__n7cd3014c58b48086f2484ecf().GetInt();
            }
        }

        /// <summary>
        /// Gets or sets the image name within the XObject collection.
        /// </summary>
        public string Name
        {
            get
            {
                // Only an INamedValue entry yields a name; a missing or differently typed entry
                // gives null.
                if (((INamedNodeCollection)this.Source)[StringTable5.Lookup(-844739806)] is INamedValue)
                {
                    return ((INamedNodeCollection)this.Source)[StringTable5.Lookup(-844739806)].__n487f7410cdcd3a7db89440b4().GetName();
                }
                return null;
            }
            set
            {
                // The old name is deleted from the collection with its contents kept, then the new
                // name is written, then this instance is re-added so the collection indexes it
                // under the new name; writing the name first would make Delete look up the new
                // name.
                this.GetCollection().Delete(this.Name, ImageDeleteAction.KeepContents);
                ((INamedNodeCollection)this.Source).Set(StringTable5.Lookup(-844739806), new PdfName(value));
                this.GetCollection().Add(this);
            }
        }

        /// <summary>
        /// Rename image in document and, if image appears in content stream, update content stream.
        /// Useful when importing image from another document to avoid name conflicts.
        /// </summary>
        public void Rename(string name)
        {
            // Captured before the setter overwrites it, because the pass below matches Do
            // operators against the old name.
            var oldName = Name;
            Name = name;

            if (this.GetCollection() != null)
            {
                // The content pass runs only when the collection's resources exist and yield an
                // operator collection; otherwise only the dictionary name and the collection entry
                // change.
                if (this.GetCollection().GetResources() != null && this.GetCollection().GetResources().hitg() != null)
                {
                    var operators = this.GetCollection().GetResources().hitg();
                    // Replacements run between SuppressUpdate and ResumeUpdate, and the finally
                    // block makes ResumeUpdate run even when a replacement throws.
                    operators.SuppressUpdate();
                    try
                    {
                        // Operators are indexed from 1; each Do whose name equals the old one is
                        // swapped for a new Do, e.g. renaming "Im1" to "Im7" turns every "Do Im1"
                        // into "Do Im7".
                        for (int i = 1; i <= operators.Count; ++i)
                        {
                            Operator op = operators[i];

                            if (op is Operators.Do && (op as Operators.Do).Name == oldName)
                            {
                                operators[i] = new Operators.Do(Name);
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

        /// <summary>
        /// Gets the boolean value that defines whether image is an ImageMask.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if image is an ImageMask; otherwise, <c>false</c>.
        /// </value>
        public bool ImageMask
        {
            get
            {
                // A null sub-object on the decoder means false; otherwise its own boolean is
                // returned.
                if (this.GetImage().__nce9ed876871992ad8b6d6a2b() == null)
                {
                    return false;
                }
                return this.GetImage().__nce9ed876871992ad8b6d6a2b().__n239081240f4a52041fe794af();
            }
        }

        /// <summary>
        /// Saves the image to the specified stream in <see cref="Jpeg" /> format.<param name="stream">Stream to write image content to.</param>
        /// </summary>
        public void Save(System.IO.Stream stream)
        {
            // The Save overloads chain down to Save(stream, format, resolution); this one means
            // JPEG at resolution 150.
            this.Save(stream, XImage.GetDefaultFormat());
        }

        /// <summary>
        /// Saves the image to the specified stream in the specified file format<param name="format">System.Drawing.Imaging.ImageFormat of the image.</param>.
        /// <param name="stream">Stream to write image content to.</param>
        /// </summary>
        public void Save(System.IO.Stream stream, System.Drawing.Imaging.ImageFormat format)
        {
            this.Save(stream, format, 150);
        }

        internal System.Drawing.Bitmap ToBitmap()
        {
            // RenderBitmap uses the format only to test for PNG, so asking for BMP renders exactly
            // as any other non-PNG format would.
            return this.RenderBitmap(System.Drawing.Imaging.ImageFormat.Bmp, 150);
        }

        internal System.Drawing.Bitmap ToBitmap(System.Drawing.Imaging.ImageFormat format)
        {
            return this.RenderBitmap(format, 150);
        }

        internal System.Drawing.Image ToImage()
        {
            // JPEG round trip, so the returned image carries JPEG compression loss; the memory
            // stream is left open because Image.FromStream needs its stream for the image's
            // lifetime.
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            this.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
            return System.Drawing.Image.FromStream(memoryStream);
        }

        /// <summary>
        /// Returns raw image stream of undecoded source data
        /// </summary>
        /// <returns>Image stream or null if image has no data</returns>
        public System.IO.MemoryStream GetRawImageData()
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            // Copies the bytes as the stored stream object gives them, then rewinds so the caller
            // reads from the start.
            PdfUtilities.CopyStream(Source.__nb86fcbca087e7fd5a0207988().__nf9c9e0ced2fbbbde67b67bb2(), memoryStream);
            memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
            return memoryStream;
        }

        /// <summary>
        /// Adds the stencil mask.
        /// </summary>
        /// <param name="maskStream">The mask stream.</param>
        public void AddStencilMask(System.IO.Stream maskStream)
        {
            // The mask stream is binarized with default ThresholdOptions into a new ItemWrapper
            // over Source; the factory then builds an object from that wrapper and Source's style.
            INodeContainer obj1 = Source;
            Appearance img = new ItemWrapper(obj1);
            XImageCollection.TryWriteBinarizedImage(maskStream, obj1, new XImageCollection.ThresholdOptions(), img);

            // The built object is stored under one key of the image dictionary and a second key is
            // removed, so both edits apply to Source in place.
            var statMaskObj = PdfObjectFactory.fpxr(obj1, obj1.GetStyle().__nef2440aa2bac8786f18bb920(), 0, img);

            ((INamedNodeCollection)Source).Set(StringTable5.Lookup(-845036522), statMaskObj);
            ((INamedNodeCollection)Source).Remove(StringTable5.Lookup(-845036517));
        }

        /// <summary>
        /// Saves the image to the specified stream in <see cref="Jpeg" /> format.<param name="stream">Stream to write image content to.</param>
        /// <param name="resolution">Defines the resolution at which image is converted and saved</param>
        /// </summary>
        public void Save(System.IO.Stream stream, int resolution)
        {
            this.Save(stream, XImage.GetDefaultFormat(), resolution);
        }

        /// <summary>
        /// Saves the image to the specified stream in the specified file format.<param name="format">System.Drawing.Imaging.ImageFormat of the image.</param>
        /// <param name="stream">Stream to write image content to.</param>
        /// <param name="resolution">Defines the resolution at which image is converted and saved</param>
        /// </summary>
        public void Save(System.IO.Stream stream, System.Drawing.Imaging.ImageFormat format, int resolution)
        {
            using (System.Drawing.Bitmap bitmap = this.RenderBitmap(format, resolution))
            {
                // The stream is written from its current position and is neither rewound nor
                // closed; the bitmap is disposed once encoded.
                bitmap.Save(stream, format);
            }
        }

        internal System.Drawing.Bitmap RenderBitmap(System.Drawing.Imaging.ImageFormat format, int resolution)
        {
            try
            {
                // A fresh PdfImage is built here rather than reusing the one cached by GetImage.
                PdfImage rasterImage = PdfObjectFactory.fqbx(this.Source.__n2ac0737d8fb08834d040709b());
                System.Drawing.Bitmap result = null;
                BitmapFactory factory;
                // bnhy runs before the loop and bnhz in the finally block, so the pair is balanced
                // whether rendering succeeds, is retried or throws.
                BitmapFactory created = BitmapFactory.bnhw(Source.GetOwner());
                factory = created;
                factory.bnhy();
                try
                {
                    BitmapFactory.fki state;
                    do
                    {
                        // Each pass assumes Done, so a successful render ends the loop on its
                        // first try.
                        state = BitmapFactory.fki.Done;
                        try
                        {
                            // The last argument is true only for PNG; this comparison is the only
                            // use of format in this method.
                            result = rasterImage.__n9b44af5610f0de036686aea4(Source.GetStyle().__n1477420c2ed11ef59d2e5b3f(), resolution, format == System.Drawing.Imaging.ImageFormat.Png);

                        }
                        catch (System.Exception e)
                        {
                            // BitmapFactory.bnib decides whether the exception is one the factory
                            // handles; if so factory.bnic picks the next state, where Abort
                            // rethrows, Done ends the loop with result still null, and any other
                            // state renders again.
                            if (BitmapFactory.bnib(e))
                            {
                                state = factory.bnic();
                                if (state == BitmapFactory.fki.Abort)
                                {
                                    throw;
                                }
                            }
                            else
                            {
                                throw;
                            }
                        }
                    } while (state != BitmapFactory.fki.Done);
                }
                finally
                {
                    factory.bnhz();
                }

                return result;
            }
            catch (System.Exception)
            {
                // Every exception reaching this point, rethrown ones included, is replaced by a
                // NotImplementedException with a fixed message; the original exception is not
                // attached.
                throw new System.NotImplementedException(StringTable5.Lookup(-844426563));
            }
        }

        internal void SaveEncodedImage(System.IO.Stream stream, int resolution, System.IO.Stream inputStream)
        {
            try
            {
                // Same retry structure as RenderBitmap, but the decoder also takes inputStream and
                // each successful result is written as JPEG to stream regardless of its source.
                PdfImage rasterImage = PdfObjectFactory.fqbx(this.Source.__n2ac0737d8fb08834d040709b());
                BitmapFactory factory;
                BitmapFactory created = BitmapFactory.bnhw(Source.GetOwner());
                factory = created;
                factory.bnhy();
                try
                {
                    BitmapFactory.fki state;
                    do
                    {
                        state = BitmapFactory.fki.Done;

                        try
                        {
                            using (var encoded = rasterImage.__n9063bf6b5c339e122dc33acc(resolution, inputStream))
                            {
                                // The encoded bitmap is disposed after each attempt's save, so a
                                // retry does not keep an earlier bitmap alive.
                                encoded.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                            }
                        }
                        catch (System.Exception e)
                        {
                            if (BitmapFactory.bnib(e))
                            {
                                state = factory.bnic();
                                if (state == BitmapFactory.fki.Abort)
                                {
                                    throw;
                                }
                            }
                            else
                            {
                                throw;
                            }
                        }
                    } while (state != BitmapFactory.fki.Done);
                }
                finally
                {
                    factory.bnhz();
                }
            }
            catch (System.Exception)
            {
                throw new System.NotImplementedException(StringTable5.Lookup(-844426563));
            }
        }

        internal static bool IsImageObject(PdfObject pdfObject)
        {
            var smask = pdfObject;
            // False when the object does not yield this form or its dictionary lacks the compared
            // key; otherwise the key's name value is compared with one fixed string.
            if (smask.__n2ac0737d8fb08834d040709b() == null)
            {
                return false;
            }
            if (!((INamedNodeCollection)smask.__n2ac0737d8fb08834d040709b()).Contains(StringTable5.Lookup(-845039016)))
            {
                return false;
            }
            return ((INamedNodeCollection)smask.__n2ac0737d8fb08834d040709b()).Get(StringTable5.Lookup(-845039016)).__n487f7410cdcd3a7db89440b4().GetName() == StringTable5.Lookup(-845004206);
        }

        private System.Drawing.Bitmap Binarize(System.Drawing.Bitmap bitmap)
        {
            using (var memoryStream = new System.IO.MemoryStream())
            {
                // The bitmap is serialised as BMP into memory so SelneNo can load it, and the
                // stream is rewound before loading.
                bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
                memoryStream.Position = 0;
                using (SelneNo.Image image = SelneNo.Image.Load(memoryStream))
                {
                    TraceReporter.SendSimpleRecord(image);
                    // The cast throws InvalidCastException when the loaded image is not a
                    // RasterCachedImage; pixel data is cached before BinarizeOtsu runs.
                    var cachedImage = (SelneNo.RasterCachedImage)image;
                    if (!cachedImage.IsCached)
                    {
                        cachedImage.CacheData();
                    }
                    cachedImage.BinarizeOtsu();
                    // The second stream is not disposed because a Bitmap built from a stream needs
                    // that stream kept open.
                    var memoryStream2 = new System.IO.MemoryStream();
                    cachedImage.Save(memoryStream2);
                    memoryStream2.Position = 0;
                    return new System.Drawing.Bitmap(memoryStream2);
                }
            }
        }

        private System.Drawing.Bitmap GetGrayscaleBitmap()
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            // PNG is used here instead of the JPEG that ToImage uses, so the grayscale input has
            // no JPEG compression loss.
            this.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
            memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
            return LoadGrayscaleBitmap(memoryStream);
        }

        internal System.IO.Stream GetGrayscaleStream()
        {
            // Produces the custom width, height and pixel layout written by the static overload
            // rather than an image file.
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            this.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
            memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
            return GetGrayscaleStream(memoryStream);
        }

        internal static System.Drawing.Bitmap LoadGrayscaleBitmap(System.IO.Stream stream)
        {
            // The SelneNo image is disposed after being saved; the memory stream stays open for
            // the returned Bitmap.
            using (var cachedImage = LoadGrayscaleImage(stream))
            {
                var ms = new System.IO.MemoryStream();
                cachedImage.Save(ms);
                ms.Position = 0;
                return new System.Drawing.Bitmap(ms);
            }
        }

        private static System.IO.Stream GetGrayscaleStream(System.IO.Stream stream)
        {
            using (var cachedImage = LoadGrayscaleImage(stream))
            {
                var rv = new System.IO.MemoryStream();
                {
                    // Layout: width and height as 4-byte BitConverter values, then 2 bytes per
                    // pixel in the order LoadArgb32Pixels returns them, e.g. a 3x2 image gives 8 +
                    // 6 * 2 = 20 bytes.
                    int[] argb32 = cachedImage.LoadArgb32Pixels(new SelneNo.Rectangle(0, 0, cachedImage.Width, cachedImage.Height));
                    byte[] field0 = System.BitConverter.GetBytes(cachedImage.Width);
                    rv.Write(field0, 0, field0.Length);
                    byte[] field1 = System.BitConverter.GetBytes(cachedImage.Height);
                    rv.Write(field1, 0, field0.Length);

                    foreach(var a in argb32)
                    {
                        // On a little-endian machine an ARGB int is laid out as B, G, R, A, so
                        // c[3] is alpha and c[0] is blue; green and red are not written.
                        var c = System.BitConverter.GetBytes(a);
                        rv.WriteByte(c[3]);
                        rv.WriteByte(c[0]);
                    }
                    
                }

                // The stream is returned positioned at its end, so the caller must seek to 0
                // before reading.
                return rv;
            }
        }

        private static SelneNo.RasterCachedImage LoadGrayscaleImage(System.IO.Stream stream)
        {
            SelneNo.Image image;
            // Formats SelneNo cannot load are first decoded by System.Drawing and
            // re-encoded as JPEG. The result must be a RasterCachedImage, or the cast below
            // throws. The caller disposes the returned image.
            if (SelneNo.Image.CanLoad(stream))
            {
                image = SelneNo.Image.Load(stream);
                TraceReporter.SendSimpleRecord(image);
            }
            else
            {
                /* Попытка конвертации не читаемых форматов */
                using (System.Drawing.Image drawingImage = System.Drawing.Image.FromStream(stream))
                {
                    var convertedStream = new System.IO.MemoryStream();
                    //Save to a format known by selneno
                    drawingImage.Save(convertedStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    convertedStream.Seek(0L, System.IO.SeekOrigin.Begin);
                    image = SelneNo.Image.Load(convertedStream);
                    TraceReporter.SendSimpleRecord(image);
                }
            }

            // The cast requires a RasterCachedImage from either branch above; caching comes before
            // Grayscale, and the image is returned still open.
            var cachedImage = (SelneNo.RasterCachedImage)image;
            if (!cachedImage.IsCached)
            {
                cachedImage.CacheData();
            }
            cachedImage.Grayscale();
            return cachedImage;
        }

        internal static bool HasPixelBelowThreshold(System.Drawing.Bitmap bitmap, byte threshold)
        {
            System.Drawing.Imaging.PixelFormat pixelFormat = bitmap.PixelFormat;
            // Listed formats go to the LockBits fast path; every other format falls back to the
            // per-pixel GetPixel scan below.
            switch (pixelFormat)
            {
            case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
            case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
            case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
            case System.Drawing.Imaging.PixelFormat.Format32bppPArgb:
            case System.Drawing.Imaging.PixelFormat.Canonical:
                return XImage.HasPixelBelowThresholdFast(bitmap, threshold);
            }
            // Scans column by column and returns true at the first pixel with any channel below
            // threshold, e.g. threshold 128 and pixel (200, 90, 200) hits on G = 90.
            for (int i = 0; i < bitmap.Width; i++)
            {
                for (int j = 0; j < bitmap.Height; j++)
                {
                    try
                    {
                        System.Drawing.Color pixel = bitmap.GetPixel(i, j);
                        if (pixel.B < threshold || pixel.G < threshold || pixel.R < threshold)
                        {
                            return true;
                        }
                    }
                    catch (System.Exception)
                    {
                        // Any GetPixel failure ends the scan with false, even if later pixels
                        // would have matched.
                        return false;
                    }
                }
            }
            return false;
        }

        internal static bool HasPixelBelowThresholdFast(System.Drawing.Bitmap bitmap, byte threshold)
        {
            System.Drawing.Imaging.BitmapData bitmapData;
            byte[] bytes;
            System.Drawing.Size size = bitmap.Size;
            int width = size.Width;
            size = bitmap.Size;
            int height = size.Height;
            bool result = false;
            try
            {
                bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height),
                                               System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                               bitmap.PixelFormat);
                // Bytes per pixel, e.g. 3 for 24 bpp and 4 for the 32 bpp formats.
                int pixelFormatSize = System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat) / 8;
                bytes = new byte[bitmapData.Stride * height];
                System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, bytes, 0, bytes.Length);
                int num = bitmapData.Height;
                // Only Width * bytes-per-pixel bytes of each row are scanned, so stride padding is
                // skipped, e.g. a 24 bpp row 10 pixels wide scans 30 bytes of a 32-byte stride.
                int num2 = bitmapData.Width * pixelFormatSize;
                // The outer test on result stops the row loop once a hit is found; the inner break
                // leaves only the current row.
                for (int i = 0; !result && i < num; i++)
                {
                    int num3 = i * bitmapData.Stride;
                    for (int j = 0; j < num2; j += pixelFormatSize)
                    {
                        // Tests the first three bytes of each pixel, which GDI+ stores as B, G, R;
                        // the alpha byte of 32 bpp formats is never compared.
                        if (bytes[num3 + j] < threshold || bytes[num3 + j + 1] < threshold || bytes[num3 + j + 2] < threshold)
                        {
                            result = true;
                            break;
                        }
                    }
                }
                bitmap.UnlockBits(bitmapData);
            }
            catch (System.Exception)
            {
                // Any failure in locking, copying or scanning is reported as false, the same
                // result as a bitmap with no dark pixel.
                return false;
            }
            return result;
        }

        /// <summary>
        /// Determines <see cref="ColorType"/> of <see cref="XImage"/> object.
        /// </summary>
        /// <returns>Color of <see cref="XImage"/>.</returns>
        public ColorType GetColorType()
        {
            // Renders with the PNG flag at 150, classifies the bitmap and disposes it before
            // returning.
            using (System.Drawing.Bitmap b = this.RenderBitmap(System.Drawing.Imaging.ImageFormat.Png, 150))
            {
                return DetectColorType(b);
            }
        }

        /// <summary>
        /// Determines <see cref="ColorType"/> of bitmap object.
        /// </summary>
        /// <param name="bmp">Bitmap.</param>
        /// <returns>Color of bitmap.</returns>
        public static ColorType DetectColorType(System.Drawing.Bitmap bmp)
        {
            ColorType color = ColorType.Undefined;

            // Three pixel formats get a dedicated reader and every other format uses the GetPixel
            // walk; each starts from Undefined and folds classifications together with
            // ColorTypeHelper.astt.
            if (bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
            {
                color = DetectColorType1Bpp(bmp);
            }
            else if (bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
            {
                color = DetectColorType8Bpp(bmp);
            }
            else if (bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                color = DetectColorType32Bpp(bmp);
            }
            else
            {
                color = DetectColorTypeGeneral(bmp);
            }

            return color;
        }

        private static ColorType DetectColorTypeGeneral(System.Drawing.Bitmap bmp)
        {
            var color = ColorType.Undefined;
            int i = 0;
            // Row-major walk; each pixel goes through astu and then astv before being folded, and
            // both loops exit once the folded value is Rgb.
            while (i < bmp.Size.Height)
            {
                int j = 0;
                while (j < bmp.Size.Width)
                {
                    var tmpColor = ColorTypeHelper.astv(ColorTypeHelper.astu(bmp.GetPixel(j, i)));
                    color = ColorTypeHelper.astt(color, tmpColor);
                    if (color == ColorType.Rgb)
                    {
                        break;
                    }
                    j++;
                }

                if (color == ColorType.Rgb)
                {
                    break;
                }
                i++;
            }

            return color;
        }

        private static ColorType DetectColorType1Bpp(System.Drawing.Bitmap bmp)
        {
            var color = ColorType.Undefined;

            bool blackFound = false, whiteFound = false;
            byte[] imageBytes;
            // The bytes are a managed copy, so the padding edits below change only this array,
            // never the bitmap.
            var imageData = LockPixels(bmp, System.Drawing.Imaging.ImageLockMode.ReadWrite, out imageBytes);
            // Despite the names, blackFound means some bit is 0, i.e. a pixel uses palette entry
            // 0, and whiteFound means some bit is 1, i.e. a pixel uses entry 1; the first byte
            // seeds both.
            blackFound = (imageBytes[0] != 255);
            whiteFound = (imageBytes[0] != 0);

            /* правка 1-ого формат, фикс недозаполеннных байтов справа, например 800px / 8 = 100, 1001/8 = 125.125 */
            if (imageData.Width % 8 != 0)
            {
                // The last partial byte of each row sits at Width / 8; when its top bit is 1, the
                // unused low bits are set to 1 so padding is not counted as entry-0 pixels, e.g.
                // width 1001 gives index 125 and Width % 8 = 1 selects 0b01111111.
                var width = bmp.Size.Width / 8;
                for (int row = 0; row < bmp.Size.Height; row++)
                {
                    var idx = row * imageData.Stride + width;
                    // When the top bit is 0 the byte is left unchanged.
                    if (imageBytes[idx] >> 7 == 1)
                    {
                        var bytes = new byte[] {
                            0b_01111111,
                            0b_00111111,
                            0b_00011111,
                            0b_00001111,
                            0b_00000111,
                            0b_00000011,
                            0b_00000001
                        };
                        imageBytes[idx] = (byte)(imageBytes[idx] | bytes[(imageData.Width % 8) - 1]);
                    }
                }
            }

            if (!blackFound || !whiteFound)
            {
                // Bytes per row round up, e.g. 1001 px gives 126, so the adjusted partial byte is
                // read and stride padding after it is not; rows stop once both flags are set.
                var width = (bmp.Size.Width / 8) + ((bmp.Size.Width % 8 != 0) ? 1 : 0);
                for (int i = 0; i < bmp.Size.Height; i++)
                {
                    if (blackFound && whiteFound)
                    {
                        break;
                    }

                    int curRow = i * imageData.Stride;
                    for (int k = 0; k < width; k++)
                    {
                        blackFound = blackFound || (imageBytes[curRow] != 255);
                        whiteFound = whiteFound || (imageBytes[curRow] != 0);

                        ++curRow;
                    }
                }
            }

            // if black found
            if (blackFound)
            {
                // Entry 0 is classified only when its bits occur, and entry 1 only when its bits
                // occur, so an unused palette entry does not affect the result.
                System.Drawing.Color c = ColorTypeHelper.astu(bmp.Palette.Entries[0]);
                color = ColorTypeHelper.astt(color, ColorTypeHelper.astv(c));
            }

            // if white found
            if (whiteFound)
            {
                System.Drawing.Color c = ColorTypeHelper.astu(bmp.Palette.Entries[1]);
                color = ColorTypeHelper.astt(color, ColorTypeHelper.astv(c));
            }

            // Released only after the palette reads; nothing is copied back, so the bitmap's
            // pixels are unchanged.
            bmp.UnlockBits(imageData);

            return color;
        }

        private static ColorType DetectColorType8Bpp(System.Drawing.Bitmap bmp)
        {
            bool[] colorPresent;
            var color = ColorType.Undefined;

            int width, height, curRow, i, j, color_num;
            System.Drawing.Imaging.BitmapData imageData;
            bool allColorTypesFound;

            imageData = LockPixels(bmp, System.Drawing.Imaging.ImageLockMode.ReadWrite, out byte[] imageBytes);

            // One flag per possible 8-bit palette index, marking which indexes occur anywhere in
            // the image.
            colorPresent = new bool[256];
            width = bmp.Size.Width;
            height = bmp.Size.Height;

            // For optimization purpose, for all rows, check if there is pixels of different colors.
            for (i = 0; i < height; i++)
            {
                // Break if all color types have found.
                allColorTypesFound = true;
                // Early exit only when all 256 indexes have been seen, at a cost of up to 256
                // checks per row; an image using only two indexes is always scanned in full.
                for (j = 0; j < colorPresent.Length; j++)
                {
                    if (colorPresent[j] == false)
                    {
                        allColorTypesFound = false;
                        break;
                    }
                }

                if (allColorTypesFound)
                {
                    break;
                }

                curRow = i * imageData.Stride;

                // Check the BPixel type for all BPixels in the row.
                for (j = 0; j < width; j++)
                {
                    // One byte per pixel read from the row start i * Stride; j stops at width, so
                    // stride padding is never read.
                    color_num = imageBytes[curRow];
                    colorPresent[color_num] = true;
                    ++curRow;
                }
            }

            // The palette pass needs only the flags and Palette, so the lock is released first.
            bmp.UnlockBits(imageData);

            // Check if all the colors presented in BPitmap corresponds to gray scale color type or not.
            for (j = 0; j < colorPresent.Length; j++)
            {
                // Only palette entries that actually occur are classified, and the loop stops once
                // the folded value is Rgb.
                if (colorPresent[j] == true)
                {
                    // Note: Indexed palette holds the Alpha also.
                    System.Drawing.Color c = ColorTypeHelper.astu(bmp.Palette.Entries[j]);
                    color = ColorTypeHelper.astt(color, ColorTypeHelper.astv(c));

                    // Break the loop.
                    if (color == ColorType.Rgb)
                    {
                        break;
                    }
                }
            }

            return color;
        }

        private static System.Drawing.Imaging.BitmapData LockPixels(System.Drawing.Bitmap bmp, System.Drawing.Imaging.ImageLockMode mode, out byte[] pix)
        {
            // Copies Stride * Height bytes from Scan0 into a managed array; the caller must pass
            // the returned BitmapData to UnlockBits, and edits to pix are never written back.
            var bmpData = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
                                            mode,
                                            bmp.PixelFormat);

            pix = new byte[bmpData.Stride * bmp.Height];
            System.Runtime.InteropServices.Marshal.Copy(bmpData.Scan0, pix, 0, pix.Length);

            return bmpData;
        }

        /// <summary>
        /// Determines <see cref="ColorType"/> of a 32 bpp bitmap.
        /// </summary>
        /// <param name="bmp">Bitmap.</param>
        /// <returns>Color of the bitmap.</returns>
        private static ColorType DetectColorType32Bpp(System.Drawing.Bitmap bmp)
        {
            var color = ColorType.Undefined;

            System.Drawing.Imaging.BitmapData imageData = LockPixels(bmp, System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                                                             out byte[] imageBytes);

            for (int i = 0; i < bmp.Height; i++)
            {
                for (int j = 0; j < bmp.Width; j++)
                {
                    // For pixel (j, i) the offset is i * Stride + j * 4, e.g. pixel 5 of row 2
                    // with Stride 400 starts at byte 820.
                    int curRow = i * imageData.Stride + j * 4; // Since the format of the file is 32 bit BGRA.
                    byte imageBytes_4 = imageBytes[curRow + 3];
                    int imageBytes_0 = imageBytes[curRow];
                    int imageBytes_1 = imageBytes[curRow + 1];
                    int imageBytes_2 = imageBytes[curRow + 2];
                    System.Drawing.Color c = System.Drawing.Color.FromArgb(imageBytes_4,
                                                                             imageBytes_0,
                                                                             imageBytes_1,
                                                                             imageBytes_2);
                    color = ColorTypeHelper.astt(color, ColorTypeHelper.astv(c));
                }

                // The Rgb check runs once per row, so the row in progress is always finished
                // before the loop stops.
                if (color == ColorType.Rgb)
                {
                    break;
                }
            }

            bmp.UnlockBits(imageData);
            return color;
        }
        internal IFlowNode GetStreamObject()
        {
            // Stream-backed view of Source, used by FilterType, CommitChanges, IsTheSameObject and
            // the alt-text string.
            return this.Source.__nb92cf912f429e97111c78f39();
        }

        /// <summary>
        /// Returns whether the two objects XImage object are references to the same object internally.
        /// </summary>
        /// <param name="image"> The image to compare.</param>
        /// <returns>True if the images are internally the same.</returns>
        public bool IsTheSameObject(XImage image)
        {
            // image must not be null; a null Source or stream object on either side gives false.
            if (this.Source == null || image.Source == null)
            {
                return false;
            }
            if (this.GetStreamObject() == null || image.GetStreamObject() == null)
            {
                return false;
            }
            // Identity requires the same GetStyle() reference on both stream objects and equal
            // GetDepth() values.
            if (this.GetStreamObject().GetStyle() != image.GetStreamObject().GetStyle())
            {
                return false;
            }
            return this.GetStreamObject().GetDepth() == image.GetStreamObject().GetDepth();
        }

        internal static int ColorDistance(System.Drawing.Color color)
        {
            // Sum of pairwise channel differences: 0 for any gray, e.g. (255, 0, 0) gives 255 + 0
            // + 255 = 510 and (200, 100, 50) gives 100 + 50 + 150 = 300.
            return
                System.Math.Abs(color.R - color.G) +
                System.Math.Abs(color.G - color.B) +
                System.Math.Abs(color.B - color.R);
        }

        /// <summary>
        /// Finds image key in XImageCollection of the document.
        /// </summary>
        /// <returns>Key of image in XImageCollection, if image is removed, then returns string.Empty.</returns>
        public string GetNameInCollection()
        {
            // Without an owning collection the result is string.Empty; otherwise GetImageName
            // decides.
            if (this.collection == null)
            {
                return string.Empty;
            }

            return this.collection.GetImageName(this);
        }

        public System.IO.Stream ToStream()
        {
            // Reads through a different accessor chain than GetRawImageData and returns the stream
            // directly, without copying or rewinding it.
            return this.Source.__n2ac0737d8fb08834d040709b().__nb86fcbca087e7fd5a0207988().__nf9c9e0ced2fbbbde67b67bb2();
        }

        Metadata GetMetadata()
        {
            // Built only when the cache is empty and the entry exists and resolves to a
            // stream-backed object; otherwise the current cache, possibly null, is returned and
            // the check repeats on the next call.
            if (metadata == null && ((INamedNodeCollection)Source).Contains(StringTable5.Lookup(-844168768)) && ((INamedNodeCollection)Source)[StringTable5.Lookup(-844168768)].__n2ac0737d8fb08834d040709b() != null)
            {
                var metaStream = ((INamedNodeCollection)Source)[StringTable5.Lookup(-844168768)].__n2ac0737d8fb08834d040709b().__nb86fcbca087e7fd5a0207988().__n17cef8989d57d11ddcf4d48c();
                // Rewound before XmpMetadata parses it; the new Metadata is then registered with
                // the collection's resources.
                metaStream.Seek(0L, System.IO.SeekOrigin.Begin);
                var m = new XmpMetadata(metaStream);
                metadata = new Metadata(m, GetStreamObject());
                collection.GetResources().hitm().hdse(metadata);
            }

            return metadata;
        }

        internal void CommitChanges()
        {
            Appearance metaObj = null;
            IFlowNode obj = null;

            // When the entry exists but does not resolve to a stream object, that node is passed
            // to a call on the stream object's style, and a new stream object is created further
            // down.
            if (Source.__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-844168768)))
            {
                obj = Source.__n60ce7a6f460d0f6727ed136b().Get(StringTable5.Lookup(-844168768)).__nbad25f458777881a9093bb20();
                if (obj != null)
                {
                    metaObj = obj.__n2ac0737d8fb08834d040709b();
                    if (metaObj == null)
                    {
                        GetStreamObject().GetStyle().__nbb0984296ffc6276535f614c(obj);
                    }
                }
            }

            var ms = new System.IO.MemoryStream();
            // Requires the metadata cache, filled only by GetMetadata, to be non-null before this
            // runs.
            metadata.hhox().SaveNode(ms, 0);

            if (metaObj == null)
            {
                // With no existing stream object, the factory builds a new one from the serialised
                // XMP bytes using FilterKind.None.
                metaObj = PdfObjectFactory.fpxy(GetStreamObject(), FilterKind.None, ms.ToArray(), true);
            }
            else
            {
                // With an existing stream object, its content is rewritten from ms using a
                // FilterKind.None codec and a dictionary wrapper over that object.
                ICodec2 uri = ArrayFactory.bopq(FilterKind.None);
                CipherFactory.bops(FilterKind.None);
                INamedNodeCollection dict = new PdfDictionary(metaObj);
                metaObj.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(uri, dict, ms);
            }

            // The image dictionary then receives the object's reference under the metadata key,
            // and the object gets two name entries.
            GetStreamObject().__n60ce7a6f460d0f6727ed136b().Add(StringTable5.Lookup(-844168768), metaObj.__n0381571341fd1b84c8c08ce7());
            ((INamedNodeCollection)metaObj).Set(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-844168768)));
            ((INamedNodeCollection)metaObj).Set(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-844165830)));
        }

        public System.Collections.Generic.List<string> GetAlternativeText(Page page)
        {
            // The result is a new list, never null; an image with no matching structure elements
            // gives an empty list.
            var tagObjs = this.GetTagObjects(page);
            var alternativeTexts = new System.Collections.Generic.List<string>();
            if (tagObjs != null)
            {
                if (tagObjs.Count > 0)
                {
                    string tmp;
                    foreach (var tag in tagObjs)
                    {
                        if (tag.Contains(StringTable5.Lookup(-844737472)))
                        {
                            // A tag counts only when one entry's string form equals a fixed value
                            // and a second entry exists; that second entry's string is kept unless
                            // it is null or empty.
                            if ((tag.Get(StringTable5.Lookup(-844737472)).ToString() == StringTable5.Lookup(-844306692)) && (tag.Contains(StringTable5.Lookup(-844740074))))
                            {
                                tmp = tag.Get(StringTable5.Lookup(-844740074)).ToString();
                                if (!string.IsNullOrEmpty(tmp))
                                {
                                    alternativeTexts.Add(tmp);
                                }
                            }
                        }
                    }
                }
            }

            return alternativeTexts;
        }

        private System.Collections.Generic.List<INamedNodeCollection> GetTagObjects(Page page)
        {
            System.Collections.Generic.List<INamedNodeCollection> tagObjs;
            XImageCollection imageCollection = this.GetCollection();
            tagObjs = new System.Collections.Generic.List<INamedNodeCollection>();
            // An empty list results when there is no collection, no marked-content IDs for this
            // image's name, no structure tree root, or no element resolves; found elements keep
            // the order of the ID list.
            if (imageCollection != null)
            {
                System.Collections.Generic.List<int> imageMCIDs;
                INumericValue structTreeRoot;
                INamedNodeCollection tagObj;
                string key = imageCollection.GetImageName(this);
                imageMCIDs = TaggedContentHelper.GetMcidsForName(page, key);
                structTreeRoot = page.hidf.__n21826b8fab7fbfe4f3fe3ae9().__n58e8db4c638e8c62cc9f6207();
                if (imageMCIDs.Count > 0)
                {
                    if (structTreeRoot != null)
                    {
                        foreach (var imageMCID in imageMCIDs)
                        {
                            tagObj = TaggedContentHelper.GetStructElement(page.hide, structTreeRoot, imageMCID);
                            if (tagObj != null)
                            {
                                tagObjs.Add(tagObj);
                            }
                        }
                    }
                }
            }

            return tagObjs;
        }

        public bool TrySetAlternativeText(string alternativeText, Page page)
        {
            INumericValue structTreeRoot;
            System.Collections.Generic.List<int> imageMCIDs;
            int mCID;
            XImageCollection imageCollection = this.GetCollection();
            string key;
            int i;
            DraneZo.Operators.Do pdo;
            System.Collections.Generic.Dictionary<string, OperandValue> property;
            INamedNodeCollection tagObj;

            // Read before the collection check, so the page's structure data is accessed even when
            // the method then returns false.
            structTreeRoot = page.hidf.__n21826b8fab7fbfe4f3fe3ae9().__n58e8db4c638e8c62cc9f6207();
            if (imageCollection != null)
            {
                key = imageCollection.GetImageName(this);
                imageMCIDs = TaggedContentHelper.GetMcidsForName(page, key);
                var altString = new PdfString(this.GetStreamObject(), alternativeText, ElementKind7.Text);

                // The branch depends on how many marked-content IDs surround the image's name:
                // none, exactly one, or more than one, which returns false without changes.
                switch (imageMCIDs.Count)
                {
                    case 0:
                        DraneZo.LogicalStructure.StructTreeRootElement root = page.hide.TaggedContent.StructTreeRootElement;
                        // A new ID one above the largest used in page content or the structure
                        // tree, e.g. content maximum 4 and tree maximum 6 give 7.
                        mCID = System.Math.Max(TaggedContentHelper.GetMaxMcid(page.Contents),
                                          TaggedContentHelper.GetMaxMcid(root.hgyr(), page.hidf.__n4c2daf9430f5dc9c029f6472())) + 1;
                        // mark image in content for accessibility using Do and BDC/EMC surround
                        for (i = 0; i < page.Contents.GetOperators().Count; i++)
                        {
                            pdo = page.Contents.GetOperators()[i] as DraneZo.Operators.Do;
                            // Only the first Do naming this image is marked; if none is found
                            // nothing is inserted, but AddFigure below still runs with the new ID.
                            if ((pdo != null) && (pdo.Name == key)) // found image
                            {
                                //we will place the operator by the image with the MCID
                                property = new System.Collections.Generic.Dictionary<string, OperandValue>();
                                property.Add(StringTable5.Lookup(-844124959), new OperandValue(mCID));
                                // insert tag content and image data
                                ((BaseOperatorCollection)page.Contents).Insert(i + 1, new DraneZo.Operators.BDC(StringTable5.Lookup(-844364748), new OperandValue(property)));
                                ((BaseOperatorCollection)page.Contents).Insert(i + 3, new DraneZo.Operators.EMC());
                                page.Contents.SetDirty(true);
                                break;
                            }
                        }

                        break;
                    case 1: //only one MCID
                        // An existing structure element gets the text set directly; otherwise the
                        // existing ID is reused and a figure is added for it below.
                        tagObj = TaggedContentHelper.GetStructElement(page.hide, structTreeRoot, imageMCIDs[0]);
                        if (tagObj != null)
                        {
                            tagObj.Set(StringTable5.Lookup(-844740074), altString);
                            return true;
                        }

                        mCID = imageMCIDs[0];
                        break;
                    default:
                        return false;
                }

                TaggedContentHelper.AddFigure(alternativeText, page, mCID);
                return true;
            }

            return false;
        }

        public Metadata Metadata
        {
            get
            {
                // Lazy: the first read parses and caches the metadata, and the result is null when
                // the image dictionary has no such entry.
                var rv = this.GetMetadata();
                return rv;
            }
        }
    }
}
