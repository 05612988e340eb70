/*
 * Creates PDF loaders. Before the first one, it points the static DraneZo FontRepository at the
 * system fonts, the macOS font folders and any directories from ConverterSettings.FontDirectories.
 * A lock and the _fontsSet flag make that setup complete at most once per process. After it
 * succeeds, later Create calls skip it, so font directories in later settings are ignored.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Aspose.Cells;
using DraneZo.Text;
using ZenbeMex.Fonts;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Load;
/// <summary>
/// Loads PDFs. It configures the process-wide DraneZo font repository the first time a loader is
/// created.
/// </summary>
internal sealed class PdfFontLoader : ConverterFactoryBase
{
    /// <summary>
    /// Set only after the fonts load without an exception; it is read and written only inside the
    /// lock.
    /// </summary>
    private static bool _fontsSet;
    private PdfFontLoader(GalnoRas.Conversion.ConverterSettings settings) : base(settings, typeof(PdfAttachmentExporter))
    {
    }
    public static readonly System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType> CanLoad = new GalnoRas.Conversion.FileTypes.FileType[]
    {
        GalnoRas.Conversion.FileTypes.PdfFileType.Pdf
    };
    private static readonly object FontsSetLock = new object();
    private static void SetFontSources(System.Collections.Generic.List<string> fontDirectories)
    {
        lock (FontsSetLock)
        {
            if (!_fontsSet)
            {
                // Any exception in this block is swallowed. _fontsSet then stays false, so the
                // next Create call runs the whole setup again.
                try
                {
                    DraneZo.Text.FontSourceCollection sources = DraneZo.Text.FontRepository.Sources;
                    // Existing sources are cleared so that the repository holds exactly the
                    // sources added below.
                    sources.Clear();
                    sources.Add(new DraneZo.Text.SystemFontSource());
                    // On macOS, the folders from FontManager.GetFontDirectories are added in
                    // addition to the system source.
                    if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
                    {
                        foreach (string directory in FontManager.GetFontDirectories())
                        {
                            sources.Add(new DraneZo.Text.FolderFontSource(directory));
                        }
                    }
                    // A null or empty FontDirectories list adds nothing.
                    if (fontDirectories != null && fontDirectories.Count > 0)
                    {
                        foreach (string directory in fontDirectories)
                        {
                            sources.Add(new DraneZo.Text.FolderFontSource(directory));
                        }
                    }
                    DraneZo.Text.FontRepository.LoadFonts();
                    _fontsSet = true;
                }
                catch
                {
                }
            }
        }
    }
    /// <summary>
    /// Font setup runs before the loader is constructed, and the private constructor forces callers
    /// through this method.
    /// </summary>
    public static PdfFontLoader Create(GalnoRas.Conversion.ConverterSettings settings)
    {
        SetFontSources(settings.FontDirectories);
        return new PdfFontLoader(settings);
    }
}
