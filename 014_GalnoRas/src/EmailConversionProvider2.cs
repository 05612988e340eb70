/*
 * Declares conversions from PST, OST and OLM mailbox types to the PDF-side target types listed in
 * PdfFileType.ExcludedTargetTypes. Its third pipeline steps are the handlers that
 * ConverterSettingsFactory enumerates from this pipeline's settings.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class EmailConversionProvider2 : ConversionPipeline2
{
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<EmailFileType>(new EmailFileType[] { EmailFileType.Pst, EmailFileType.Ost, EmailFileType.Olm }),
        FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedTargetTypes));

    public EmailConversionProvider2(ConverterSettings settings) : base(settings)
    {
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConverterSettingsFactory.EnumerateItems(GetSettings());
    }
}
