/*
 * A pipeline stage whose direct document conversion always fails: ConvertDocument throws for every
 * input, while the three step hooks return fixed enumerators for the base pipeline to run.
 */
using System.Collections.Generic;
using System.Threading;

internal sealed partial class ReaderSource2 : ConversionPipeline2
{
    public ReaderSource2(GalnoRas.Conversion.ConverterSettings settings) : base(settings)
    {
    }

    public override IDocument ConvertDocument(IDocument input, GalnoRas.Conversion.Options.Convert.ConvertOptions convertOptions, System.Threading.CancellationToken cancellation = default(CancellationToken))
    {
        GalnoRas.Conversion.FileTypes.FileType targetType = convertOptions != null ? convertOptions.Format : GalnoRas.Conversion.FileTypes.FileType.Unknown;
        // With no options, the exception names only the input's type; otherwise it also names the
        // requested target format.
        if (convertOptions == null)
        {
            throw new GalnoRas.Conversion.Exceptions.ConversionNotSupportedException(input.__n75f8e4d5ab0a3e1106a33bc3());
        }
        else
        {
            throw new GalnoRas.Conversion.Exceptions.ConversionNotSupportedException(input.__n75f8e4d5ab0a3e1106a33bc3(), targetType);
        }
    }

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ReaderPartEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ReaderSegmentEnumerator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new ReaderEntryEnumerator(-2);
    }
}
