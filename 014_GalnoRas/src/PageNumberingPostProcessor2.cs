using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using GalnoRas.Conversion.Options.Convert;

internal sealed class PageNumberingPostProcessor2 : ConversionHandler, IDocumentProcessor
{
    /// <summary>
    /// Adds a page-number footer only when all three conditions hold: page numbering is enabled in
    /// the load options, the target is a word-processing format, and the document is a
    /// WordsDocumentWrapper. Any other input is returned unchanged.
    /// </summary>
    public IDocument Process(IDocument a, ConvertOptions b, System.Threading.CancellationToken c = default)
    {
        if (a.GetLoadOptions() is GalnoRas.Conversion.Options.Load.IPageNumberingLoadOptions { PageNumbering: true } && b is WordProcessingConvertOptions && a is WordsDocumentWrapper a_)
        {
            a_.AddPageNumberFooter();
            return a_;
        }

        return a;
    }
}
