/*
 * Holds an image's size, bit depth, labels, compression kind and encoding options, and writes the
 * image out as JPEG 2000. Constructors and factories gather a source and its size through
 * LoadImage. WriteData then passes the encoder itself, its parameters and its Bounds to
 * WriteImage. WriteImage builds a three-band 8-bit frame with BuildFrame and copies the parameters
 * onto a BitWriter. It then writes either a JP2 file-format block or a raw codestream block,
 * depending on the compression kind, and for JP2 output embeds a profile afterwards.
 */
using System;
using System.IO;

/// <summary>
/// Represents the Jpeg2000 image encoder
/// </summary>
internal sealed class Jpeg2000Encoder : ImageEncoderBase
{
    private int width;

    private int height;

    /// <summary>
    /// Starts as a fresh ImageHeader in every constructor and can be replaced later through
    /// SetHeader.
    /// </summary>
    private ImageHeader header;

    /// <summary>
    /// Shared store for bit depth, labels, compression, options and resolution. WriteImage reads it
    /// at write time, so values set on this class take effect at the next write.
    /// </summary>
    private EncodingParameters parameters;

    /// <summary>
    /// Assigned only by the constructor that takes an ImageHeader; it stays null for every other
    /// constructor.
    /// </summary>
    private SourceInfoSet sourceInfo;

    private DateTime timestamp;

    #region Constructors

    /// <summary>
    /// Create Jpeg2000 image from file name
    /// </summary>
    /// <param name="fileName">File containing image source</param>
    /// <param name="bitDepth">Bits per pixel</param>
    public Jpeg2000Encoder(String fileName, int bitDepth)
    {
        header = new ImageHeader();
        parameters = new EncodingParameters();
        // The null check runs before any reading, so a null name throws ArgumentNullException
        // before an ImageReader is created.
        if (fileName == null)
            throw new ArgumentNullException(StringTable.GetString(-75463972));

        // Load image
        ImageReader reader = new ImageReader(fileName);
        // Width and height come from the decoded image, while the bit depth is the caller's value;
        // LoadImage does not check that the two agree.
        LoadImage(reader, reader.GetImage().Width, reader.GetImage().Height, bitDepth);
    }

    /// <summary>
    /// Create Jpeg2000 image from stream
    /// </summary>
    /// <param name="stream">Stream containing image source</param>
    /// <param name="bitDepth">Bits per pixel</param>
    public Jpeg2000Encoder(Stream stream, int bitDepth)
    {
        header = new ImageHeader();
        parameters = new EncodingParameters();
        if (stream == null)
            throw new ArgumentNullException(StringTable.GetString(-75463989));

        // Load image
        ImageReader reader = new ImageReader(stream);
        LoadImage(reader, reader.GetImage().Width, reader.GetImage().Height, bitDepth);
    }

    /// <summary>
    /// Create Jpeg2000 image from parameters
    /// </summary>
    /// <param name="width">Image width</param>
    /// <param name="height">Image height</param>
    /// <param name="bpp">Bits per pixel</param>
    public Jpeg2000Encoder(int width, int height, int bpp)
    {
        header = new ImageHeader();
        parameters = new EncodingParameters();
        // Only 24 bits per pixel is accepted, and any other value throws InvalidBitDepthException.
        // No source is set here; only the size and depth are stored.
        if (bpp != 24)
            throw new InvalidBitDepthException(StringTable.GetString(-75463994));
        this.width = width;
        this.height = height;

        parameters.BitDepth = bpp;
    }

    /// <summary>
    /// Create Jpeg2000 image from an image source
    /// </summary>
    /// <param name="source">Image source</param>
    /// <param name="bitDepth">Bits per pixel</param>
    public Jpeg2000Encoder(ImageSourceBase source, int bitDepth)
    {
        header = new ImageHeader();
        parameters = new EncodingParameters();
        if (source == null)
            throw new ArgumentNullException(StringTable.GetString(-75464177));

        LoadImage(source, source.Width, source.Height, bitDepth);
    }

