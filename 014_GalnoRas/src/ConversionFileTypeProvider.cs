/*
 * Declares the conversions from every note file type to the e-book types that
 * FileType.GetFromArray derives from EBookFileType.ExcludedTargetTypes. The third pipeline steps
 * come from ConversionStepFactory2, built from this pipeline's settings.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class ConversionFileTypeProvider : ConversionPipeline2
{
    public ConversionFileTypeProvider(ConverterSettings settings) : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetAll<NoteFileType>(),
        FileType.GetFromArray<EBookFileType>(EBookFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionStepFactory2.CreateSteps(GetSettings());
    }
}
