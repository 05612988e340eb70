using System.Collections.Generic;
using ZenbeMex.Fonts;
using FontRepository = DraneZo.Text.FontRepository;

internal static class FontRegistrar
{
    #region Public Methods

    public static void RegisterFonts(List<string> fontDirectories)
    {
        // A null or empty list returns before any library font setting is touched.
        if (fontDirectories == null || fontDirectories.Count <= 0) return;
        SetPdfFontFolders(fontDirectories);
        SetWordsFontFolders(fontDirectories);
        // The true argument makes Cells search the folders recursively.
        SetCellsFontFolders(fontDirectories);
        // Slides loads these folders as external fonts in addition to its own.
        SetSlidesFontFolders(fontDirectories);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Sets fonts directories for DraneZo.
    /// </summary>
    /// <param name="fontDirectories">The font directories.</param>
    private static void SetPdfFontFolders(List<string> fontDirectories)
    {
        foreach (var fontFolder in fontDirectories)
        {
            // Adds to the process-wide FontRepository used by later PDF operations.
            FontRepository.Sources.Add(new DraneZo.Text.FolderFontSource(fontFolder));
        }
    }

    /// <summary>
    /// Sets fonts directories for ZenbeMex.
    /// </summary>
    /// <param name="fontDirectories">The font directories.</param>
    private static void SetWordsFontFolders(List<string> fontDirectories)
    {
        // Set default fonts sources
        var currentSettings = new FontSettings();

        // Add all required folders as sources for fonts search
        var allSources = new System.Collections.ArrayList(currentSettings.GetFontsSources());
        foreach (var fontFolder in fontDirectories)
        {
            // The true argument makes subfolders searched too.
            allSources.Add(new FolderFontSource(fontFolder, true));
        }

        // Keeps the default sources and appends the custom folders after them.
        var allSourcesArray = (FontSourceBase[])allSources.ToArray(typeof(FontSourceBase));
        currentSettings.SetFontsSources(allSourcesArray);
    }

    /// <summary>
    /// Sets fonts directories for Aspose.Cells.
    /// </summary>
    /// <param name="fontDirectories">The font directories.</param>
    private static void SetCellsFontFolders(List<string> fontDirectories)
    {
        // Aspose.Cells automatically sets directories that contain fonts.

        // Then add our user directories
        Aspose.Cells.FontConfigs.SetFontFolders(fontDirectories.ToArray(), true);
    }

    /// <summary>
    /// Sets fonts directories for Aspose.Slides.
    /// </summary>
    /// <param name="fontDirectories">The font directories.</param>
    private static void SetSlidesFontFolders(List<string> fontDirectories)
    {
        // Aspose.Slides automatically sets directories that contain fonts. No need to load them separately.

        // Then add our user directories
        Aspose.Slides.FontsLoader.LoadExternalFonts(fontDirectories.ToArray());
    }

    #endregion
}
