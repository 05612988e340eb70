using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Diagram to image <see cref="ConversionPipeline2"/>
/// </summary>
sealed class DiagramConversionProvider2 : ConversionPipeline2 {
    /// <summary>
    /// Initializes a new instance of the <see cref="DiagramConversionProvider2"/> class.
    /// </summary>
    /// <param name="converter"></param>
    public DiagramConversionProvider2(ConverterSettings converter) : base(converter) { }

    /// <summary>
    /// <see cref="IEnumerable{T}"/> of <see cref="ConversionPair"/>
    /// values of which descibe all possible ="from, to" conversions.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<DiagramFileType>(DiagramFileType.ExcludedSourceTypes),
        FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedTargetTypes));
}
