/*
 * Builds save options for an image conversion from the loaded image and the requested conversion
 * settings. CreateOptions works in a fixed order. First it picks an options object for the target
 * format. Next it attaches rasterization or multipage options chosen by the source image's runtime
 * type. Last it copies resolution and per-format settings from image convert options, and that
 * step's switch depends on the concrete options type chosen first. Every lookup of a user choice
 * falls back to a fixed default when the value is unmapped.
 */
using System;
using System.Collections.Generic;
using SelneNo;
using SelneNo.ImageOptions;
using SelneNo.FileFormats.Wmf;
using SelneNo.FileFormats.Emf;
using SelneNo.FileFormats.OpenDocument;
using SelneNo.FileFormats.Djvu;
using SelneNo.FileFormats.Cdr;
using SelneNo.FileFormats.Cmx;
using SelneNo.FileFormats.Svg;
using SelneNo.FileFormats.Eps;
using SelneNo.FileFormats.Jpeg;
using SelneNo.FileFormats.Png;
using SelneNo.FileFormats.Tiff;
using SelneNo.FileFormats.Tiff.Enums;
using SelneNo.FileFormats.Psd;
using GalnoRas.Conversion.FileTypes;
using ConvertOptions = GalnoRas.Conversion.Options.Convert.ConvertOptions;
using ImageConvertOptions = GalnoRas.Conversion.Options.Convert.ImageConvertOptions;
using JpgColorModes = GalnoRas.Conversion.Options.Convert.JpgColorModes;
using JpgCompressionMethods = GalnoRas.Conversion.Options.Convert.JpgCompressionMethods;
using TiffCompressionMethods = GalnoRas.Conversion.Options.Convert.TiffCompressionMethods;
using PsdColorModes = GalnoRas.Conversion.Options.Convert.PsdColorModes;
using PsdCompressionMethods = GalnoRas.Conversion.Options.Convert.PsdCompressionMethods;

internal class ImageOptionsConverter2 : ImageConverterBase<Image, ImageOptionsBase> {
    public ImageOptionsConverter2(GalnoRas.Conversion.Options.Load.LoadOptions a) : base(a) { }
    public override ImageOptionsBase CreateOptions(Image a, ConvertOptions b) {
        ImageOptionsBase c = CreateOptionsForFormat(b.Format, a);
        this.ApplyRasterizationOptions(c, a, b);
        ApplyImageConvertSettings(c, a, b);
        return c;
    }
    /// <summary>
    /// The factory table is rebuilt on every call. Several formats share one options type: Jpeg,
    /// Jpg and Jfif give JpegOptions, Emz and Emf give EmfOptions, and Wmz and Wmf give WmfOptions.
    /// Later steps therefore tell them apart by the requested format, not by the options type.
    /// </summary>
    protected static ImageOptionsBase CreateOptionsForFormat(FileType a, Image b) {
        Dictionary<FileType, Func<ImageOptionsBase>> c = new Dictionary<FileType, Func<ImageOptionsBase>>();
        c.Add(ImageFileType.Bmp, delegate() {
            return new BmpOptions();
        });
        c.Add(ImageFileType.Jpeg, delegate() {
            return new JpegOptions();
        });
        c.Add(ImageFileType.Jpg, delegate() {
            return new JpegOptions();
        });
        c.Add(ImageFileType.Jp2, delegate() {
            return new Jpeg2000Options();
        });
        c.Add(ImageFileType.J2k, delegate() {
            return new Jpeg2000Options();
        });
        c.Add(ImageFileType.Tif, delegate() {
            return new TiffOptions(TiffExpectedFormat.Default);
        });
        c.Add(ImageFileType.Tiff, delegate() {
            return new TiffOptions(TiffExpectedFormat.Default);
        });
        c.Add(ImageFileType.Gif, delegate() {
            return new GifOptions();
        });
        c.Add(ImageFileType.Psd, delegate() {
            return new PsdOptions();
        });
        c.Add(ImageFileType.Psb, delegate() {
            return new PsdOptions();
        });
        c.Add(ImageFileType.Webp, delegate() {
            return new WebPOptions();
        });
        c.Add(ImageFileType.Dcm, delegate() {
            return new DicomOptions();
        });
        c.Add(ImageFileType.Dicom, delegate() {
            return new DicomOptions();
        });
        c.Add(PdfFileType.Pdf, delegate() {
            return new PdfOptions();
        });
        c.Add(ImageFileType.Emz, delegate() {
            return new EmfOptions();
        });
        c.Add(ImageFileType.Emf, delegate() {
            return new EmfOptions();
        });
        c.Add(ImageFileType.Wmz, delegate() {
            return new WmfOptions();
        });
        c.Add(ImageFileType.Wmf, delegate() {
            return new WmfOptions();
        });
        c.Add(ImageFileType.Tga, delegate() {
            return new TgaOptions();
        });
        c.Add(ImageFileType.Jfif, delegate() {
            return new JpegOptions();
        });
        // Png has no entry, so Png and any other unlisted format get PNG options shaped by the
        // source image.
        if (!c.ContainsKey(a))
            return CreatePngOptions(b);
        return c[a]();
    }

