/*
 * Declares a content segment that keeps converter settings, and the email conversion pipeline.
 * EmailConversionProvider fills its Conversions list once, in a static constructor. It then
 * supplies ConversionPipeline2 with entry steps, item segments that it owns, and handlers that
 * SourceExtensions creates from its settings.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

#region Aspose adapters

internal sealed class SettingsHolder4 : ContentSegment, IDocumentProcessor
{
    private readonly ConverterSettings settings;
    public SettingsHolder4(ConverterSettings settings) => this.settings = settings;
}

#endregion Aspose adapters

#region Conversion groups

internal sealed partial class EmailConversionProvider : ConversionPipeline2
{
    public static readonly IEnumerable<ConversionPair> Conversions;

    static EmailConversionProvider()
    {
        // The Pst, Ost and Olm types are paired with the presentation target types through
        // UnsupportedFrom. The static constructor runs before Conversions is first read.
        FileType[] sourceTypes = new EmailFileType[] { EmailFileType.Pst, EmailFileType.Ost, EmailFileType.Olm };
        Conversions = ConversionPair.UnsupportedFrom(
            FileType.GetFromArray<EmailFileType>(sourceTypes),
            FileType.GetFromArray<PresentationFileType>(PresentationFileType.ExcludedTargetTypes));
    }

    public EmailConversionProvider(ConverterSettings settings) : base(settings) { }

    protected override IEnumerable<ConversionStep> GetFirstSteps() =>
        new ReportEntryEnumerator(-2);

    protected override IEnumerable<ContentSegment> GetSecondSteps() =>
        new ReportItemEnumerator(-2) { Owner = this };

    protected override IEnumerable<ConversionHandler> GetThirdSteps() =>
        SourceExtensions.CreateHandlers(GetSettings());
}

#endregion Conversion groups
