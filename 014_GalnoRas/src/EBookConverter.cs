/*
 * Registers EPUB, MOBI and AZW3 as sources, pairing them through ConversionPair.SupportedFrom with
 * the image types listed in ImageFileType.ExcludedTargetTypes. It also supplies the three step
 * sequences that the ConversionPipeline2 base asks for.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class EBookConverter : ConversionPipeline2
{
    public EBookConverter(ConverterSettings settings)
        : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(new FileType[]
        {
            EBookFileType.Epub,
            EBookFileType.Mobi,
            EBookFileType.Azw3
        },
        FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedTargetTypes));

    /// <summary>
    /// Each step override returns a new sequence object built with -2, with its owner set to this
    /// converter.
    /// </summary>
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new EBookInputSequence(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new EBookOutputSequence(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new EBookOperationSequence(-2) { owner = this };
    }
}