    private static ImageOptionsBase CreatePngOptions(Image a) {
        PngOptions b = new PngOptions();
        // A raster source gets an alpha channel only if it already has one. A non-raster source
        // always gets alpha, which matches the transparent background set during rasterization.
        if (a is
            RasterImage) {
            b.ColorType = ((RasterImage) a).HasAlpha ? PngColorType.TruecolorWithAlpha :
                PngColorType.Truecolor;
        }

        else {
            b.ColorType = PngColorType.TruecolorWithAlpha;
        }

        return b;
    }

    /// <summary>
    /// The setter is looked up by the exact runtime type from GetType, so a subclass of a listed
    /// image type finds no setter.
    /// </summary>
    protected void ApplyRasterizationOptions(ImageOptionsBase a, Image b, ConvertOptions c) {
        Dictionary<Type, Action<ImageOptionsBase>> d = new Dictionary<Type, Action<ImageOptionsBase>>();
        d.Add(typeof(WmfImage), this.SetWmfRasterization);
        d.Add(typeof(EmfImage), this.SetEmfRasterization);
        d.Add(typeof(OdgImage), this.SetOdgRasterization);
        d.Add(typeof(DjvuImage), this.SetDjvuMultiPage);
        d.Add(typeof(CdrImage), this.SetCdrRasterization);
        d.Add(typeof(CmxImage), this.SetCmxRasterization);
        d.Add(typeof(OtgImage), this.SetOtgRasterization);
        d.Add(typeof(SvgImage), this.SetSvgRasterization);
        d.Add(typeof(EpsImage), this.SetEpsRasterization);
        if (d.ContainsKey(b.GetType()))
            d[b.GetType()](a);
        // The page is clamped per axis. For example, a 10000x3000 source is rasterized on a
        // 7680x3000 page. The DjVu setter assigns no rasterization options, so a DjVu source
        // reaches this block only if the options already carried them.
        if (a.VectorRasterizationOptions != null) {
            int e = Math.Min(b.Width, 7680);
            int f = Math.Min(b.Height, 4320);
            a.VectorRasterizationOptions.PageSize = new SizeF(e, f);
            a.VectorRasterizationOptions.BackgroundColor = Color.Transparent;
        }
    }

    private void SetEpsRasterization(ImageOptionsBase a) {
        EpsRasterizationOptions b = new EpsRasterizationOptions();
        // EPS rasterization draws with an 8-bit palette.
        b.Palette = ColorPaletteHelper.Create8Bit();
        a.VectorRasterizationOptions = b;
    }

    private void SetOtgRasterization(ImageOptionsBase a) {
        OtgRasterizationOptions b = new OtgRasterizationOptions();
        a.VectorRasterizationOptions = b;
    }

    private void SetEmfRasterization(ImageOptionsBase a) {
        EmfRasterizationOptions b = new EmfRasterizationOptions();
        // EMF drawings are centered on the page.
        b.CenterDrawing = true;
        a.VectorRasterizationOptions = b;
    }

    private void SetWmfRasterization(ImageOptionsBase a) {
        WmfRasterizationOptions b = new WmfRasterizationOptions();
        a.VectorRasterizationOptions = b;
    }

    private void SetOdgRasterization(ImageOptionsBase a) {
        OdgRasterizationOptions b = new OdgRasterizationOptions();
        a.VectorRasterizationOptions = b;
    }

    private void SetDjvuMultiPage(ImageOptionsBase a) {
        // DjVu gets multipage options in place of vector rasterization options.
        a.MultiPageOptions = new DjvuMultiPageOptions();
    }

    private void SetCdrRasterization(ImageOptionsBase a) {
        CdrRasterizationOptions b = new CdrRasterizationOptions();
        // CDR, like SVG below, is rasterized with high-quality smoothing.
        b.SmoothingMode = SmoothingMode.HighQuality;
        a.VectorRasterizationOptions = b;
    }

