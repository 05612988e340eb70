/*
 * Declares conversion from MSG messages to the word-processing types picked from
 * ExcludedTargetTypes and refuses single-page output. GetFontSettings builds font settings from
 * optional extra folders. With no folders it returns a default FontSettings; with some, it sets a
 * source list of system fonts followed by one folder source per folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ZenbeMex.Fonts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class WordProcessingConverter4 : ConverterBase<MapiAttachmentSource, WordProcessingConvertOptions>
{
    public WordProcessingConverter4(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(MsgLoader.CanLoad, FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    /// <summary>
    /// Always throws, because this target has no page-by-page output.
    /// </summary>
    protected override void WritePage(MapiAttachmentSource document, Stream outputStream, int pageNumber, CancellationToken token = default)
    {
        throw new NotSupportedException("Conversion to specific page is not supported for text format.");
    }

    private static FontSettings GetFontSettings(List<string> fontFolders)
    {
        var fontSettings = new FontSettings();
        // Null and empty lists both skip the loop and return the default settings unchanged.
        if (fontFolders != null && fontFolders.Count > 0)
        {
            // System fonts are listed first so they stay available next to the folders; the
            // folders follow in the order given, each created with the true flag.
            var fontSources = new List<FontSourceBase> { new SystemFontSource() };
            foreach (var folder in fontFolders)
            {
                fontSources.Add(new FolderFontSource(folder, true));
            }

            fontSettings.SetFontsSources(fontSources.ToArray());
        }

        return fontSettings;
    }
}
