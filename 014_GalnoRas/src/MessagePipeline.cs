using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed partial class MessagePipeline : ConversionPipeline2
{
    public MessagePipeline(ConverterSettings a) : base(a)
    {
    }

    /// <summary>
    /// UnsupportedFrom is used here, not SupportedFrom, so the listed PDF-to-spreadsheet pairs are
    /// declared as unsupported.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedSourceTypes), FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new MessageEndEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new MessageSingleEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // The handlers are built from this pipeline's settings.
        return ObjectSequenceProvider.GetPageDescriptions(GetSettings());
    }
}
