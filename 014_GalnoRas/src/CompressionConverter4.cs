/*
 * Registers conversions from every compression file type to image targets, and supplies the three
 * step sequences that a ConversionPipeline2 subclass overrides. Each sequence is a new enumerator
 * constructed with -2.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed partial class CompressionConverter4 : ConversionPipeline2
{
    public CompressionConverter4(ConverterSettings settings) : base(settings) { }

    /// <summary>
    /// Sources are all compression types, and the targets come from GetFromArray applied to
    /// ImageFileType.ExcludedTargetTypes.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetAll<CompressionFileType>(),
        FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new GroupFieldEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new GroupEntryEnumerator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new GroupRecordEnumerator(-2);
    }
}
