/*
 * Declares a pipeline from every note file type to the word-processing types picked from
 * ExcludedTargetTypes. It overrides GetThirdSteps so that its third stage comes from
 * ConversionStepFactory, built from the pipeline's settings.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class NoteWordConverter : ConversionPipeline2
{
    public NoteWordConverter(ConverterSettings settings) : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(FileType.GetAll<NoteFileType>(),
            FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionStepFactory.Create(GetSettings());
    }
}