    private void SetCmxRasterization(ImageOptionsBase a) {
        CmxRasterizationOptions b = new CmxRasterizationOptions();
        a.VectorRasterizationOptions = b;
    }

    private void SetSvgRasterization(ImageOptionsBase a) {
        SvgRasterizationOptions b = new SvgRasterizationOptions();
        b.SmoothingMode = SmoothingMode.HighQuality;
        a.VectorRasterizationOptions = b;
    }

    protected static void ApplyImageConvertSettings(ImageOptionsBase a, Image b, ConvertOptions c) {
        ImageConvertOptions d = c as ImageConvertOptions;
        // Only ImageConvertOptions carry these settings. Any other ConvertOptions leaves the
        // options exactly as created.
        if (d == null)
            return;
        // Both values stay 0 for a non-raster source, so the resolution step below is skipped for
        // it.
        double e = 0;
        double f = 0;
        if (b is RasterImage) {
            e = ((RasterImage) b).HorizontalResolution;
            f = ((RasterImage) b).VerticalResolution;
        }

        // Tiff settings depend on the target format, not on the source image. They
        // only take effect when the target options are TiffOptions.
        if (a is TiffOptions)
            ApplyTiffSettings(a, d);
        // Resolution is copied only when both axes are positive. A raster with a zero axis keeps
        // the resolution the options already had.
        if (e > 0 && f > 0) {
            a.ResolutionSettings = new ResolutionSetting(e, f);
        }

        // The switch runs after the resolution step because the JPEG branch reads
        // ResolutionSettings to fill in JFIF density.
        switch (a) {
            case JpegOptions h:
                ApplyJpegSettings(h, d);
                break;
            case WebPOptions i:
                ApplyWebpSettings(i, d);
                break;
            case EmfOptions j:
                // One options type serves both the plain and the compressed format. Compress is
                // true only when the target is Emz, or Wmz in the WMF case below.
                j.Compress = c.Format == ImageFileType.Emz;
                break;
            case WmfOptions k:
                k.Compress = c.Format == ImageFileType.Wmz;
                break;
            case PsdOptions l:
                ApplyPsdSettings(l, d);
                break;
        }
    }

    /// <summary>
    /// The two tables translate the program's JPEG enums into library enums.
    /// </summary>
    private static void ApplyJpegSettings(JpegOptions a, ImageConvertOptions b) {
        Dictionary<JpgColorModes, JpegCompressionColorMode> c = new Dictionary<JpgColorModes, JpegCompressionColorMode>();
        c.Add(JpgColorModes.Cmyk, JpegCompressionColorMode.Cmyk);
        c.Add(JpgColorModes.Grayscale, JpegCompressionColorMode.Grayscale);
        c.Add(JpgColorModes.Rgb, JpegCompressionColorMode.Rgb);
        c.Add(JpgColorModes.Ycck, JpegCompressionColorMode.Ycck);
        c.Add(JpgColorModes.YCbCr, JpegCompressionColorMode.YCbCr);
        Dictionary<JpgCompressionMethods, JpegCompressionMode> d = new Dictionary<JpgCompressionMethods, JpegCompressionMode>();
        d.Add(JpgCompressionMethods.Baseline, JpegCompressionMode.Baseline);
        d.Add(JpgCompressionMethods.JpegLs, JpegCompressionMode.JpegLs);
        d.Add(JpgCompressionMethods.Progressive, JpegCompressionMode.Progressive);
        d.Add(JpgCompressionMethods.Lossless, JpegCompressionMode.Lossless);
        // Only a Jfif target gets a JFIF header. Density is set only when resolution was copied
        // earlier, and the cast to short truncates, so 96.7 dpi becomes 96.
        if (b.Format == ImageFileType.Jfif) {
            a.Jfif = new JFIFData();
            if (a.ResolutionSettings != null) {
                a.Jfif.DensityUnits = JfifDensityUnits.PixelsPerInch;
                a.Jfif.XDensity = (short) a.ResolutionSettings.HorizontalResolution;
                a.Jfif.YDensity = (short) a.ResolutionSettings.VerticalResolution;
            }
        }

        // Quality is passed through unchanged.
        a.Quality = b.JpegOptions.Quality;
        // An unmapped color mode falls back to YCbCr, and an unmapped compression falls back to
        // Baseline.
        a.ColorType = c.ContainsKey(b.JpegOptions.ColorMode)
                          ? c[b.JpegOptions.ColorMode]
                          : JpegCompressionColorMode.YCbCr;
        a.CompressionType = d.ContainsKey(b.JpegOptions.Compression)
                                ? d[b.JpegOptions.Compression]
                                : JpegCompressionMode.Baseline;
    }

