/*
 * Represents a JPEG image that can come from a file path, a stream, a raster or ready-made
 * ImageData, and writes it back out as JPEG bytes. The constructors route through Initialize,
 * which sets the width and height, builds a fresh ImageData and copies decoder parameters and
 * metadata from a JPEG source. The property accessors lock syncLock and read or update that shared
 * data object. On save, SaveToStream stamps metadata and then calls WriteImage. WriteImage emits
 * the start marker and the header segments, then the scan data from EncodeSequential,
 * EncodeProgressive or EncodeLossless, then the end marker.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Represents a JPEG image that can be loaded from a file, a stream or a raster and written back as JPEG data.
/// </summary>
internal sealed partial class JpegImage : ImageBase
{
    /// <summary>
    /// Initializes a new instance using the specified file path.
    /// </summary>
    /// <param name="filePath">The path of the source JPEG file.</param>
    /// <exception cref="T:System.ArgumentNullException"><paramref name="filePath"/> is null.</exception>
    public JpegImage(string filePath)
    {
        #region Initialization

        // The disposables list is created before the argument check, so it exists even if the
        // constructor then throws; DisposeResources adds to it and disposes everything in it.
        disposables = new System.Collections.Generic.List<GifElement>();

        #endregion

        // Check arguments
        if (filePath == null)
        {
            // Throwing here happens before Initialize runs, so a null path leaves no image source
            // attached.
            throw new ArgumentNullException(MapKeyResolver.abnc(1271290882));
        }

        // Initialize properties
        Initialize(new ImageSource(filePath));
    }

    /// <summary>
    /// Initializes a new instance using the specified stream.
    /// </summary>
    /// <param name="jpegSourceStream">The source of the JPEG image.</param>
    /// <exception cref="T:System.ArgumentNullException"><paramref name="jpegSourceStream"/> is null.</exception>
    public JpegImage(Stream jpegSourceStream)
    {
        #region Initialization

        disposables = new System.Collections.Generic.List<GifElement>();

        #endregion

        // Check arguments
        if (jpegSourceStream == null)
        {
            throw new ArgumentNullException(MapKeyResolver.abnc(1271290903));
        }

        // Initialize properties
        Initialize(new ImageSource(jpegSourceStream));
    }

    /// <summary>
    /// Initializes a new instance using the specified input raster.
    /// </summary>
    /// <param name="sourceRaster">The uncompressed input raster.</param>
    /// <exception cref="T:System.ArgumentNullException"><paramref name="sourceRaster"/> is null.</exception>
    public JpegImage(Bitmap sourceRaster)
    {
        #region Initialization

        disposables = new System.Collections.Generic.List<GifElement>();

        #endregion

        // Check arguments
        if (sourceRaster == null)
        {
            throw new ArgumentNullException(MapKeyResolver.abnc(1271290908));
        }

        // Initialize properties
        Initialize(new ImageSource(sourceRaster), sourceRaster.GetWidth(), sourceRaster.GetHeight());
    }

    /// <summary>
    /// Initializes a new instance using the specified image data.
    /// </summary>
    /// <param name="imageData">The JPEG image data.</param>
    /// <param name="width">Original image width.</param>
    /// <param name="height">Original image height.</param>
    public JpegImage(ImageData imageData, int width, int height)
    {
        #region Initialization

        disposables = new System.Collections.Generic.List<GifElement>();

        #endregion

        // Initialize properties
        data = imageData;
        // This constructor skips Initialize entirely: no source is attached through ajsf and
        // imageData is kept as given, including when it is null, so every getter that reads data
        // depends on the caller's object.
        this.width = width;
        this.height = height;
    }

    private JpegImage(int width, int height, ColorSpace colorType, ElementHandler rasterSource)
    {
        #region Initialization

        disposables = new System.Collections.Generic.List<GifElement>();

        #endregion

        // Initialize properties
        Initialize(rasterSource, width, height);

        // This switch must run after Initialize, because Initialize replaces data with a new
        // ImageData; setting the compression method first would be lost. Rgb deliberately falls
        // into the default branch, so only five color spaces are accepted.
        switch (colorType)
        {
            case ColorSpace.Grayscale:
                data.ckua(CompressionMethod.Grayscale);
                break;
            case ColorSpace.Bgr:
                data.ckua(CompressionMethod.Bgr);
                break;
            case ColorSpace.YCbCr:
                data.ckua(CompressionMethod.YCbCr);
                break;
            case ColorSpace.Cmyk:
                data.ckua(CompressionMethod.Cmyk);
                break;
            case ColorSpace.Ycck:
                data.ckua(CompressionMethod.Ycck);
                break;
            case ColorSpace.Rgb:
            default:
                throw new ArgumentOutOfRangeException(MapKeyResolver.abnc(1271290913));
        }

    }

    /// <summary>
    /// Gets the image format.
    /// </summary>
    public override ImageFormat GetFormat()
    {
        return ImageFormat.Jpeg;
    }

    /// <summary>
    /// Gets the JPEG image data.
    /// </summary>
    public ImageData GetData()
    {
        return data;
    }

    /// <summary>
    /// Gets the number of bits per pixel.
    /// </summary>
    public override int GetStride()
    {
        // The result is eight times the pixel format's cgla value, so cgla 3 yields 24. The call
        // goes through GetPixelFormat, so it throws for any bit depth that
        // CreateBaselinePixelFormat rejects.
        return 8 * GetPixelFormat().cgla();
    }

    /// <summary>
    /// Gets the comment of the image.
    /// </summary>
    public string GetDescription()
    {
        // Every data-backed getter takes syncLock. The lock is re-entrant, so methods that call
        // these getters while already holding it, such as the resolution accessors, do not
        // deadlock.
        lock (syncLock)
        {
            return data.cktt();
        }
    }

    /// <summary>
    /// Gets the application metadata of the image.
    /// </summary>
    public Metadata GetMetadata()
    {
        lock (syncLock)
        {
            return data.cktv();
        }
    }

    /// <summary>
    /// Gets the XMP metadata of the image.
    /// </summary>
    public override TextPayload GetXmp()
    {
        lock (syncLock)
        {
            return data.afxd();
        }
    }

    /// <summary>
    /// Gets the height.
    /// </summary>
    public override int GetHeight()
    {
        return height;
    }

    /// <summary>
    /// Gets horizontal resolution of an image, in pixels per inch.
    /// </summary>
    public override double GetHorizontalResolution()
    {
        lock (syncLock)
        {
            #region Get Horizontal Resolution

            // The metadata value is used only when both evur and evuz are present, so a lone
            // horizontal value is ignored. Otherwise the exif value is used, and 72 is returned
            // when there is no exif data.
            if (GetMetadata() != null && GetMetadata().evur() != null && GetMetadata().evuz() != null)
            {
                return GetMetadata().evur().dbbc();
            }

            return GetExifData() != null ? GetExifData().cvvk() : 72;

            #endregion
        }
    }

    /// <summary>
    /// Sets horizontal resolution of an image, in pixels per inch.
    /// </summary>
    public override void SetHorizontalResolution(double value)
    {
        lock (syncLock)
        {
            #region Set Horizontal Resolution

            // Both containers are created on demand, so setting a resolution always leaves the
            // image with both Metadata and ExifData populated.
            if (GetMetadata() == null)
            {
                blch(new Metadata());
            }

            GetMetadata().evui(jbx.Inch);
            // The double is truncated by the casts, so 96.7 is stored as 96 in the metadata (uint)
            // and in the exif data (short).
            GetMetadata().evus(new mhu((uint)value));

            if (GetExifData() == null)
            {
                blcj(new ExifData());
            }

            // The exif unit is forced to pixels per inch to match the inch unit written to the
            // metadata above, so both stores describe the same value.
            GetExifData().cvvf(rvh.PixelsPerInch);
            GetExifData().cvvl((short)value);

            #endregion
        }
    }

    /// <summary>
    /// Gets the JFIF information.
    /// </summary>
    public ExifData GetExifData()
    {
        lock (syncLock)
        {
            return data.cktr();
        }
    }

    /// <summary>
    /// Gets the pixel format of the image data.
    /// </summary>
    public override PixelFormat GetPixelFormat()
    {
        lock (syncLock)
        {
            return CreateBaselinePixelFormat(data.cktz(), data.ckub());
        }
    }

    /// <summary>
    /// Gets vertical resolution of an image, in pixels per inch.
    /// </summary>
    public override double GetVerticalResolution()
    {
        lock (syncLock)
        {
            #region Get Vertical Resolution

            // This uses the same precedence as the horizontal getter: metadata wins only when both
            // of its values exist, then exif, then 72.
            if (GetMetadata() != null && GetMetadata().evur() != null && GetMetadata().evuz() != null)
            {
                return GetMetadata().evuz().dbbc();
            }

            return GetExifData() != null ? GetExifData().cvvm() : 72;

            #endregion
        }
    }

    /// <summary>
    /// Sets vertical resolution of an image, in pixels per inch.
    /// </summary>
    public override void SetVerticalResolution(double value)
    {
        lock (syncLock)
        {
            #region Set Vertical Resolution

            if (GetMetadata() == null)
            {
                blch(new Metadata());
            }

            GetMetadata().evui(jbx.Inch);
            // This writes through evva rather than evus, which is how the two setters stay
            // independent even though they share the unit field.
            GetMetadata().evva(new mhu((uint)value));
            if (GetExifData() == null)
            {
                blcj(new ExifData());
            }

            GetExifData().cvvf(rvh.PixelsPerInch);
            GetExifData().cvvn((short)value);

            #endregion
        }
    }

    /// <summary>
    /// Gets the width.
    /// </summary>
    public override int GetWidth()
    {
        return width;
    }

    /// <summary>
    /// The thumbnail and preview live in fields on this object, not in data. WriteImage reads the
    /// preview of a JpegImage source when a YCCK image has no color profile.
    /// </summary>
    public Thumbnail GetThumbnail()
    {
        lock (syncLock)
        {
            return thumbnail;
        }
    }

    public void SetThumbnail(Thumbnail value)
    {
        lock (syncLock)
        {
            thumbnail = value;
        }
    }

    public Thumbnail GetPreview()
    {
        lock (syncLock)
        {
            return preview;
        }
    }

    public void SetPreview(Thumbnail value)
    {
        lock (syncLock)
        {
            preview = value;
        }
    }

    /// <summary>
    /// The icon and color profile are read from data, and WriteImage may fill both while encoding
    /// YCCK output.
    /// </summary>
    public Thumbnail GetIcon()
    {
        lock (syncLock)
        {
            return data.ckui();
        }
    }

    public Thumbnail GetColorProfile()
    {
        lock (syncLock)
        {
            return data.ckuk();
        }
    }

    /// <summary>
    /// These progressive and color-table accessors take no lock, unlike the data-backed getters.
    /// </summary>
    public bool GetIsProgressive()
    {
        return isProgressive;
    }

    public void SetIsProgressive(bool value)
    {
        isProgressive = value;
    }

    /// <summary>
    /// The array returned here is passed to WriteImage and written as the embedded profile segment
    /// whenever it is not null.
    /// </summary>
    internal byte[] GetColorTable()
    {
        return colorTable;
    }

    internal void SetColorTable(byte[] value)
    {
        colorTable = value;
    }

    #region Protected methods

    /// <summary>
    /// When adobeOnly is false and the metadata text is non-empty, it is parsed locally. In every
    /// other case the base implementation decides.
    /// </summary>
    public override DateTime ReadDateTime(bool adobeOnly)
    {
        if (!adobeOnly && GetMetadata() != null && !string.IsNullOrEmpty(GetMetadata().evtn()))
        {
            // The text must be exactly two space-separated parts, each made of three
            // colon-separated integers; any other shape throws vjz with the original text.
            string[] timeDate = GetMetadata().evtn().Split(new[] { ' ' });

            if (timeDate.Length != 2)
            {
                throw new vjz(string.Format(
                                 MapKeyResolver.abnc(1271290934), GetMetadata().evtn()));
            }

            string[] time = timeDate[0].Split(new[] { ':' });
            if (time.Length != 3)
            {
                throw new vjz(string.Format
                                 (MapKeyResolver.abnc(1271290934), GetMetadata().evtn()));
            }

            string[] date = timeDate[1].Split(new[] { ':' });
            if (date.Length != 3)
            {
                throw new vjz(string.Format
                                 (MapKeyResolver.abnc(1271290934), GetMetadata().evtn()));
            }

            // The three fields of the first part become year, month and day, and the three fields
            // of the second become hour, minute and second. Non-numeric fields make int.Parse
            // throw, and out-of-range values make the DateTime constructor throw.
            return new DateTime
                (int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2]),
                int.Parse(date[0]), int.Parse(date[1]), int.Parse(date[2]));
        }

        return base.ReadDateTime(adobeOnly);
    }

    public override void SetResolution(double horizontalResolution, double verticalResolution)
    {
        #region Method Implementation

        // Each call takes syncLock separately, so another thread can run between setting the
        // horizontal and the vertical value.
        SetHorizontalResolution(horizontalResolution);
        SetVerticalResolution(verticalResolution);

        #endregion
    }

    /// <summary>
    /// This applies the metadata's color coding to the image once through akuo, then resets the
    /// coding so that a repeated call does nothing.
    /// </summary>
    public void ApplyUnits()
    {
        #region Method Implementation

        if (GetMetadata() != null)
        {
            // Each recognized coding maps to the matching Painter value. NotSpecified changes
            // nothing, and an unknown value throws before the reset below runs.
            switch (GetMetadata().evtx())
            {
                case ozf.RgbCoding:
                    akuo(Painter.Rgb);
                    break;
                case ozf.YccCoding:
                    akuo(Painter.Ycc);
                    break;
                case ozf.CmykCoding:
                    akuo(Painter.Cmyk);
                    break;
                case ozf.RgbCodingWithAlpha:
                    akuo(Painter.RgbWithAlpha);
                    break;
                case ozf.GrayscaleCoding:
                    akuo(Painter.Grayscale);
                    break;
                case ozf.CmykCodingWithAlpha:
                    akuo(Painter.CmykWithAlpha);
                    break;
                case ozf.YccCodingWithAlpha:
                    akuo(Painter.YccWithAlpha);
                    break;
                case ozf.NotSpecified:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The reset also happens for NotSpecified, so after a successful call the stored
            // coding is always NotSpecified.
            GetMetadata().evty(ozf.NotSpecified);
        }

        #endregion
    }

    /// <exclude />
    protected override bool IsSupportedFormat(GifElement.ElementFlag renderMode)
    {
        #region Method Implementation

        // Both reading and writing are claimed unconditionally for JPEG; every other mode is left
        // to the base class.
        if (renderMode == GifElement.ElementFlag.Write ||
            renderMode == GifElement.ElementFlag.Read)
        {
            return true;
        }

        return base.IsSupportedFormat(renderMode);

        #endregion
    }

    /// <exclude />
    protected override void DisposeResources()
    {
        #region Method Implementation

        // The objects held by the metadata and exif containers are moved into disposables and
        // their references are cleared first. This way they are disposed together with the rest
        // and are not reachable afterwards through the getters.
        if (GetMetadata() != null && GetMetadata().evun() != null)
        {
            // The cast throws InvalidCastException if the stored object is not a GifElement.
            disposables.Add((GifElement)GetMetadata().evun());
            GetMetadata().evuo(null);
        }
        if (GetExifData() != null && GetExifData().cvvg() != null)
        {
            disposables.Add((GifElement)GetExifData().cvvg());
            GetExifData().cvvh(null);
        }

        // Null entries are skipped. The base cleanup runs only after all of these have been
        // disposed.
        foreach (GifElement element in disposables)
        {
            System.IDisposable disposable = element;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        base.DisposeResources();

        #endregion
    }

    /// <exclude />
    protected override void SaveMetadata()
    {
        #region Method Implementation

        // The timestamp is written only when ajrg reports true. Any failure while building it is
        // swallowed, so saving continues with whatever metadata already existed.
        if (ajrg())
        {
            try
            {
                Metadata metadata = GetMetadata();
                if (metadata == null)
                {
                    metadata = new Metadata();
                }

                // The time is taken in UTC at save time, so every save overwrites the previous
                // value.
                System.DateTime now
                    = System.DateTime.UtcNow;

                string strDateTime
                    = string.Format(MapKeyResolver.abnc(1271290966), now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);

                metadata.evto(strDateTime);
                // blch is called even when metadata came from GetMetadata, and it is what attaches
                // a newly created Metadata to the image.
                blch(metadata);
            }
            catch (System.Exception)
            {
            }
        }

        base.SaveMetadata();

        #endregion
    }

    #endregion

    #region Internal methods

    /// <summary>
    /// This builds a complete APP1 segment in memory: marker, big-endian length, six-byte
    /// signature, then the raw payload returned by evvb.
    /// </summary>
    internal static byte[] BuildExifSegment(Metadata metadata)
    {
        #region Method Implementation

        // For example, a 100-byte payload gives a length field of 108, and the full segment is 110
        // bytes because the marker is not counted.
        byte[] data = metadata.evvb();

        // 0xFFF8 bytes of payload plus the 2-byte length field and the 6-byte signature gives
        // 0x10000, which would overflow the 16-bit segment length, so payloads of that size or
        // larger are rejected.
        if (data.Length > 0xfff7)
        {
            throw new ban(MapKeyResolver.abnc(1271290758));
        }

        // The writer owns a private MemoryStream, so nothing reaches the output until the caller
        // copies the returned bytes.
        using (GifWriter writer
                   = new GifWriter(new System.IO.MemoryStream(), true))
        {
            ozc segmentWriter
                = new ozc(writer);

            #region Markers

            // APP1 marker
            byte[] markerStartArray = new byte[] { 0xFF, 0xE1 };
            segmentWriter.bqrq(markerStartArray);

            // Length: 2 + signature 6 + data
            segmentWriter.bqsi((ushort)(data.Length + 8));
            // The signature bytes count toward the length field but not toward the payload limit
            // checked above.
            byte[] exifSignature = new byte[] { (byte)0x45, (byte)0x78, (byte)0x69, (byte)0x66, 0, 0 };
            segmentWriter.bqrq(exifSignature);

            #endregion

            // Body
            segmentWriter.bqrq(data);

            // domu is read inside the using block, before the writer and its memory stream are
            // disposed.
            return writer.domu();
        }

        #endregion
    }

    /// <summary>
    /// This builds an APP1 segment holding the namespace header bytes followed by the payload text,
    /// which is serialized by btww and encoded as UTF-8.
    /// </summary>
    internal static byte[] BuildXmpSegment(TextPayload metadata)
    {
        #region Check arguments.

        if (metadata == null)
        {
            throw new ArgumentNullException(MapKeyResolver.abnc(1271290643));
        }

        #endregion

        #region Write data to file

        string xmlString
            = metadata.btww();
        byte[] byteXmlString
            = System.Text.Encoding.UTF8.GetBytes(xmlString);

        // The fixed 29 is added to the data size to form the length field, along with the 2 bytes
        // of the length field itself.
        int bodyLength
            = 29;
        int testLength
            = byteXmlString.Length + 2 + bodyLength;

        // The limit works out to 0xFFFD minus 29, which is 65504, compared against the payload
        // plus 31. The largest accepted payload is therefore 65473 UTF-8 bytes; anything longer
        // throws ban with the limit in the message.
        int maxLength
            = 0xfffd - bodyLength;

        if (testLength > maxLength)
        {
            throw new ban(string.Format(MapKeyResolver.abnc(1271290648), maxLength));
        }

        // For example, a 1000-byte payload produces a length field of 1031. The cast cannot
        // overflow because the check above keeps the value below 0xFFFD.
        ushort packLength = ((ushort)(testLength));

        string jpegNS = MapKeyResolver.abnc(1271290699);
        byte[] byteJpegNS = System.Text.Encoding.UTF8.GetBytes(jpegNS);

        using (GifWriter writer = new GifWriter(new System.IO.MemoryStream(), true))
        {
            ozc segmentWriter = new ozc(writer);

            // APP1 marker for XMP packet (ff, e1)
            byte[] markerStartArray = new byte[] { 0xFF, 0xE1 };
            segmentWriter.bqrq(markerStartArray);

            // The length field is computed from the fixed 29 rather than from the namespace bytes
            // actually written next, so the two must stay consistent for the segment to parse.
            segmentWriter.bqsi(packLength);
            segmentWriter.bqrq(byteJpegNS);
            segmentWriter.bqrq(byteXmlString);

            return writer.domu();
        }

        #endregion
    }

    /// <summary>
    /// Writes the jpeg image
    /// </summary>
    internal static void WriteImage
        (
        Bitmap bitmap, // source raster
        System.IO.Stream jpegStream, // result jpeg image stream
        ExifData jfifInfo, // jfif header
        Metadata metadata, // application metadata
        TextPayload metadataStore, // xmp-metadata
        byte[] colorTable, // embedded ICC profile
        ImageData imageData, // jpeg-specific info
        Bounds bounds
        )
    {
        #region JPEG-specific data

        // Everything is written in a fixed order: start marker, header segments, profile, Adobe
        // marker, scan data, end marker. Decoders read the segments in that order.
        lpu stream
            = new lpu(jpegStream);
        WriteStartOfImage(stream);

        // When imageData carries a resolution, it overwrites the resolution and unit in the
        // metadata passed in, creating a Metadata object if none was given. The caller's object is
        // modified in place.
        if (imageData.blhv() != null)
        {
            if (metadata == null)
            {
                metadata = new Metadata();
            }

            // Each value is stored with a denominator of 1, and the integers from dcwy and dcxa
            // are cast to uint.
            metadata.evus(new mhu((uint)imageData.blhv().dcwy(), 1u));
            metadata.evva(new mhu((uint)imageData.blhv().dcxa(), 1u));

            // Only None, Inch and Cm are mapped; None becomes the aspect-ratio unit. Any other
            // unit throws NotSupportedException after the start marker has already been written.
            jqh unit = imageData.ckva();
            switch (unit)
            {
                case jqh.None:
                    metadata.evui(jbx.AspectRatio);
                    break;
                case jqh.Inch:
                    metadata.evui(jbx.Inch);
                    break;
                case jqh.Cm:
                    metadata.evui(jbx.Centimeter);
                    break;
                default:
                    throw new System.NotSupportedException
                        (MapKeyResolver.abnc(1271290743) + unit.ToString());
            }
        }

        #region Markers definition

        // The JFIF header is optional and comes first after the start marker. The Exif and XMP
        // writers that follow each return silently when given null.
        if (jfifInfo != null)
        {
            ExifData.cvvp(jfifInfo, stream);
        }

        WriteExifSegment(stream, metadata);
        WriteXmpSegment(stream, metadataStore);

        // The comment text comes from imageData, not from the metadata, and an empty comment
        // writes no segment.
        if (!string.IsNullOrEmpty(imageData.cktt()))
        {
            WriteComment(stream, imageData.cktt());
        }

        #endregion

        #region ICC Profile is stored as jpeg marker

        // The profile and the Adobe markers below write to jpegStream directly rather than through
        // the lpu wrapper.
        if (colorTable != null)
        {
            xik iccProfile
                = new xik();
            iccProfile.ghaw(colorTable);
            iccProfile.ghay(jpegStream);
        }

        #endregion

        #region Special Coding Method

        // For YCCK output, a pooled object is keyed on a profile stream and held under its lock
        // while the profile is written. This serializes concurrent writers that share the same
        // profile object.
        if (imageData.cktz() == CompressionMethod.Ycck)
        {
            System.IO.Stream profileStream = imageData.ckuk() != null
                ? imageData.ckuk().eiku()
                : wpg.gdcg().eiku();

            // The pooled object must be returned even when writing fails, which the finally block
            // below guarantees.
            ljw pooledProfile = ObjectPool.aipd().aipe(profileStream);
            try
            {
                object profileLock = pooledProfile.bqrn();
                lock (profileLock)
                {
                    // The stream is chosen again inside the lock. The order is the image's own
                    // profile, then the preview of a JpegImage source, then the default from wpg.
                    if (imageData.ckuk() != null)
                    {
                        profileStream = imageData.ckuk().eiku();
                    }
                    else
                    {
                        JpegImage jpegImage = bitmap as JpegImage;
                        profileStream = jpegImage != null && jpegImage.GetPreview() != null
                            ? jpegImage.GetPreview().eiku()
                            : wpg.gdcg().eiku();
                    }

                    // The chosen profile stream is written into jpegStream before the Adobe
                    // marker.
                    eea.bibr(profileStream, jpegStream);

                    // Emit Adobe APP14 marker with YCCK transform
                    mqs adobeMarker = new mqs();
                    adobeMarker.dddp(100);
                    adobeMarker.dddj(0);
                    adobeMarker.dddl(0);
                    adobeMarker.dddn(2);
                    mqs.dddr(jpegStream, adobeMarker);

                    // After writing, the stream that was used is stored back on imageData. If
                    // imageData had no icon value, it is filled from wpg, so a later GetIcon or
                    // GetColorProfile reflects this save.
                    imageData.ckul(new Thumbnail(profileStream));
                    if (imageData.ckui() == null)
                    {
                        imageData.ckuj(wpg.gdch());
                    }
                }
            }
            finally
            {
                ObjectPool.aipd().aipg(pooledProfile);
            }
        }
        else if (imageData.cktz() == CompressionMethod.Bgr)
        {
            // Emit Adobe APP14 marker without color transform
            mqs adobeMarker = new mqs();
            adobeMarker.dddp(100);
            adobeMarker.dddj(0);
            adobeMarker.dddl(0);
            adobeMarker.dddn(0);
            mqs.dddr(jpegStream, adobeMarker);
        }

        #endregion

        // Baseline and sequential share one multi-pass encoder. Any other mode throws
        // ArgumentException, leaving the stream with headers but no end marker.
        switch (imageData.cktx())
        {
            case EncodingMode.Baseline:
            case EncodingMode.Sequential:
                EncodeSequential(bitmap, imageData, stream, bounds);
                break;
            case EncodingMode.Progressive:
                EncodeProgressive(bitmap, imageData, stream, bounds);
                break;
            case EncodingMode.Lossless:
                EncodeLossless(bitmap, imageData, stream, bounds);
                break;
            default:
                throw new System.ArgumentException();
        }
        #endregion

        #region Close file (Append EOI marker)

        // The end marker is written only after a mode-specific encoder returns normally.
        WriteEndOfImage(stream);

        #endregion
    }

    /// <summary>
    /// Encodes the image in sequential mode, running the passes required by the encoder.
    /// </summary>
    private static void EncodeSequential
        (
        Bitmap bitmap,
        ImageData imageData,
        lpu stream,
        Bounds bounds
        )
    {
        // Sequential encoding may make up to three passes over the raster. Each pass creates a new
        // encoder and scan writer that receive the statistics or tables produced by the previous
        // pass.
        Transform transform
            = new Transform();
        // The target format comes from the compression method and bit depth, so only 8- or 12-bit
        // samples reach the encoder here.
        PixelFormat pixelFormat = CreateBaselinePixelFormat(imageData.cktz(), imageData.ckub());

        // Whole raster is converted to requested pixel format
        Bounds fullBounds
            = new Bounds(0, 0, bounds.bfft(), bounds.bffv());

        System.Collections.Generic.List<exc[]> tables
            = null;
        ied statistics
            = null;
        bsi pass
            = bsi.Initial;

        bool running
            = true;

        // The loop ends only when a pass completes as Final. Initial then moves to Intermediate or
        // straight to Final, and Intermediate moves to Final.
        while (running)
        {
            using (mnc encoder = new mnc(fullBounds, imageData, stream, pixelFormat, pass, tables, bitmap.ajur()))
            {
                yjd scanWriter = new yjd(stream, imageData, fullBounds, pixelFormat, encoder, pass, statistics);

                #region Perform the encoding

                transform.eiag(pixelFormat);

                // The area is the raster bounds from aktl clipped by the requested bounds. If it
                // has no width or height, no pixels are fed, but the pass bookkeeping below still
                // runs.
                Bounds area
                    = Bounds.bfgm(bitmap.aktl(), bounds);

                // The direct path is used only when the raster supports it through ajrt, its
                // format id matches the target, and the output is not YCCK. Otherwise every pixel
                // goes through the converter.
                if (area.bfft() > 0 && area.bffv() > 0)
                {
                    // Check if the raster can be passed directly
                    if (bitmap.ajrt() &&
                        transform.eiaf().cgkz() == bitmap.GetPixelFormat().cgkz()
                        && imageData.cktz() != CompressionMethod.Ycck)
                    {
                        transform.eiai(null);
                        transform.eiao(bitmap.ajrk());
                        transform.eiaq(bitmap.ajrm());
                        transform.eiam(bitmap.ajri());
                        // The stride is the bounds width times the format's cgla value, so a width
                        // of 640 with cgla 3 gives 1920.
                        transform.eias(bounds.bfft() * transform.eiaf().cgla());

                        using (siy handler = new siy(bitmap, transform, bounds, scanWriter))
                        {
                            bitmap.ajte(area, area, transform, handler);
                        }
                    }
                    else
                    {
                        // The options are wrapped in layers: the loader is innermost, dithering
                        // wraps it, and inversion wraps both, so inversion sees the data first.
                        mng converter
                            = mng.dcky(scanWriter, imageData);

                        using (tua loader = new tua(bitmap, bounds, converter, bitmap.aktn()))
                        {
                            LayoutOptions options
                                = loader;

                            #region Apply dithering

                            // In sequential mode, dithering depends only on ajry, whereas the
                            // progressive and lossless encoders also require aktv.
                            if (bitmap.ajry())
                            {
                                ColorPalette palette = bitmap.ajsb();
                                int firstColor = palette.cecw();
                                palette = bitmap.afbz();
                                options = new sfz(firstColor, palette.cecw(), options);
                            }
                            #endregion

                            #region Invert color
                            // Inversion needs both the raster's ajsa flag and the imageData ckuy
                            // flag.
                            if (bitmap.ajsa() && imageData.ckuy())
                            {
                                ColorPalette palette = ColorPalette.cece();
                                options = new bzm(palette.cecw(), options);
                            }
                            #endregion

                            bitmap.ajsx(area, options);
                        }
                    }
                }

                #endregion

                #region Check the pass

                if (scanWriter != null)
                {
                    // The scan writer is finished first, and its pass value then replaces the
                    // local one, so the transitions below follow what the writer reports.
                    scanWriter.gnaj(true);
                    pass = scanWriter.gnag();
                }

                // After the initial pass, the collected statistics are kept for the next writer.
                // mnc.dcjo decides whether an intermediate pass is needed to build tables.
                if (pass == bsi.Initial)
                {
                    statistics = scanWriter.gnaf();
                    pass = mnc.dcjo(imageData) ? bsi.Intermediate : bsi.Final;
                }
                else if (pass == bsi.Intermediate)
                {
                    // The tables are read from the encoder before the using block disposes it, and
                    // they are passed to the final pass's encoder.
                    tables = encoder.dcjc();
                    pass = bsi.Final;
                }
                else if (pass == bsi.Final)
                {
                    running = false;
                }

                #endregion
            }
        }
    }

    /// <summary>
    /// Encodes the image in progressive mode.
    /// </summary>
    private static void EncodeProgressive
        (
        Bitmap bitmap,
        ImageData imageData,
        lpu stream,
        Bounds bounds
        )
    {
        // Progressive encoding runs a single pass: one frame writer and one scan writer receive
        // the whole area.
        Transform transform
            = new Transform();
        // Only bit depths from 2 to 8 are accepted here, unlike the 8 or 12 required by the
        // baseline format.
        PixelFormat pixelFormat = CreateProgressivePixelFormat(imageData.cktz(), imageData.ckub());

        Bounds area
            = Bounds.bfgm(bitmap.aktl(), bounds);

        // The frame writer is disposed on every exit, including the early return on the direct
        // path and an empty area, where nothing is fed.
        using (fgb frameWriter = new fgb(new Bounds(qng.eavj(), area.bffn()), imageData, stream, bitmap.ajur()))
        {
            #region Perform the encoding

            jcz scanWriter
                = new jcz(stream, pixelFormat, frameWriter);

            transform.eiag(pixelFormat);

            if (area.bfft() > 0 && area.bffv() > 0)
            {
                // Check if the raster can be passed directly
                if (bitmap.ajrt() &&
                    transform.eiaf().cgkz() == bitmap.GetPixelFormat().cgkz()
                    && imageData.cktz() != CompressionMethod.Ycck)
                {
                    transform.eiai(null);
                    transform.eiao(bitmap.ajrk());
                    transform.eiaq(bitmap.ajrm());
                    transform.eiam(bitmap.ajri());
                    transform.eias(bounds.bfft() * transform.eiaf().cgla());

                    using (siy handler = new siy(bitmap, transform, bounds, scanWriter))
                    {
                        bitmap.ajte(area, area, transform, handler);
                    }

                    // Returning inside the using block still disposes the frame writer, so the
                    // direct path skips the converter without leaving the frame unfinished.
                    return;
                }

                mng converter
                    = mng.dcky(scanWriter, imageData);

                using (tua loader = new tua(bitmap, bounds, converter, bitmap.aktn()))
                {
                    LayoutOptions options
                        = loader;

                    #region Apply dithering

                    // Dithering here needs both ajry and aktv.
                    if (bitmap.ajry() && bitmap.aktv())
                    {
                        ColorPalette palette = bitmap.ajsb();
                        int firstColor = palette.cecw();
                        palette = bitmap.afbz();
                        options = new sfz(firstColor, palette.cecw(), options);
                    }
                    #endregion

                    #region Invert color
                    if (bitmap.ajsa() && imageData.ckuy())
                    {
                        ColorPalette palette = ColorPalette.cece();
                        options = new bzm(palette.cecw(), options);
                    }
                    #endregion

                    bitmap.ajsx(area, options);
                }
            }

            #endregion
        }
    }

    /// <summary>
    /// Encodes the image in lossless mode.
    /// </summary>
    private static void EncodeLossless
        (
        Bitmap bitmap,
        ImageData imageData,
        lpu stream,
        Bounds bounds
        )
    {
        // Lossless encoding first fills an fpf parameter object. The order matters: bpww is called
        // only after the size, settings and both predictor arrays are set.
        PixelFormat pixelFormat = CreateLosslessPixelFormat(imageData.cktz(), imageData.ckub());

        Bounds area
            = Bounds.bfgm(bitmap.aktl(), bounds);

        fpf parameters
            = new fpf();
        parameters.bpvt(area.bfft());
        parameters.bpvv(area.bffv());
        parameters.bpwd(imageData.ckum());
        parameters.bpwf(imageData.ckuo());
        parameters.bpwh(imageData.ckuq());
        parameters.bpvx(imageData.ckub());
        parameters.bpwb(pixelFormat.cgla());

        #region Prepare data for Predictor blocks

        // Each per-component array falls back to all ones when imageData has none. A non-null
        // array must hold at least bpwa entries, or indexing it throws.
        byte[] firstSource = imageData.ckus();
        byte[] secondSource = imageData.ckuu();

        byte[] firstValues = new byte[parameters.bpwa()];
        byte[] secondValues = new byte[parameters.bpwa()];
        for (int index = 0; index < parameters.bpwa(); index++)
        {
            firstValues[index] = firstSource == null ? (byte)1 : firstSource[index];
            secondValues[index] = secondSource == null ? (byte)1 : secondSource[index];
        }

        parameters.bpwl(firstValues);
        parameters.bpwn(secondValues);
        // bpww runs last so that it sees every value set above.
        parameters.bpww();
        #endregion

        // As in progressive mode, the scan writer is disposed on every path, including the early
        // return.
        using (wam scanWriter = new wam(stream, parameters, new Bounds(qng.eavj(), area.bffn()), bitmap.ajur()))
        {
            Transform transform
                = new Transform();
            transform.eiag(pixelFormat);

            if (area.bfft() > 0 && area.bffv() > 0)
            {
                // Check if the raster can be passed directly
                if (bitmap.ajrt() &&
                    transform.eiaf().cgkz() == bitmap.GetPixelFormat().cgkz()
                    && imageData.cktz() != CompressionMethod.Ycck)
                {
                    transform.eiai(null);
                    transform.eiao(bitmap.ajrk());
                    transform.eiaq(bitmap.ajrm());
                    transform.eiam(bitmap.ajri());
                    transform.eias(bounds.bfft() * transform.eiaf().cgla());

                    using (siy handler = new siy(bitmap, transform, bounds, scanWriter))
                    {
                        bitmap.ajte(area, area, transform, handler);
                    }

                    return;
                }

                mng converter
                    = mng.dcky(scanWriter, imageData);

                using (tua loader = new tua(bitmap, bounds, converter, bitmap.aktn()))
                {
                    LayoutOptions options
                        = loader;

                    #region Apply dithering
                    // The same dithering and inversion layering as in the other encoders is
                    // applied before the area is read.
                    if (bitmap.ajry() && bitmap.aktv())
                    {
                        ColorPalette palette = bitmap.ajsb();
                        int firstColor = palette.cecw();
                        palette = bitmap.afbz();
                        options = new sfz(firstColor, palette.cecw(), options);
                    }
                    #endregion

                    #region Invert color
                    if (bitmap.ajsa() && imageData.ckuy())
                    {
                        ColorPalette palette = ColorPalette.cece();
                        options = new bzm(palette.cecw(), options);
                    }
                    #endregion

                    bitmap.ajsx(area, options);
                }
            }
        }
    }

    /// <summary>
    /// Creates the pixel format for sequential coding.
    /// </summary>
    /// <param name="a">The compression method.</param>
    /// <param name="b">Bits per sample.</param>
    private static PixelFormat CreateBaselinePixelFormat(CompressionMethod a,
        int
        // number of bits per sample
            b)
    {
        // Only 8 and 12 bits per sample are accepted, and any other depth throws
        // NotSupportedException. Rgb and other unlisted methods throw ArgumentOutOfRangeException.
        if (b == 0x08 ||
            b == 0x0c)
        {
            PixelFormat result;

            switch (a)
            {
                case CompressionMethod.Grayscale:
                    result = PixelFormat.cglf(b);
                    break;
                case CompressionMethod.YCbCr:
                    result = PixelFormat.cglm(b);
                    break;
                case CompressionMethod.Cmyk:
                    result = PixelFormat.cgln(b);
                    break;
                case CompressionMethod.Bgr:
                    result = PixelFormat.cglh(b);
                    break;
                case CompressionMethod.Ycck:
                    result = PixelFormat.cglp(b);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(MapKeyResolver.abnc(1271290573));
            }

            return result;
        }
        else
        {
            throw new System.NotSupportedException
                (MapKeyResolver.abnc(1271290516));
        }
    }

    /// <summary>
    /// Creates the pixel format for progressive coding.
    /// </summary>
    private static PixelFormat CreateProgressivePixelFormat(CompressionMethod colorType,
        byte
        // maximum bit count for all data
            c)
    {
        // Check arguments
        if (c < 2 || c > 0x10)
        {
            throw new System.NotSupportedException
                (MapKeyResolver.abnc(1271290578));
        }

        // Depths from 9 to 16 pass the first check but are rejected here with a different message.
        // A depth of 12, for example, throws at this point, while 20 throws at the first check.
        if (c > 0x08)
        {
            throw new System.NotSupportedException
                (MapKeyResolver.abnc(1271290376));
        }

        // Create format
        PixelFormat result;

        // Bgr maps to the same factory as in the baseline case. Each method maps to one
        // PixelFormat factory, called with the depth.
        switch (colorType)
        {
            case CompressionMethod.Grayscale: result = PixelFormat.cglf(c); break;
            case CompressionMethod.YCbCr: result = PixelFormat.cglm(c); break;
            case CompressionMethod.Bgr: result = PixelFormat.cglh(c); break;
            case CompressionMethod.Cmyk: result = PixelFormat.cgln(c); break;
            case CompressionMethod.Ycck: result = PixelFormat.cglp(c); break;
            default:
                throw new ArgumentOutOfRangeException(MapKeyResolver.abnc(1271290447));
        }

        return result;
    }

    /// <summary>
    /// Creates the pixel format for lossless coding.
    /// </summary>
    private static PixelFormat CreateLosslessPixelFormat(CompressionMethod colorType, byte c)
    {
        // Check arguments
        if (c < 2 || c > 0x10)
        {
            throw new System.NotSupportedException
                (MapKeyResolver.abnc(1271290452));
        }

        // This uses the same two-step range check as progressive: outside 2 to 16 throws first,
        // then 9 to 16 throws here, so the usable range is 2 to 8.
        if (c > 0x08)
        {
            throw new System.NotSupportedException
                (MapKeyResolver.abnc(1271290242));
        }

        // Create format
        PixelFormat result;

        switch (colorType)
        {
            case CompressionMethod.Grayscale: result = PixelFormat.cglf(c); break;
            case CompressionMethod.YCbCr: result = PixelFormat.cglm(c); break;
            case CompressionMethod.Bgr: result = PixelFormat.cglh(c); break;
            case CompressionMethod.Cmyk: result = PixelFormat.cgln(c); break;
            case CompressionMethod.Ycck: result = PixelFormat.cglp(c); break;
            default:
                throw new ArgumentOutOfRangeException(MapKeyResolver.abnc(1271290315));
        }

        return result;
    }

    /// <exclude />
    protected override void SaveToStream(System.IO.Stream stream)
    {
        #region Method Implementation

        // Update the metadata before writing
        SaveMetadata();

        // SaveMetadata runs first so that the timestamp and the created metadata are already in
        // place when GetMetadata is read for the arguments. The bounds come from aktl.
        WriteImage
            (this, stream,
            GetExifData(), GetMetadata(), GetXmp(), GetColorTable(),
            data, aktl());

        #endregion
    }

    /// <exclude />
    protected override void SetDimensionsCore(int width, int height)
    {
        #region Method Implementation

        // Write source dimensions
        this.width = width;
        // Only the stored size changes here; data and any attached source stay as they are.
        this.height = height;

        #endregion
    }

    #endregion

    /// <summary>
    /// Writes the application metadata segment into specified file stream.
    /// </summary>
    /// <param name="fileStream">The file stream where the data is to be written.</param>
    /// <param name="metadata">The metadata to be written.</param>
    private static void WriteExifSegment
        (
        GifWriter fileStream,
        Metadata metadata
        )
    {
        // Null metadata writes nothing, so no APP1 Exif segment appears in the output.
        if (metadata == null)
        {
            return;
        }

        byte[] segmentData
            = BuildExifSegment(metadata);
        // The whole segment, including the marker and length, is written in one call at the
        // current stream position.
        fileStream.aclb(segmentData, 0, segmentData.Length);
    }

    /// <summary>
    /// Writes the xmp metadata into specified file stream.
    /// </summary>
    /// <param name="fileStream">The file stream.</param>
    /// <param name="metadataStore">The xmp-metadata.</param>
    private static void WriteXmpSegment(GifWriter fileStream, TextPayload metadataStore)
    {
        // Check arguments
        if (metadataStore == null)
        {
            // A null payload skips the segment. A non-null one that is too large makes
            // BuildXmpSegment throw partway through writing the file.
            return;
        }

        // Prepare data
        byte[] segmentData
            = BuildXmpSegment(metadataStore);

        // Write data
        fileStream.aclb(segmentData, 0, segmentData.Length);
    }

    /// <summary>
    /// Marks the start of image.
    /// </summary>
    /// <param name="imageFile">The stream.</param>
    private static void WriteStartOfImage
        (
        GifWriter
            imageFile)
    {
        // Write SOI
        imageFile.domt(0xFF);
        // The start marker is always the first two bytes, because WriteImage calls this before
        // anything else.
        imageFile.domt(0xD8);
    }

    /// <summary>
    /// Marks the end of image.
    /// </summary>
    /// <param name="imageFile">Stream object.</param>
    private static void WriteEndOfImage
        (
        lpu
            imageFile)
    {
        // Write EOI
        imageFile.domt(0xFF);
        // The end marker is the last thing written and is reached only if encoding succeeded.
        imageFile.domt(0xD9);
    }

    /// <summary>
    /// Saves a comment segment to a stream.
    /// </summary>
    /// <param name="a">The file stream.</param>
    /// <param name="comment">The comment.</param>
    private static void WriteComment
        (
        GifWriter
            a,
        string
            comment)
    {
        // Check whether a comment exists
        if (string.IsNullOrEmpty(comment))
        {
            // Null or empty text writes no segment at all.
            return;
        }

        // Prepare data
        ozc segmentWriter
            ;

        byte[] commentBytes
            = System.Text.Encoding.UTF8.GetBytes(comment);

        // The limit of 0xFFFD keeps the length field, which is the byte count plus 2, within 16
        // bits. For example, a 2-byte comment gets a length of 4.
        if (commentBytes.Length > 0xfffd)
        {
            throw new ban("The comment is too long to be stored in a JPEG comment segment.");
        }

        byte[] segmentData;
        // The segment is built in a private memory stream and copied to the output only after it
        // is complete.
        using (GifWriter writer = new GifWriter(new System.IO.MemoryStream(), true)
            )
        {
            #region Write comment

            segmentWriter = new ozc(writer);

            // JPEG comment marker
            byte[] commentStartArray = new byte[] { 0xFF, 0xFE };
            segmentWriter.bqrq(commentStartArray);

            // Length = 2 + Data.Length
            segmentWriter.bqsi((ushort)(commentBytes.Length + 2));

            // Write value of comment
            segmentWriter.bqrq(commentBytes);
            #endregion

            segmentData = writer.domu();
        }
        // Write data
        a.aclb(segmentData, 0, segmentData.Length);
    }

    private void Initialize(ImageSource source)
    {
        // The width and height are read from the object returned by gnzl, so that object must
        // already exist when the source is constructed.
        Initialize(source, source.gnzl().GetWidth(),
            source.gnzl().GetHeight());
    }

    private void Initialize(ElementHandler source, int a, int b)
    {
        // Initialize global variables
        ajsf(source);
        // The size is set before data is replaced, and data is always a new ImageData here,
        // discarding any earlier one.
        width = a;
        height = b;


        data = new ImageData();

        kjn
            decoder
            = source as kjn;

        // Only decoder-backed sources pass on coding parameters; other sources leave the new
        // ImageData at its defaults.
        if (decoder != null)
        {
            // Copy the lossless coding parameters from the decoder
            if (decoder.cpfp() == EncodingMode.Lossless)
            {
                // The lossless settings are copied only when the decoder reports lossless mode.
                data.ckun(decoder.cpfq().flnp().ecxe);
                data.ckup((rvy)decoder.cpfq().flnp().ecxd);
                data.ckur(decoder.cpfq().flnr());
            }

            tst[]
                components
                    = decoder.cpfq().flnl().goav();

            byte[] firstValues
                = new byte[components.Length];
            byte[] secondValues
                = new byte[components.Length];

            // The two per-component values are collected in component order, one array entry per
            // component.
            for (var index = 0; index < components.Length; index++)
            {
                firstValues[index]
                    = components[index].eupb();
                secondValues[index]
                    = components[index].eupv();
            }

            data.ckut(firstValues);
            data.ckuv(secondValues);

            // The decoder's encoding mode is stored last, so a re-save uses the same mode the
            // source was read with.
            data.ckty(decoder.cpfp());
        }

        ImageSource
            imageSource
            = source as ImageSource;

        // When the source wraps another JpegImage, its metadata, comment, exif data and XMP are
        // carried over by reference through its locked getters.
        if (imageSource != null &&
            imageSource.gnzl() != null)
        {
            JpegImage sourceImage
                = imageSource.gnzl() as JpegImage;
            if (sourceImage != null)
            {
                data.cktw(sourceImage.GetMetadata());
                data.cktu(sourceImage.GetDescription());
                data.ckts(sourceImage.GetExifData());
                data.afxe(sourceImage.GetXmp());
            }
        }
    }

    internal static JpegImage Create(int width, int height, ColorSpace colorType, ElementHandler rasterSource)
    {
        // This factory is the only way to reach the private constructor, which rejects Rgb and any
        // unlisted color space.
        return new JpegImage(width, height, colorType, rasterSource);
    }
}
