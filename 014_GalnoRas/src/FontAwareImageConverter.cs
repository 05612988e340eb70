/*
 * Creates image document loaders and makes sure imaging fonts are registered for a long list of
 * raster and vector image types. A static flag under one lock records whether registration has
 * succeeded. Create registers fonts before any converter exists. A request whose load options set
 * ResetFontFolders clears the flag and registers again with the settings' font folders.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Load;

internal sealed class FontAwareImageConverter : ConverterFactoryBase
{
    /// <summary>
    /// Shared by every instance, and read or written only while FontsSetLock is held.
    /// </summary>
    private static bool _fontsSet;

    private FontAwareImageConverter(ConverterSettings settings) : base(settings, typeof(ImageDocumentLoader))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
        ImageFileType.Tiff,
        ImageFileType.Tif,
        ImageFileType.Jpeg,
        ImageFileType.Jpg,
        ImageFileType.Jp2,
        ImageFileType.J2c,
        ImageFileType.J2k,
        ImageFileType.Jpf,
        ImageFileType.Jpm,
        ImageFileType.Jpx,
        ImageFileType.Odg,
        ImageFileType.Png,
        ImageFileType.Gif,
        ImageFileType.Bmp,
        ImageFileType.Dcm,
        ImageFileType.Dicom,
        ImageFileType.Wmf,
        ImageFileType.Emf,
        ImageFileType.Webp,
        ImageFileType.Dng,
        ImageFileType.Cdr,
        ImageFileType.Cmx,
        ImageFileType.Dib,
        ImageFileType.Jpc,
        ImageFileType.Jls,
        ImageFileType.Otg,
        ImageFileType.Emz,
        ImageFileType.Wmz,
        ImageFileType.Tga,
        ImageFileType.Fodg,
        ImageFileType.Jfif,
        ImageFileType.Avif,
    };

    private static readonly object FontsSetLock = new object();

    public override IDocument CreateConverter(ConvertRequestBuilder builder)
    {
        // When the builder has no options or non-image options, a default ImageLoadOptions is
        // used. The same object is written back into the builder below.
        BaseImageLoadOptions loadOptions = builder.LoadOptions() as BaseImageLoadOptions ?? new ImageLoadOptions();
        if (loadOptions.ResetFontFolders)
        {
            lock (FontsSetLock)
            {
                // Clearing the flag makes the RegisterFonts call below do a full registration
                // again.
                _fontsSet = false;
            }
            RegisterFonts(GetSettings().FontDirectories);
        }
        return new ImageDocumentLoader(builder.WithLoadOptions(loadOptions));
    }

    private static void RegisterFonts(List<string> fontDirectories)
    {
        lock (FontsSetLock)
        {
            // Once a registration has succeeded, later calls return without touching fonts.
            if (!_fontsSet)
            {
                try
                {
                    // Union merges the given folders with the system font folder and drops
                    // duplicates. For example, passing the system folder itself still gives one
                    // entry.
                    FontLoader.RegisterImagingFonts(fontDirectories.Union(FontManager.GetFontDirectories()).ToList());
                    // The flag is set only after success. If the call throws, the exception is
                    // swallowed, the flag stays false, and the next call tries again.
                    _fontsSet = true;
                }
                catch
                {
                }
            }
        }
    }

    public static FontAwareImageConverter Create(ConverterSettings settings)
    {
        // Registration runs before construction, so fonts are in place before the first converter
        // is used.
        RegisterFonts(settings.FontDirectories);
        return new FontAwareImageConverter(settings);
    }
}
