/*
 * Declares conversions from email formats to the word-processing targets taken from
 * ExcludedTargetTypes; writing single pages is not supported and throws. CreateFontSettings builds
 * font settings that list the system font source first and then one folder source for each given
 * folder.
 */
using ZenbeMex.Fonts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using aw = ZenbeMex;

internal sealed class WordProcessingConverter6 : ConverterBase<EmailDocumentLoader, WordProcessingConvertOptions>
{
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<EmailDocumentLoader, WordProcessingConvertOptions>.CreateSourceTargetPairs((IEnumerable<FileType>)EmailLoader.CanLoad, (IEnumerable<FileType>)FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    public WordProcessingConverter6(ConversionRequest request)
      : base(request) { }

    protected override void WritePage(EmailDocumentLoader document, Stream output, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        throw new NotSupportedException(ResourceStrings.GetString(1061102766));
    }

    private static FontSettings CreateFontSettings(List<string> fontFolders)
    {
        FontSettings result = new FontSettings();
        // With a null or empty folder list, default FontSettings are returned and no sources are
        // set.
        if (fontFolders != null && fontFolders.Count > 0)
        {
            List<FontSourceBase> fontSourceBaseList = new List<FontSourceBase>()
    {
      (FontSourceBase) new aw.Fonts.SystemFontSource()
    };
            foreach (string fontFolder in fontFolders)
                fontSourceBaseList.Add((FontSourceBase)new aw.Fonts.FolderFontSource(fontFolder, true));
            result.SetFontsSources(fontSourceBaseList.ToArray());
        }
        return result;
    }
}
