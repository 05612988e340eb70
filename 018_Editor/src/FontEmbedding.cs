using System;
using System.Collections.Generic;
using System.ComponentModel;
using GalnoRas.Editor.HtmlCss.Resources.Fonts;
using ZenbeMex;
using ZenbeMex.Fonts;
using Source = ZenbeMex.Fonts.FontSourceBase;
using MemorySource = ZenbeMex.Fonts.MemoryFontSource;
using GalnoRas.Editor.Options;

/// <summary>
/// Provides methods for font configuration.
/// </summary>
internal static class FontEmbedding
{
    #region Methods

    #region Public

    /// <summary>
    /// Configures document font settings.
    /// </summary>
    /// <param name="document">Instance of the Word <see cref="Document"/>.</param>
    /// <param name="customFonts">Optional list of fonts sources.</param>
    /// <param name="option">Setting value.</param>
    /// <exception cref="ArgumentNullException"> <paramref name="document"/> is null.</exception>
    /// <exception cref="InvalidEnumArgumentException"> <paramref name="option"/> is not a valid <see cref="FontEmbeddingOptions"/> value.</exception>
    internal static void ApplyFontEmbedding(Document document, List<FontResourceBase> customFonts, FontEmbeddingOptions option)
    {
        // normalize arguments
        if (document == null)
            throw new ArgumentNullException("document", "Document cannot be null.");
        if (!Enum.IsDefined(typeof(FontEmbeddingOptions), option))
            throw new InvalidEnumArgumentException("option", (int)option, typeof(FontEmbeddingOptions));

        // default "none" option
        if (option == FontEmbeddingOptions.Default)
            return;

        // setting options
        document.FontInfos.EmbedTrueTypeFonts = true;
        document.FontInfos.EmbedSystemFonts = option == FontEmbeddingOptions.EmbedAll;

        // custom fonts
        if (customFonts != null && customFonts.Count > 0)
        {
            document.FontSettings = new FontSettings();
            Source[] sources = new List<Source>(ProvideSources(customFonts)).ToArray();
            document.FontSettings.SetFontsSources(sources);
        }
    }

    /// <summary>
    /// Determines whether the provided fonts contain at least one font resource.
    /// </summary>
    /// <param name="customFonts">List of custom fonts.</param>
    /// <returns><c>true</c> if a font resource is present; otherwise <c>false</c>.</returns>
    internal static bool HasFontResources(IEnumerable<FontResourceBase> customFonts)
    {
        return CollectionHelpers.Any(customFonts, f => f != null);
    }

    #endregion

    #region Private

    private static IEnumerable<Source> ProvideSources(IEnumerable<FontResourceBase> customFonts)
    {
        foreach (FontResourceBase customFont in customFonts)
        {
            if (customFont == null)
                continue;

            Source provider = new MemorySource(StreamUtilities.ReadAllBytes(customFont.ByteContent, true));
            yield return provider;
        }
    }

    #endregion

    #endregion
}
