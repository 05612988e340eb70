/*
 * Creates ZenbeMex save options for a word-processing target. The target format from the convert
 * options is mapped to a save format through a fixed table, and save options are created for that
 * format. Format-specific settings are then copied across: the password for OOXML, DOC and ODT
 * options, image export for old readers for RTF, and Base64 image export for Markdown.
 */
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System.Collections.Generic;
using aw = ZenbeMex;
using aa = ZenbeMex.Saving;

internal sealed class WordSaveOptionsFactory : ImageConverterBase<aw.Document, aa.SaveOptions>
{
    public WordSaveOptionsFactory(LoadOptions loadOptions)
      : base(loadOptions) { }

    public override aa.SaveOptions CreateSaveOptions(aw.Document document, ConvertOptions options)
    {
        WordProcessingConvertOptions convertOptions = (WordProcessingConvertOptions)options;
        // The table is rebuilt on every call and maps eleven formats; most keep their name, while
        // Txt maps to Text and Md to Markdown.
        Dictionary<WordProcessingFileType, aw.SaveFormat> dictionary1 = new Dictionary<WordProcessingFileType, aw.SaveFormat>();
        dictionary1.Add(WordProcessingFileType.Docx, aw.SaveFormat.Docx);
        dictionary1.Add(WordProcessingFileType.Doc, aw.SaveFormat.Doc);
        dictionary1.Add(WordProcessingFileType.Docm, aw.SaveFormat.Docm);
        dictionary1.Add(WordProcessingFileType.Rtf, aw.SaveFormat.Rtf);
        dictionary1.Add(WordProcessingFileType.Txt, aw.SaveFormat.Text);
        dictionary1.Add(WordProcessingFileType.Odt, aw.SaveFormat.Odt);
        dictionary1.Add(WordProcessingFileType.Ott, aw.SaveFormat.Ott);
        dictionary1.Add(WordProcessingFileType.Dot, aw.SaveFormat.Dot);
        dictionary1.Add(WordProcessingFileType.Dotm, aw.SaveFormat.Dotm);
        dictionary1.Add(WordProcessingFileType.Dotx, aw.SaveFormat.Dotx);
        dictionary1.Add(WordProcessingFileType.Md, aw.SaveFormat.Markdown);
        Dictionary<WordProcessingFileType, aw.SaveFormat> dictionary2 = dictionary1;
        aw.SaveFormat format;
        // A target that is not in the table raises FileTypeNotSupportedException before any
        // options are created.
        if (dictionary2.ContainsKey(convertOptions.Format))
        {
            format = dictionary2[convertOptions.Format];
        }
        else
        {
            throw new FileTypeNotSupportedException((FileType)convertOptions.Format);
        }

        // The concrete options type depends on the format, which is why the following steps test
        // it with 'as' and skip types that do not match.
        aa.SaveOptions instance = aa.SaveOptions.CreateSaveOptions(format);
        // A password is applied only when it is non-empty, and only to the three option types that
        // take one; other formats, such as Rtf or Txt, do not receive it.
        if (!string.IsNullOrEmpty(convertOptions.Password))
        {
            aa.OoxmlSaveOptions ooxmlSaveOptions = instance as aa.OoxmlSaveOptions;
            if (ooxmlSaveOptions != null)
                ooxmlSaveOptions.Password = convertOptions.Password;
            aa.DocSaveOptions docSaveOptions = instance as aa.DocSaveOptions;
            if (docSaveOptions != null)
                docSaveOptions.Password = convertOptions.Password;
            aa.OdtSaveOptions odtSaveOptions = instance as aa.OdtSaveOptions;
            if (odtSaveOptions != null)
                odtSaveOptions.Password = convertOptions.Password;
        }
        // The RTF and Markdown settings are copied whether or not a password was set.
        aa.RtfSaveOptions rtfSaveOptions = instance as aa.RtfSaveOptions;
        if (rtfSaveOptions != null)
            rtfSaveOptions.ExportImagesForOldReaders = convertOptions.RtfOptions.ExportImagesForOldReaders;
        aa.MarkdownSaveOptions markdownSaveOptions = instance as aa.MarkdownSaveOptions;
        if (markdownSaveOptions != null)
            markdownSaveOptions.ExportImagesAsBase64 = convertOptions.MarkdownOptions.ExportImagesAsBase64;
        return instance;
    }
}