    private static void ApplyWebpSettings(WebPOptions a, ImageConvertOptions b) {
        a.Lossless = b.WebpOptions.Lossless;
        a.Quality = b.WebpOptions.Quality;
    }

    private static void ApplyTiffSettings(ImageOptionsBase a, ImageConvertOptions b) {
        Dictionary<TiffCompressionMethods, TiffCompressions> f = new Dictionary<TiffCompressionMethods, TiffCompressions>();
        f.Add(TiffCompressionMethods.Ccitt3, TiffCompressions.CcittFax3);
        f.Add(TiffCompressionMethods.Ccitt4, TiffCompressions.CcittFax4);
        f.Add(TiffCompressionMethods.Lzw, TiffCompressions.Lzw);
        // The Rle choice maps to the library's PackBits compression.
        f.Add(TiffCompressionMethods.Rle, TiffCompressions.PackBits);
        f.Add(TiffCompressionMethods.None, TiffCompressions.None);
        IDictionary<TiffCompressionMethods, TiffCompressions> c = f;
        // An unmapped compression value falls back to Lzw.
        TiffCompressions d = c.ContainsKey(b.TiffOptions.Compression) ? c[b.TiffOptions.Compression] :
            TiffCompressions.Lzw;
        // The pattern check lets the method ignore any non-TIFF options it is given.
        if (a is TiffOptions e) {
            e.Compression = d;
            e.Photometric = TiffPhotometrics.Rgb;
            // CCITT fax compression is bilevel, so it forces one 1-bit sample with MinIsBlack.
            // Every other compression keeps Rgb with four 8-bit samples.
            if (e.Compression ==
                TiffCompressions.CcittFax3 || e.Compression == TiffCompressions.CcittFax4) {
                e.BitsPerSample = new ushort[] { 1 };
                e.Photometric = TiffPhotometrics.MinIsBlack;
            }

            else {
                e.BitsPerSample = new ushort[] { 8, 8, 8, 8 };
            }
        }
    }

    /// <summary>
    /// Maps the PSD color mode and compression, then copies channel bit depth, channel count and
    /// version straight across.
    /// </summary>
    private static void ApplyPsdSettings(PsdOptions a, ImageConvertOptions b) {
        GalnoRas.Conversion.Options.Convert.PsdOptions c = b.PsdOptions;
        Dictionary<PsdColorModes, ColorModes> d = new Dictionary<PsdColorModes, ColorModes>();
        d.Add(PsdColorModes.Bitmap, ColorModes.Bitmap);
        d.Add(PsdColorModes.Cmyk, ColorModes.Cmyk);
        d.Add(PsdColorModes.Duotone, ColorModes.Duotone);
        d.Add(PsdColorModes.Grayscale, ColorModes.Grayscale);
        d.Add(PsdColorModes.Indexed, ColorModes.Indexed);
        d.Add(PsdColorModes.Lab, ColorModes.Lab);
        d.Add(PsdColorModes.Multichannel, ColorModes.Multichannel);
        d.Add(PsdColorModes.Rgb, ColorModes.Rgb);
        // An unmapped color mode falls back to Rgb.
        a.ColorMode = d.ContainsKey(c.ColorMode) ? d[c.ColorMode] : ColorModes.Rgb;
        Dictionary<PsdCompressionMethods, CompressionMethod> e = new Dictionary<PsdCompressionMethods, CompressionMethod>();
        e.Add(PsdCompressionMethods.Rle, CompressionMethod.RLE);
        e.Add(PsdCompressionMethods.ZipWithPrediction, CompressionMethod.ZipWithPrediction);
        e.Add(PsdCompressionMethods.ZipWithoutPrediction, CompressionMethod.ZipWithoutPrediction);
        e.Add(PsdCompressionMethods.Raw, CompressionMethod.Raw);
        // An unmapped compression falls back to Raw.
        a.CompressionMethod = e.ContainsKey(c.Compression) ? e[c.Compression] : CompressionMethod.Raw;
        a.ChannelBitsCount = c.ChannelBitsCount;
        a.ChannelsCount = c.ChannelsCount;
        a.Version = c.Version;
    }
}
