/*
 * Picks Aspose.Email save options from the requested output format. EML and EMLX both use
 * EmlSaveOptions with their own save type, and MSG uses Unicode Outlook format with original dates
 * preserved.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class EmailSaveOptionsFactory<T0> : ImageConverterBase<T0, Aspose.Email.SaveOptions>
{
    public EmailSaveOptionsFactory(LoadOptions loadOptions) : base(loadOptions)
    {
    }

    public override Aspose.Email.SaveOptions CreateSaveOptions(T0 loadedDocument, ConvertOptions convertOptions)
    {
        // The map is rebuilt on each call, and its factories ignore their ConvertOptions argument.
        var mapSaveOptions = new Dictionary<FileType, Func<ConvertOptions, Aspose.Email.SaveOptions>>
        {
            { EmailFileType.Eml, _ => new Aspose.Email.EmlSaveOptions(Aspose.Email.MailMessageSaveType.EmlFormat) },
            { EmailFileType.Emlx, _ => new Aspose.Email.EmlSaveOptions(Aspose.Email.MailMessageSaveType.EmlxFormat) },
            { EmailFileType.Msg, _ => new Aspose.Email.MsgSaveOptions(Aspose.Email.MailMessageSaveType.OutlookMessageFormatUnicode) { PreserveOriginalDates = true } }
        };
        // A format missing from the map makes the indexer throw KeyNotFoundException.
        return mapSaveOptions[convertOptions.Format](convertOptions);
    }
}
