using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using GalnoRas.Editor.HtmlCss.Resources.Fonts;
using GalnoRas.Editor.Options;
using ZenbeMex;
using ZenbeMex.Fonts;

/// <summary>
/// This class represents the logic of font extraction.
/// </summary>
internal sealed class FontExtractHandler
{
    /// <summary>
    /// Available files for font search.
    /// </summary>
    private readonly List<PhysicalFontInfo> availableFonts;

    /// <summary>
    /// Constructs the instance of FontExtractHandler.
    /// </summary>
    internal FontExtractHandler()
    {
        availableFonts = new List<PhysicalFontInfo>();
    }

    /// <summary>
    /// Scans the document and extract necessary fon ts in resource collection.
    /// </summary>
    /// <param name="document">ZenbeMex document instance.</param>
    /// <param name="extractOption">Font extraction option.</param>
    /// <param name="resourceCollection">Resource collection instance.</param>
    /// <param name="findCorrectFontsInDocument">Flag, indicated necessity of check correct fonts in document, 
    /// Otherwise all embedded or defaults fonts will be extracted.</param>
    internal void Extract(Document document, FontExtractionOptions extractOption, CssStylesheet resourceCollection, bool findCorrectFontsInDocument)
    {
        if (document == null)
        {
            throw new ArgumentNullException(@"document", @"Constructor was initialized without parameter.");
        }

        if (!Enum.IsDefined(typeof(FontExtractionOptions), extractOption))
        {
            throw new InvalidEnumArgumentException(@"extractOption", (int)extractOption, extractOption.GetType());
        }

        if (extractOption == FontExtractionOptions.NotExtract)
        {
            return;
        }

        FontInfoCollection documentFonts = document.FontInfos;
        if (CollectionHelpers.IsEmpty<FontInfo>(documentFonts))
        {
            return;
        }

        // With nothing embedded, the embedded-only options have nothing to pull out.
        if ((!documentFonts.EmbedSystemFonts && !documentFonts.EmbedTrueTypeFonts) &&
            (extractOption == FontExtractionOptions.ExtractAllEmbedded ||
             extractOption == FontExtractionOptions.ExtractEmbeddedWithoutSystem))
        {
            return;
        }

        if (!documentFonts.EmbedTrueTypeFonts && extractOption == FontExtractionOptions.ExtractEmbeddedWithoutSystem)
        {
            return;
        }

        FontSourceBase[] fontSources = document.FontSettings != null
            ? document.FontSettings.GetFontsSources()
            : FontSettings.DefaultInstance.GetFontsSources();

        // Names match ignoring case, and a font name that appears twice throws on Add.
        Dictionary<string, FontInfo> checkFonts = new Dictionary<string, FontInfo>(documentFonts.Count, StringComparer.OrdinalIgnoreCase);
        if (!findCorrectFontsInDocument)
        {
            foreach (FontInfo font in documentFonts)
            {
                checkFonts.Add(font.Name, font);
            }
        }
        else
        {
            // Only fonts used by some run are kept; the StringDictionary is used as a set of
            // names.
            StringDictionary selectedFonts = new StringDictionary();
            foreach (Node node in document.GetChildNodes(NodeType.Run, true))
            {
                if (node is Run)
                {
                    selectedFonts[((Run)node).Font.Name] = null;
                }
            }

            foreach (FontInfo font in documentFonts)
            {
                if (selectedFonts.ContainsKey(font.Name))
                {
                    checkFonts.Add(font.Name, font);
                }
            }

            selectedFonts.Clear();
        }

        // The physical font list is filled once per call and cleared at the end, so ExtractFont
        // relies on calling order.
        if (extractOption == FontExtractionOptions.ExtractAll)
        {
            foreach (FontSourceBase fontSource in fontSources)
            {
                List<PhysicalFontInfo> fontList = (List<PhysicalFontInfo>)fontSource.GetAvailableFonts();
                availableFonts.AddRange(fontList);
            }
        }
        else if (extractOption == FontExtractionOptions.ExtractEmbeddedWithoutSystem)
        {
            foreach (FontSourceBase fontSource in fontSources.Where(__fontSource => __fontSource.Type == FontSourceType.SystemFonts))
            {
                List<PhysicalFontInfo> fontList = (List<PhysicalFontInfo>)fontSource.GetAvailableFonts();
                availableFonts.AddRange(fontList);
            }
        }

        foreach (KeyValuePair<string, FontInfo> font in checkFonts)
        {
            ExtractFont(
                documentFonts.EmbedSystemFonts,
                documentFonts.EmbedTrueTypeFonts,
                font.Value,
                extractOption,
                resourceCollection);
        }

        availableFonts.Clear();
    }

