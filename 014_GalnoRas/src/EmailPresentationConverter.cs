/*
 * Declares a pipeline from PST, OST, NSF and OLM sources to the presentation types that
 * GetFromArray picks from ExcludedTargetTypes; construction only forwards the settings.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class EmailPresentationConverter : ConversionPipeline2
{
    public EmailPresentationConverter(ConverterSettings settings) : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        new FileType[] { EmailFileType.Pst, EmailFileType.Ost, DatabaseFileType.Nsf, EmailFileType.Olm },
        FileType.GetFromArray<PresentationFileType>(PresentationFileType.ExcludedTargetTypes));
}
