using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelneNo;
using SelneNo.FileFormats.Jpeg;
using SelneNo.FileFormats.Jpeg2000;
using SelneNo.FileFormats.Tiff;
using SelneNo.FileFormats.Tiff.Enums;
using SelneNo.ImageOptions;
using GalnoRas.Conversion.FileTypes;
using Options = GalnoRas.Conversion.Options;

/// <summary>
/// Static helpers that re-encode a PNG stream in place into another image format and merge rendered
/// pages into multi-page TIFF output.
/// </summary>
internal sealed class ImageConverter
{
    # region methods

    # region public

    /// <summary>
    /// Core Image convert method
   /// </summary>
    /// <param name="inputStream">The input stream.</param>
    /// <param name="options">The options.</param>
    public static void ConvertImage(Stream inputStream, Options.Convert.ImageConvertOptions options)
    {
        // Only streams whose first eight bytes match the PNG signature are converted; anything
        // else returns with the stream left unchanged.
        if (!IsValidImage(inputStream))
        {
            return;
        }

        // Maps each supported target format to its writer. A format with no entry falls through
        // and leaves the input stream unchanged. Dicom and Dcm share the same writer.
        var convertor = new Dictionary<ImageFileType, Action>
                            {
                                {
                                    ImageFileType.Ico, () => SaveIco(inputStream)
                                },
                                {
                                    ImageFileType.Webp, () => SaveWebp(inputStream, options as Options.Convert.WebpOptions)
                                },
                                {
                                    ImageFileType.Jp2, () => SaveJp2(inputStream)
                                },
                                {
                                    ImageFileType.J2k, () => SaveJ2k(inputStream)
                                },
                                {
                                    ImageFileType.Emf, () => SaveEmf(inputStream)
                                },
                                {
                                    ImageFileType.Emz, () => SaveEmz(inputStream)
                                },
                                {
                                    ImageFileType.Wmf, () => SaveWmf(inputStream)
                                },
                                {
                                    ImageFileType.Wmz, () => SaveWmz(inputStream)
                                },
                                {
                                    ImageFileType.Dicom, () => SaveDICOM(inputStream)
                                },
                                {
                                    ImageFileType.Dcm, () => SaveDICOM(inputStream)
                                },
                                {
                                    ImageFileType.Tga, () => SaveTGA(inputStream)
                                },
                                {
                                    ImageFileType.Jfif, () => SaveJFIF(inputStream)
                                },
                            };

        // ContainsKey guards the lookup so that an unsupported format is a silent no-op and does
        // not throw KeyNotFoundException.
        if (convertor.ContainsKey(options.Format))
        {
            convertor[options.Format]();
        }
    }

    /// <summary>
    /// Determines whether [is valid image] [the specified input stream].
    /// </summary>
    /// <param name="inputStream">The input stream.</param>
    /// <returns>
    ///   <c>true</c> if [is valid image] [the specified input stream]; otherwise, <c>false</c>.
    /// </returns>
    private static bool IsValidImage(Stream inputStream)
    {
        // set back to start of stream
        inputStream.Seek(0, SeekOrigin.Begin);

        // Reads only the first eight bytes, which is the length of the PNG signature. A shorter
        // stream leaves the trailing bytes zero, so it fails the comparison.
        var bytes = new byte[8];
        inputStream.Read(bytes, 0, 8);
        // BitConverter.ToString gives upper-case hex pairs joined by dashes, so the constant below
        // must use the same form.
        var binaryFileHeader = BitConverter.ToString(bytes);

        const string pngSignature = "89-50-4E-47-0D-0A-1A-0A";
        var isValidPngImage = binaryFileHeader.Equals(pngSignature);
        return isValidPngImage;
    }

    /// <summary>
   /// Saves the ico.
   /// </summary>
    /// <param name="inputStream">The input stream.</param>
    private static void SaveIco(Stream inputStream)
    {
        var imageOptions = new IcoOptions();
        Save(inputStream, imageOptions);
    }

    /// <summary>
    /// Core convert method.
    /// </summary>
    /// <param name="inputStream">The input stream.</param>
    /// <param name="imageOptions">The image Options.</param>
    private static void Save(Stream inputStream, ImageOptionsBase imageOptions)
    {
       // Fonts are set only if some Converter does not set it first.
        if (FontSettings.GetFontsFolders().Length == 0)
        {
            // The second argument asks for the folders to be searched recursively. Folders are
            // only set when none are configured yet, so an earlier setting is kept.
            FontSettings.SetFontsFolders(FontManager.GetFontDirectories().ToArray(), true);
        }

        // The signature check advanced the position by eight bytes, so the stream is rewound
        // before the full image is loaded.
        inputStream.Seek(0, SeekOrigin.Begin);
        using (var image = DocumentLoader2.LoadImage(inputStream))
        {
            // The input stream is truncated and overwritten with the new encoding while the loaded
            // image is still open. The stream is therefore both source and destination, and its
            // original bytes are lost.
            inputStream.SetLength(0);
            image.Save(inputStream, imageOptions);
        }
    }

