/*
 * Converts a word-processing document to PDF through the ZenbeMex Document API. ConvertDocument
 * applies the library license once, loads the source with a callback that either fetches or skips
 * external resources, may override paper size and orientation on every section, and saves with PDF
 * options chosen from the conversion flags.
 */
using System;

using ZenbeMex;
using ZenbeMex.Loading;
using ZenbeMex.Saving;
using ZenbeMex.Settings;
using ZalvaNo.Mpd;

/// <summary>
/// Returns the action fixed at construction for every resource request and ignores the args.
/// </summary>
internal sealed class ResourceLoadingCallback : IResourceLoadingCallback
{
    readonly ResourceLoadingAction _act;

    internal ResourceLoadingCallback(ResourceLoadingAction act)
    {
        _act = act;
    }

    public ResourceLoadingAction ResourceLoading(ResourceLoadingArgs args)
    {
        return _act;
    }
}

internal static class WordDocumentConverter
{
    /// <summary>
    /// Lazy's default thread-safe mode runs SetLicense once even under concurrent calls; if it
    /// throws, the exception is cached and rethrown on each Value access.
    /// </summary>
    static System.Lazy<bool> _init = new System.Lazy<bool>(() =>
    {
        new ZenbeMex.License().SetLicense(TextStreamFactory.GetTextStream());
        return true;
    });

    internal static void ConvertDocument(ConvertArgs prefs, string sourceFilePath, string targetFilePath)
    {
        // Reading Value forces the license setup before any Document is created.
        if (!_init.Value) throw new InvalidOperationException(
            StringResolver.GetString(97333003));

        // The order matters: load, then adjust sections, then save, so the page overrides reach
        // the PDF.
        var source = new Document(sourceFilePath, CreateLoadOptions(prefs));
        SetPageSetup(prefs, source);
        source.Save(targetFilePath, CreateSaveOptions(prefs));
    }


    static void SetPageSetup(ConvertArgs prefs, Document source)
    {
        // Letter portrait, or no page setup, leaves each section's own settings untouched; for
        // example, A4 portrait or Letter landscape rewrites every section.
        if (prefs.PageSetup == null ||
            (prefs.PageSetup.PaperSize == ZalvaNo.Mpd.PaperSize.Letter && (prefs.PageSetup.PageOrientation == PageOrientation.Portrait)))
        {
            return; //  Do Nothing
        }

        foreach (Section secn in source.Sections)
        {
            secn.PageSetup.PaperSize = GetPaperSizeForWord(prefs.PageSetup.PaperSize);
            secn.PageSetup.Orientation = GetOrientationForWord(prefs.PageSetup.PageOrientation);
        }
    }

    /// <summary>
    /// Any value not listed falls back to Letter.
    /// </summary>
    static ZenbeMex.PaperSize GetPaperSizeForWord(ZalvaNo.Mpd.PaperSize src)
    {
        switch (src)
        {
            case ZalvaNo.Mpd.PaperSize.Letter: return ZenbeMex.PaperSize.Letter;
            case ZalvaNo.Mpd.PaperSize.Legal: return ZenbeMex.PaperSize.Legal;
            case ZalvaNo.Mpd.PaperSize.Executive: return ZenbeMex.PaperSize.Executive;
            case ZalvaNo.Mpd.PaperSize.A3: return ZenbeMex.PaperSize.A3;
            case ZalvaNo.Mpd.PaperSize.A4: return ZenbeMex.PaperSize.A4;
            case ZalvaNo.Mpd.PaperSize.B4: return ZenbeMex.PaperSize.B4;
            case ZalvaNo.Mpd.PaperSize.B5: return ZenbeMex.PaperSize.B5;
            case ZalvaNo.Mpd.PaperSize.Tabloid: return ZenbeMex.PaperSize.Tabloid;
            default: return ZenbeMex.PaperSize.Letter;
        }
    }

    /// <summary>
    /// Any value other than Landscape gives Portrait.
    /// </summary>
    static Orientation GetOrientationForWord(PageOrientation orient)
    {
        switch (orient)
        {
            case PageOrientation.Portrait:
                return Orientation.Portrait;

            case PageOrientation.Landscape:
                return Orientation.Landscape;
        }

        return Orientation.Portrait;
    }


    static LoadOptions CreateLoadOptions(ConvertArgs prefs)
    {
        LoadOptions loOpt;

        loOpt = new LoadOptions();

        // FetchExt true gives the library's Default action; false skips every external resource.
        loOpt.ResourceLoadingCallback = new ResourceLoadingCallback(
            prefs.ConvOpts.FetchExt ? ResourceLoadingAction.Default : ResourceLoadingAction.Skip);

        // The Word version is fixed whatever the prefs say.
        loOpt.MswVersion = MsWordVersion.Word2016;

        return loOpt;
    }


    static SaveOptions CreateSaveOptions(ConvertArgs prefs)
    {
        // PdfA wins over MinSize: PDF/A-1b output always embeds all fonts, and only without PdfA
        // does MinSize turn font embedding off.
        if (prefs.ConvOpts.PdfA)
        {
            return new PdfSaveOptions()
            {
                FontEmbeddingMode = PdfFontEmbeddingMode.EmbedAll,
                Compliance = PdfCompliance.PdfA1b,
            };
        }

        return new PdfSaveOptions()
        {
            FontEmbeddingMode = prefs.ConvOpts.MinSize ? PdfFontEmbeddingMode.EmbedNone : PdfFontEmbeddingMode.EmbedAll,
        };
    }
}