    private Jpeg2000Encoder(int width, int height, ImageSource2 image, int bitDepth, string[] labels, EncodingOptionsSet options)
    {
        header = new ImageHeader();
        parameters = new EncodingParameters();
        LoadImage(image, width, height, bitDepth);
        parameters.Labels = labels;
        parameters.EncodingOptions = options;
    }

    private Jpeg2000Encoder(ImageHeader jpeg, string[] labels, CompressionKind compression,
        EncodingOptionsSet options, SourceInfoSet info, ImageSource2 image)
    {
        header = new ImageHeader();
        parameters = new EncodingParameters();
        // Bit depth is the first component's precision times the component count, so three 8-bit
        // components give 24. Width and height are also taken from the first component only.
        int bitDepth = (int)(jpeg.Components[0].Precision * jpeg.ComponentCount);
        int imageWidth = (int)jpeg.Components[0].Width;
        int imageHeight = (int)jpeg.Components[0].Height;
        sourceInfo = info;
        parameters.Labels = labels;
        parameters.Compression = compression;
        // info must not be null, because its Primary entry is read here.
        parameters.ColorSpecification = info.Primary.ColorSpecification;
        parameters.EncodingOptions = options;
        LoadImage(image, imageWidth, imageHeight, bitDepth);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets or sets the encoding options of the image.
    /// </summary>
    public override EncodingOptionsSet EncodingOptions
    {
        get { return parameters.EncodingOptions; }
        set { parameters.EncodingOptions = value; }
    }

    public override ImageFormat Format
    {
        get
        {
            return ImageFormat.Jpeg2000;
        }
    }

    public override ColorModel PixelFormat
    {
        get
        {
            ColorModel result = ColorModel.Rgb24();
            // 16 maps to Rgb16 and 32 to Argb32; 24 and every other depth fall back to Rgb24.
            switch (parameters.BitDepth)
            {
                case 16 :
                    result = ColorModel.Rgb16();
                    break;

                case 24 :
                    result = ColorModel.Rgb24();
                    break;

                case 32 :
                    result = ColorModel.Argb32();
                    break;
            }

            return result;
        }
    }

    public override int Stride
    {
        // Bytes per row, using integer division of the bit depth. For example, 100 pixels at 24
        // bits give 300, while a 12-bit depth counts as one byte per pixel and gives 100.
        get { return width * (parameters.BitDepth / 8); }
    }

    public override int Width
    {
        get { return width; }
    }

    public override int Height
    {
        get { return height; }
    }

    public override int BitDepth
    {
        get { return parameters.BitDepth; }
    }

    public override double HorizontalResolution
    {
        get
        {
            if (parameters == null)
            {
                return 72d;
            }

            return parameters.HorizontalResolution;
        }
        set
        {
            // Besides storing the value, this marks the resolution as explicitly given.
            parameters.ResolutionSet = true;
            parameters.HorizontalResolution = value;
        }
    }

    public override double VerticalResolution
    {
        get
        {
            if (parameters == null)
            {
                return 72d;
            }

            return parameters.VerticalResolution;
        }
        set
        {
            parameters.ResolutionSet = true;
            parameters.VerticalResolution = value;
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Gets the comment labels of the image
    /// </summary>
    public string[] Labels()
    {
        return parameters.Labels;
    }

    /// <summary>
    /// Sets the comment labels of the image
    /// </summary>
    public void SetLabels(string[] labels)
    {
        parameters.Labels = labels;
    }

    /// <summary>
    /// Gets the compression kind of the image
    /// </summary>
    public CompressionKind Compression()
    {
        return parameters.Compression;
    }

    internal DateTime Timestamp()
    {
        return timestamp;
    }

    internal void SetTimestamp(DateTime value)
    {
        timestamp = value;
    }

    internal ImageHeader Header()
    {
        return header;
    }

    internal void SetHeader(ImageHeader value)
    {
        header = value;
    }

    internal SourceInfoSet SourceInfo()
    {
        return sourceInfo;
    }

    internal static Jpeg2000Encoder Create(int width, int height, ImageSource2 image, int bitDepth, string[] labels, EncodingOptionsSet options)
    {
        return new Jpeg2000Encoder(width, height, image, bitDepth, labels, options);
    }

    /// <summary>
    /// Options comes before compression in this signature; the two are swapped when passed to the
    /// private constructor.
    /// </summary>
    internal static Jpeg2000Encoder Create(ImageHeader jpeg, string[] labels, EncodingOptionsSet options, CompressionKind compression, SourceInfoSet info, ImageSource2 image)
    {
        return new Jpeg2000Encoder(jpeg, labels, compression, options, info, image);
    }

    internal static void WriteImage(ImageSourceBase source, Stream output, EncodingParameters parameters, CmykTile bounds)
    {
        BitWriter writer = BitWriter.CreateDefault();
        ImageFrame frame = BuildFrame(source, bounds);
        // A frame with fewer than three components gets transform 0; any other frame gets 1.
        writer.ComponentTransform = (byte)(frame.ComponentCount < 3u ? 0 : 1);
        writer.Comments = parameters.Labels;
        writer.Rate = parameters.Rate;
        writer.Levels = parameters.Levels;
        writer.TileSize = parameters.TileSize;
        // When layer rates are given, LayerCount is reset and then incremented once per copied
        // rate, so it ends equal to LayerRates.Length. Without layer rates, the writer keeps its
        // default layers.
        if (parameters.LayerRates != null)
        {
            writer.LayerCount = 0;
            for (int i = 0; i < parameters.LayerRates.Length; i++)
            {
                writer.LayerRates[i] = parameters.LayerRates[i];
                writer.LayerCount = writer.LayerCount + 1;
            }
        }

        // Jp2 writes a file-format block through MetadataWriter. J2k writes a codestream block
        // through ColorWriter, taking only the body from its metadata part. Any other compression
        // kind writes nothing here.
        switch (parameters.Compression)
        {
            case CompressionKind.Jp2:
                EncoderBlock fileBlock = BlockFactory.Create(BlockKind.FileFormat);
                MetadataWriter.WriteHeader(fileBlock.MetadataPart, writer, frame);
                MetadataWriter.WriteFrame(fileBlock.MetadataPart, frame, output);
                MetadataWriter.WriteBody(fileBlock.MetadataPart, output);
                MetadataWriter.WriteTrailer(fileBlock.MetadataPart, output);
                break;

            case CompressionKind.J2k:
                EncoderBlock codestreamBlock = BlockFactory.Create(BlockKind.Codestream);
                ColorWriter.WriteHeader(codestreamBlock.ColorPart, writer, frame);
                ColorWriter.WriteFrame(codestreamBlock.ColorPart, frame, output);
                MetadataWriter.WriteBody(codestreamBlock.ColorPart.MetadataPart, output);
                ColorWriter.WriteTrailer(codestreamBlock.ColorPart, output);
                break;
        }

        // Profile embedding runs after the image data has been written, and only for Jp2 output
        // that has options set.
        if (parameters.EncodingOptions != null && parameters.Compression == CompressionKind.Jp2)
        {
            ProfileEmbedder embedder = new ProfileEmbedder(parameters.EncodingOptions);
            embedder.Embed(output, true);
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Only the stored size changes; the source and bit depth are left as they are.
    /// </summary>
    protected override void ApplySize(int width, int height)
    {
        this.width = width;
        this.height = height;
    }

    protected override bool SupportsFormat(ImagingTypes.ImageFormatKind kind)
    {
        // The Jpeg2000 and Jp2 kinds both count as supported; every other kind is decided by the
        // base class.
        if (kind == ImagingTypes.ImageFormatKind.Jpeg2000 || kind == ImagingTypes.ImageFormatKind.Jp2)
        {
            return true;
        }

        return base.SupportsFormat(kind);
    }

    protected override void WriteData(Stream stream)
    {
        // WriteLock is called before the stream is wrapped. The wrapper is disposed once
        // WriteImage returns, including when it throws.
        WriteLock();
        using (BaseStream output = new BaseStream(stream))
        {
            WriteImage(this, output.Stream, parameters, Bounds);
        }
    }

    private static ImageFrame BuildFrame(ImageSourceBase source, CmykTile bounds)
    {
        ColorSpaceKind colorSpace = ColorSpaceKind.Srgb;
        // The bands are always three unsigned 8-bit channels at full resolution, sized to bounds,
        // whatever the stored bit depth is.
        ImageBand[] bands = new ImageBand[3];
        for (int c = 0; c < 3; c++)
        {
            bands[c] = new ImageBand();
            bands[c].Precision = 8u;
            bands[c].SampleBits = 8u;
            bands[c].Sign = 0u;
            bands[c].SubsamplingX = 1u;
            bands[c].SubsamplingY = 1u;
            bands[c].Width = (uint)bounds.Width;
            bands[c].Height = (uint)bounds.Height;
        }

        // Cancellation is checked once before the frame is allocated and again at the start of
        // each copied row.
        CancellationState cancellation = CancellationState.Current;
        if (cancellation != null && cancellation.IsCancelled)
        {
            throw new OperationCanceledException(StringTable.GetString(-75470565));
        }

        ImageFrame frame = ImageFrame.Create(3u, bands, colorSpace);
        frame.X0 = 0u;
        frame.Y0 = 0u;
        frame.X1 = (uint)bounds.Width;
        frame.Y1 = (uint)bounds.Height;

        // Only the part of bounds that overlaps the source is copied. If the two don't overlap,
        // the frame is returned with no pixels copied.
        CmykTile area = CmykTile.Intersect(bounds, source.Bounds);
        if (area.Width > 0 && area.Height > 0)
        {
            CmykTile sourceBounds = source.Bounds;
            // The offset is the source origin minus the bounds origin, and it is added to the
            // area's position. For example, bounds at (10, 20) and a source at (0, 0) give an
            // offset of (-10, -20), so an overlap starting at (10, 20) lands at (0, 0).
            RegionOffset offset = new RegionOffset(sourceBounds.X - bounds.X, sourceBounds.Y - bounds.Y);
            int[] pixels = ReadPixels(source, area);
            area.X = area.X + offset.X;
            area.Y = area.Y + offset.Y;
            // Frame data is row-major with a row length of bounds.Width. A shifted area.Y of 2
            // with a width of 100 starts at index 200, and each row then adds area.X.
            int rowStart = area.Y * bounds.Width;
            int index = 0;
            for (int row = 0; row < area.Height; row++)
            {
                if (cancellation != null && cancellation.IsCancelled)
                {
                    throw new OperationCanceledException(StringTable.GetString(-75470565));
                }

                int position = rowStart + area.X;
                for (int column = 0; column < area.Width; column++)
                {
                    // pixels is consumed in order, area.Width values per row. Bits 16–23 go to the
                    // first band, bits 8–15 to the second and bits 0–7 to the third, so 0xFF8040
                    // yields 255, 128 and 64. Higher bits are dropped.
                    int pixel = pixels[index];
                    frame.Components[0].Data[position] = pixel >> 16 & 255;
                    frame.Components[1].Data[position] = pixel >> 8 & 255;
                    frame.Components[2].Data[position] = pixel & 255;
                    index++;
                    position++;
                }

                // Adding the full frame width moves to the same column on the next row.
                rowStart += bounds.Width;
            }
        }

        return frame;
    }

    private static int[] ReadPixels(ImageSourceBase source, CmykTile area)
    {
        return source.ReadPixels(area);
    }

    private void LoadImage(ImageSource2 source, int width, int height, int bitDepth)
    {
        // SetSource is called before the size and depth are stored, and none of these values is
        // validated.
        SetSource(source);
        this.width = width;
        this.height = height;
        parameters.BitDepth = bitDepth;
    }

    #endregion
}