    /// <summary>
    /// Saves the webp.
    /// </summary>
    /// <param name="inputStream">The input stream.</param>
    /// <param name="options">The options.</param>
    private static void SaveWebp(Stream inputStream, Options.Convert.WebpOptions options)
    {
        var imageOptions = new WebPOptions();
        // Assumes the caller passed WebpOptions. The "as" cast in the format map yields null
        // otherwise, and this line would throw NullReferenceException.
        imageOptions.Lossless = options.Lossless;
        imageOptions.Quality = options.Quality;

        Save(inputStream, imageOptions);
    }

    /// <summary>
    /// Saves the JP2.
    /// </summary>
    /// <param name="inputStream">The input stream.</param>
    private static void SaveJp2(Stream inputStream)
    {
        var imageOptions = new Jpeg2000Options();
        imageOptions.Codec = Jpeg2000Codec.Jp2;

        Save(inputStream, imageOptions);
    }

    /// <summary>
    /// Saves the j2k.
    /// </summary>
    /// <param name="inputStream">The input stream.</param>
    private static void SaveJ2k(Stream inputStream)
    {
        var imageOptions = new Jpeg2000Options();
        imageOptions.Codec = Jpeg2000Codec.J2K;

        Save(inputStream, imageOptions);
    }

    /// <summary>
    /// Saves the EMF.
    /// </summary>
    /// <param name="inputStream">The input stream.</param>
    private static void SaveEmf(Stream inputStream)
    {
        var imageOptions = new EmfOptions();

        Save(inputStream, imageOptions);
    }

    /// <param name="inputStream">The input stream.</param>
    private static void SaveEmz(Stream inputStream)
    {
        var imageOptions = new EmfOptions();
        Save(inputStream, imageOptions);
        // The EMF bytes are written first and then gzip-compressed in place, which produces the
        // EMZ form.
        GzipExtensions.CompressGzip(inputStream);
    }

    /// <summary>
    /// Saves the WMF.
    /// </summary>
    /// <param name="inputStream">The input stream.</param>
    private static void SaveWmf(Stream inputStream)
    {
        var imageOptions = new WmfOptions();
        Save(inputStream, imageOptions);
    }

    /// <summary>
    /// /Saves the wmz.
    /// </summary>
    /// <param name="inputStream">The input stream.</param>
    private static void SaveWmz(Stream inputStream)
    {
        var imageOptions = new WmfOptions();
        Save(inputStream, imageOptions);
        // The WMF bytes are written first and then gzip-compressed in place, which produces the
        // WMZ form.
        GzipExtensions.CompressGzip(inputStream);
    }

    /// <summary>
    /// Aves the DICOM.
    /// </summary>
   /// <param name="inputStream">The input stream.</param>
    private static void SaveDICOM(Stream inputStream)
    {
        var imageOptions = new DicomOptions();
        Save(inputStream, imageOptions);
    }

    /// <summary>
    /// Saves the TGA.
    /// </summary>
    /// <param name="inputStream">The input stream.</param>
    private static void SaveTGA(Stream inputStream)
    {
        var imageOptions = new TgaOptions();
        Save(inputStream, imageOptions);
    }

    /// <summary>
    /// Saves the JFIF.
    /// </summary>
   /// <param name="inputStream">The input stream.</param>
    private static void SaveJFIF(Stream inputStream)
    {
        var imageOptions = new JpegOptions();
        // Attaching a JFIFData block makes the JPEG encoder write a JFIF header.
        imageOptions.Jfif = new JFIFData();

        Save(inputStream, imageOptions);
    }

    /// <summary>
    /// Resolves the tiff options.
    /// </summary>
    /// <param name="compression">The compression.</param>
    /// <returns>The TIFF options.</returns>
    private static TiffExpectedFormat ResolveTiffOptions(Options.Convert.TiffCompressionMethods compression)
    {
        Dictionary<Options.Convert.TiffCompressionMethods, TiffExpectedFormat> TiffCompressionToExpectedFormat =
            new Dictionary<Options.Convert.TiffCompressionMethods, TiffExpectedFormat>
            {
                { Options.Convert.TiffCompressionMethods.None, TiffExpectedFormat.TiffNoCompressionRgba },
                { Options.Convert.TiffCompressionMethods.Ccitt3, TiffExpectedFormat.TiffCcittFax3 },
                { Options.Convert.TiffCompressionMethods.Ccitt4, TiffExpectedFormat.TiffCcittFax4 },
                { Options.Convert.TiffCompressionMethods.Rle, TiffExpectedFormat.TiffCcitRle },
            };
        if (!TiffCompressionToExpectedFormat.ContainsKey(compression))
        {
            // Any compression not listed in the map, including LZW itself, falls back to LZW with
            // RGBA.
            return TiffExpectedFormat.TiffLzwRgba;
        }

        return TiffCompressionToExpectedFormat[compression];
    }

