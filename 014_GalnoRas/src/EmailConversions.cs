/*
 * Registers conversions from mailbox and store formats to single-message formats. It supplies the
 * three Resource* step enumerators, each constructed with -2, that the ConversionPipeline2 base
 * walks as its first, second and third steps.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.ConfigWarningCatcher;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
internal sealed partial class EmailConversions : ConversionPipeline2
{
    public EmailConversions(GalnoRas.Conversion.ConverterSettings settings) : base(settings)
    {
    }
    /// <summary>
    /// The four container formats are the sources; note that Nsf comes from DatabaseFileType rather
    /// than EmailFileType. The per-message formats Eml, Emlx and Msg are the targets.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(new GalnoRas.Conversion.FileTypes.FileType[]
    {
        GalnoRas.Conversion.FileTypes.EmailFileType.Pst, GalnoRas.Conversion.FileTypes.EmailFileType.Ost, GalnoRas.Conversion.FileTypes.DatabaseFileType.Nsf, GalnoRas.Conversion.FileTypes.EmailFileType.Olm
    }, new System.Collections.Generic.List<GalnoRas.Conversion.FileTypes.FileType>()
    {
        GalnoRas.Conversion.FileTypes.EmailFileType.Eml, GalnoRas.Conversion.FileTypes.EmailFileType.Emlx, GalnoRas.Conversion.FileTypes.EmailFileType.Msg
    });
    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ResourceNodes(-2);
    }
    protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ResourceTree(-2);
    }
    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new ResourceEntries(-2);
    }
}
