/*
 * Pairs PST, OST and OLM sources with HTM, HTML, MHTML and MHT targets, and supplies the
 * pipeline's three step sources for that route.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class EmailWebConverter : ConversionPipeline2
{
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<EmailFileType>(new EmailFileType[] { EmailFileType.Pst, EmailFileType.Ost, EmailFileType.Olm }), new FileType[] { WebFileType.Htm, WebFileType.Html, WebFileType.Mhtml, WebFileType.Mht });

    public EmailWebConverter(ConverterSettings settings)
        : base(settings)
    {
    }

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        // Unlike the output sequence, the input sequence is created without an owner link back to
        // this converter.
        return new EmailInputSequence(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new EmailOutputSequence(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // The third steps are not a sequence object here; ColumnProvider enumerates them from this
        // converter's settings.
        return ColumnProvider.EnumerateSettings(this.GetSettings());
    }
}
