using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Aspose.Slides;

/// <summary>
/// Adds extra font folders to every rendering engine so that pages can be drawn with fonts that are
/// not installed.
/// </summary>
internal static class FontConfigurator
{
    public static void ConfigureFonts(List<string> fontFolders)
    {
        // A null or empty list changes nothing in any engine.
        if (fontFolders == null || fontFolders.Count <= 0)
            return;

        SetPdfFonts(fontFolders);
        SetWordsFonts(fontFolders);
        SetCellsFonts(fontFolders);
        SetSlidesFonts(fontFolders);
        SetImagingFonts(fontFolders);
    }

    private static void SetPdfFonts(List<string> fontFolders)
    {
        foreach (var item in fontFolders)
        {
            // Sources are only appended, so calling this again registers the same folders once
            // more.
            DraneZo.Text.FontRepository.Sources.Add(new DraneZo.Text.FolderFontSource(item));
        }
    }

    private static void SetWordsFonts(List<string> fontFolders)
    {
        // Existing Words sources are kept and the new folders go after them, so earlier sources
        // stay in place.
        ZenbeMex.Fonts.FontSettings currentFontSettings = ZenbeMex.Fonts.FontSettings.DefaultInstance;
        var al = new ArrayList(currentFontSettings.GetFontsSources());

        foreach (var item in fontFolders)
        {
            // The true flag makes Words also search subfolders of each folder.
            al.Add(new ZenbeMex.Fonts.FolderFontSource(item, true));
        }

        currentFontSettings.SetFontsSources((ZenbeMex.Fonts.FontSourceBase[])al.ToArray(typeof(ZenbeMex.Fonts.FontSourceBase)));
    }

    private static void SetCellsFonts(List<string> fontFolders)
    {
        // The second argument tells Cells to search the folders recursively.
        Aspose.Cells.FontConfigs.SetFontFolders(fontFolders.ToArray(), true);
    }

    private static void SetSlidesFonts(List<string> fontFolders)
    {
        FontsLoader.LoadExternalFonts(fontFolders.ToArray());
    }

    private static void SetImagingFonts(List<string> fontFolders)
    {
    }
}
