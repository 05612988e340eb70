/*
 * Registers caller-supplied font folders with several document-processing font subsystems and
 * searches the system fonts directory for a file by family name. LoadAllFonts and LoadFonts each
 * feed the same folder list to a different set of subsystems, in a fixed order, and only LoadFonts
 * skips the work for a null or empty list. Each subsystem keeps its own static font configuration,
 * so these calls change process-wide state rather than returning anything. FindFontFile reads
 * nothing registered here and works directly on files on disk.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ZenbeMex.Fonts;

static class FontLoader
{
    /// <summary>
    /// Covers the note, imaging, slide and PDF subsystems, and does not check the list for null or
    /// emptiness first.
    /// </summary>
    public static void LoadAllFonts(List<string> fontFolders)
    {
        LoadNoteFonts(fontFolders);
        LoadImagingFonts(fontFolders);
        LoadSlideFontsFolders(fontFolders);
        LoadPdfFontsFolders(fontFolders);
    }

    public static void LoadNoteFonts(List<string> fontFolders)
    {
        foreach (var folder in fontFolders)
        {
            Aspose.Note.Fonts.DocumentFontsSubsystem.Default.LoadFontsFromFolder(folder);
        }
    }

    /// <summary>
    /// Returns the path of the first font file whose first family name matches, ignoring case, or
    /// null if none matches.
    /// </summary>
    public static string FindFontFile(string fontFamily)
    {
        // The parent of the system folder is taken as the OS root, and the fonts subfolder is
        // searched recursively from there.
        var os = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.System));
        var sysfonts = Path.Combine(os.FullName, StringResolver.Resolve(-1069159517));
        foreach (var font in Directory.GetFiles(sysfonts, StringResolver.Resolve(-1069159489), SearchOption.AllDirectories))
        {
            // Each candidate file gets its own collection, disposed after the check, so nothing
            // loaded here stays registered.
            using (var fontCollection = new System.Drawing.Text.PrivateFontCollection())
            {
                fontCollection.AddFontFile(font);
                if (fontCollection.Families.Length > 0 && fontCollection.Families[0].Name.Equals(fontFamily, StringComparison.InvariantCultureIgnoreCase))
                {
                    return font;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns early for a null or empty list, so no subsystem is touched in that case.
    /// </summary>
    public static void LoadFonts(List<string> fontFolders)
    {
        if (fontFolders == null || fontFolders.Count <= 0)
        {
            return;
        }
        LoadPdfFontsFolders(fontFolders);
        LoadWordsFonts(fontFolders);
        LoadCellsFonts(fontFolders);
        LoadSlideFontsFolders(fontFolders);
        LoadImagingFonts(fontFolders);
    }

    private static void LoadPdfFontsFolders(List<string> fontFolders)
    {
        foreach (var folder in fontFolders)
        {
            // Sources accumulate in the static repository, and the fonts are reloaded once after
            // all folders are added.
            DraneZo.Text.FontRepository.Sources.Add(new DraneZo.Text.FolderFontSource(folder));
        }
        DraneZo.Text.FontRepository.LoadFonts();
    }

    public static void LoadWordsFonts(List<string> fontFolders)
    {
        FontSettings fontSettings = FontSettings.DefaultInstance;

        // Existing sources are copied first, so the new folders are appended to the current
        // configuration instead of replacing it.
        var oldSources = new System.Collections.ArrayList(fontSettings.GetFontsSources());
        foreach (var folder in fontFolders)
        {
            oldSources.Add(new FolderFontSource(folder, true));
        }

        FontSourceBase[] newSources = (FontSourceBase[])oldSources.ToArray(typeof(FontSourceBase));
        fontSettings.SetFontsSources(newSources);
    }

    public static void LoadCellsFonts(List<string> fontFolders)
    {
        Aspose.Cells.FontConfigs.SetFontFolders(fontFolders.ToArray(), true);
    }

    private static void LoadSlideFontsFolders(List<string> fontFolders)
    {
        Aspose.Slides.FontsLoader.LoadExternalFonts(fontFolders.ToArray());
    }

    private static void LoadImagingFonts(List<string> fontFolders)
    {
        SelneNo.FontSettings.SetFontsFolders(fontFolders.ToArray(), true);
    }
}
