/*
 * Pipeline that yields two settings-driven segments and two settings-driven steps, but no
 * handlers.
 */
using System.Collections.Generic;

internal sealed class ExportProvider : ConversionPipeline2
{
    public override IEnumerable<ContentSegment> jcr()
    {
        yield return new ConvertOptionsApplier(this.GetSettings());
        yield return new ConversionContext2(this.GetSettings());
    }

    public override IEnumerable<ConversionHandler> jcs()
    {
        yield break;
    }

    public override IEnumerable<ConversionStep> jct()
    {
        // ConverterDispatcher comes before PageRangeFilter in the step order, and each step gets
        // its settings when the enumerator reaches it.
        yield return new ConverterDispatcher(this.GetSettings());
        yield return new PageRangeFilter(this.GetSettings());
    }
}