    /// <summary>
    /// Merge/Save the input image stream into tiff file
    /// </summary>
    /// <typeparam name="TWrappedDocument">The type of the wrapped document.</typeparam>
    /// <param name="wrappedDocument">The wrapped document.</param>
    /// <param name="pageCount">Number of pages</param>
    /// <param name="resultStream">The result stream.</param>
    /// <param name="options">The options.</param>
    /// <param name="save">Action how a page can be converted into page stream</param>
    public static void SaveMultiFrameTiff<TWrappedDocument>(TWrappedDocument wrappedDocument, int pageCount, Stream resultStream, Options.Convert.ImageConvertOptions options, Action<TWrappedDocument, Stream, int> save)
    {
        // The same TiffOptions are used both for the 100x100 placeholder image and for re-encoding
        // each page, so every frame shares one compression.
        using (var tiffOptions = new TiffOptions(ResolveTiffOptions(options.TiffOptions.Compression)))
        using (var mergedImageStream = new MemoryStream())
        {
            tiffOptions.Source = new SelneNo.Sources.StreamSource(mergedImageStream);

            // A TIFF image cannot be created without a frame, so it starts with a 100x100
            // placeholder frame at index 0 that is removed after merging.
            using (var mergedImage = (TiffImage)DocumentLoader2.CreateImage(tiffOptions, 100, 100))
            {
                var streams = new List<Stream>();

                // render each page and append it as a tiff frame
                for (int i = 1; i <= pageCount; i++)
                {
                    var imageStream = new MemoryStream();
                    save(wrappedDocument, imageStream, i);
                    imageStream.Position = 0;
                    using (var inputImage = DocumentLoader2.LoadImage(imageStream))
                    {
                        var memoryStream = new MemoryStream();
                        // Each page is re-encoded with the TIFF options so that its frame can be
                        // copied with the target compression.
                        inputImage.Save(memoryStream, tiffOptions);
                        using (var inputTiff = (TiffImage)DocumentLoader2.LoadImage(memoryStream))
                        {
                            var frame = TiffFrame.CopyFrame(inputTiff.ActiveFrame);
                            mergedImage.AddFrame(frame);
                            // The per-page streams are kept open until the merged image is saved,
                            // because the copied frames may still read from them.
                            streams.Add(memoryStream);
                            streams.Add(imageStream);
                        }
                    }
                }

                // Remove the first empty page and save the merged tiff to the stream
                mergedImage.ActiveFrame = mergedImage.Frames[1];
                // With pageCount of 0 only the placeholder exists, so Frames[1] throws before
                // anything is written. The active frame must be moved off frame 0 before that
                // frame is removed.
                mergedImage.RemoveFrame(0);
                mergedImage.Save(resultStream);

                // dispose images
                foreach (var stream in streams)
                {
                    stream.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Merge/Save the input image stream into tiff file.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="resultStream">The result stream.</param>
    /// <param name="options">The options.</param>
    /// <param name="saveAction">The save.</param>
   public static void SaveTiffFromFrames(IDocument document, Stream resultStream, Options.Convert.ImageConvertOptions options, FrameStreamsFactory saveAction)
    {
        // This works like SaveMultiFrameTiff, except that page streams come from the factory
        // instead of a per-page callback.
        using (var tiffOptions = new TiffOptions(ResolveTiffOptions(options.TiffOptions.Compression)))
        using (var mergedImageStream = new MemoryStream())
        {
           tiffOptions.Source = new SelneNo.Sources.StreamSource(mergedImageStream);

          using (var mergedImage = (TiffImage)DocumentLoader2.CreateImage(tiffOptions, 100, 100))
            {
                // The returned streams must be positioned at their start, because they are loaded
                // without being rewound here.
                var streams = saveAction(document);

                foreach (var imageStream in streams)
                {
                    using (var inputImage = DocumentLoader2.LoadImage(imageStream))
                    {
                        var memoryStream = new MemoryStream();
                        inputImage.Save(memoryStream, tiffOptions);
                        using (var inputTiff = (TiffImage)DocumentLoader2.LoadImage(memoryStream))
                        {
                            var frame = TiffFrame.CopyFrame(inputTiff.ActiveFrame);
                            mergedImage.AddFrame(frame);
                        }
                    }
                }

                // Remove the first empty page and save the merged tiff to the stream
                mergedImage.ActiveFrame = mergedImage.Frames[1];
                // An empty stream list leaves only the placeholder, so the Frames[1] access above
                // throws.
                mergedImage.RemoveFrame(0);
                mergedImage.Save(resultStream);

                // dispose images
                streams.ToList().ForEach(x => x.Dispose());
            }
        }
    }
    # endregion

    # endregion

    /// <summary>
    /// Produces the page image streams of a document.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <returns>The page image streams.</returns>
    public delegate List<MemoryStream> FrameStreamsFactory(IDocument document);
}