    /// <summary>
    /// Extracts the font in resource collection.
    /// </summary>
    /// <param name="embedSystemFonts">Flag, indicated that document contains embedded non-TrueType fonts.</param>
    /// <param name="embedTrueTypeFonts">Flag, indicated that document contains embedded TrueType fonts.</param>
    /// <param name="fontInfo">Font information instance.</param>
    /// <param name="extractOption">Font extraction option.</param>
    /// <param name="resourceCollection">Resource collection instance.</param>
    private void ExtractFont(bool embedSystemFonts, bool embedTrueTypeFonts, FontInfo fontInfo,
        FontExtractionOptions extractOption, CssStylesheet resourceCollection)
    {
        switch (extractOption)
        {
            case FontExtractionOptions.ExtractAllEmbedded:
                SaveFont(string.Empty, fontInfo.Name, TryGetEmbeddedFontStream(fontInfo), resourceCollection);
                break;

            case FontExtractionOptions.ExtractEmbeddedWithoutSystem:
                // When no system fonts are embedded, everything embedded is taken; otherwise a
                // font is taken only if no system font matches it.
                if (!embedSystemFonts)
                {
                    SaveFont(string.Empty, fontInfo.Name, TryGetEmbeddedFontStream(fontInfo), resourceCollection);
                }
                else if (!availableFonts.Exists(__fontInfo => IsCorrectFont(__fontInfo.FullFontName, fontInfo.Name)))
                {
                    SaveFont(string.Empty, fontInfo.Name, TryGetEmbeddedFontStream(fontInfo), resourceCollection);
                }
                break;

            case FontExtractionOptions.ExtractAll:
                Stream embedFontStream = null;
                // Embedded data is preferred, and only after that is a matching installed file
                // looked for.
                if (embedSystemFonts || embedTrueTypeFonts)
                {
                    embedFontStream = TryGetEmbeddedFontStream(fontInfo);
                }

                if (embedFontStream != null)
                {
                    SaveFont(string.Empty, fontInfo.Name, embedFontStream, resourceCollection);
                    break;
                }

                foreach (PhysicalFontInfo availableFont in availableFonts)
                {
                    if (IsCorrectFont(availableFont.FullFontName, fontInfo.Name))
                    {
                        FileStream fileStream = ReadFontFile(availableFont.FilePath);
                        if (fileStream != null)
                        {
                            SaveFont(availableFont.FilePath, fontInfo.Name, fileStream, resourceCollection);
                            break;
                        }
                    }
                }
                break;

            // Undefined values are already rejected in Extract, so this branch is only a guard.
            default:
                throw new ArgumentOutOfRangeException("extractOption", extractOption, "Undefined option.");
            case FontExtractionOptions.NotExtract:
                break;

        }
    }

    /// <summary>
    /// Returns a description of whether the fonts are identical.
    /// </summary>
    /// <param name="foundedFont">First font.</param>
    /// <param name="checkedFont">Second font.</param>
    /// <returns>Comparison result.</returns>
    private static bool IsCorrectFont(string foundedFont, string checkedFont)
    {
        StringComparison comparison = StringComparison.InvariantCultureIgnoreCase;
        // A name also matches its "Semibold" variant, so "Segoe UI" matches "Segoe UI Semibold".
        return string.Equals(foundedFont, checkedFont, comparison) || string.Equals(foundedFont, checkedFont + @" Semibold", comparison);
    }

    /// <summary>
    /// Save font to resource collection.
    /// </summary>
    /// <param name="path">Physical path of embedded files.</param>
    /// <param name="fontName">Name of font.</param>
    /// <param name="stream">Stream instance that contains font.</param>
    /// <param name="resourceCollection">Resource collection instance.</param>
    private static void SaveFont(string path, string fontName, Stream stream, CssStylesheet resourceCollection)
    {
        if (stream == null)
        {
            return;
        }

        // Embedded data carries no path, so it is treated as TTF; files take their type from the
        // extension.
        FontType fontType = FontType.Ttf;
        if (!string.IsNullOrEmpty(path))
        {
            fontType = FontType.ParseFromFilenameWithExtension(path);
        }

        FontResourceBase fontResource = FontResourceLoader.LoadFontFromStream(stream, fontName, fontType);
        if (fontResource == null)
        {
            return;
        }

        FontFaceRule fontFace = new FontFaceRule(fontName);
        fontFace.GetFontResources().Add(fontResource);
        // The rule is offered to the stylesheet, and whether it is added depends on TryAddItem.
        resourceCollection.TryAddItem(fontFace);
    }

    /// <summary>
    /// Try to get embedded font from document.
    /// </summary>
    /// <param name="fontInfo">Current font.</param>
    /// <returns>Embedded font file.</returns>
    /// <remarks>ZenbeMex doesn’t provide with tools to get file of embedded font in all cases,
    /// so method will try to get file performing various actions.</remarks>
    private static Stream TryGetEmbeddedFontStream(FontInfo fontInfo)
    {
        // The first pass asks for the four styles as OpenType and the second for the raw embedded
        // data, and the first non-null result is returned.
        fontInfo.GetEmbeddedFontAsOpenType(EmbeddedFontStyle.Regular);
        for (int j = 0; j < 2; ++j)
        {
            for (int i = 0; i < 4; ++i)
            {
                byte[] data = j == 0 ? fontInfo.GetEmbeddedFontAsOpenType((EmbeddedFontStyle)i) : fontInfo.GetEmbeddedFont(EmbeddedFontFormat.OpenType, (EmbeddedFontStyle)i);
                if (data != null)
                {
                    return new MemoryStream(data);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Try to open file.
    /// </summary>
    /// <param name="path">Location of physical file.</param>
    /// <returns>Physical file.</returns>
    private static FileStream ReadFontFile(string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            return null;
        }
        return File.OpenRead(path);
    }
}
