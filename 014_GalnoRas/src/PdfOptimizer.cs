using System.Collections.Generic;
using System.Threading;
using DraneZo.Optimization;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Optimizes pdf source
/// </summary>
internal sealed class PdfOptimizer : ConversionHandler, IDocumentProcessor
{     
    /// <summary>
    /// Optimizes specified value
    /// </summary>
    public IDocument Optimize2(IDocument value, QuavaLioptions options, CancellationToken cancellationToken = default(CancellationToken))
    {
        var pdf = value as PdfAttachmentExporter;
        var quavaLioptions = options as PdfQuavaLioptions;
        // A document that is not PDF output, or options that are not PDF options, pass through
        // unchanged.
        if (pdf == null || quavaLioptions == null)
        {
            return value;
        }
        if (quavaLioptions.PdfOptions.Linearize)
        {
            // Linearization runs before resource optimization, and the two steps are independent.
            pdf.GetDocument().Optimize();
        }
        // Resource optimization runs only when at least one flag is set, so the default options
        // skip it.
        if (quavaLioptions.PdfOptions.OptimizationOptions.LinkDuplicateStreams ||
            quavaLioptions.PdfOptions.OptimizationOptions.RemoveUnusedObjects ||
            quavaLioptions.PdfOptions.OptimizationOptions.RemoveUnusedStreams ||
            quavaLioptions.PdfOptions.OptimizationOptions.UnembedFonts ||
            quavaLioptions.PdfOptions.OptimizationOptions.CompressImages)
        {
            var optimizationOptions = new OptimizationOptions();
            optimizationOptions.LinkDuplicateStreams = quavaLioptions.PdfOptions.OptimizationOptions.LinkDuplicateStreams;
            optimizationOptions.RemoveUnusedObjects = quavaLioptions.PdfOptions.OptimizationOptions.RemoveUnusedObjects;
            optimizationOptions.RemoveUnusedStreams = quavaLioptions.PdfOptions.OptimizationOptions.RemoveUnusedStreams;
            optimizationOptions.ImageCompressionOptions.CompressImages = quavaLioptions.PdfOptions.OptimizationOptions.CompressImages;
            // ImageQuality is copied even when CompressImages is false.
            optimizationOptions.ImageCompressionOptions.ImageQuality = quavaLioptions.PdfOptions.OptimizationOptions.ImageQuality;                
            optimizationOptions.UnembedFonts = quavaLioptions.PdfOptions.OptimizationOptions.UnembedFonts;
            // A failure during resource optimization is swallowed, so the conversion still returns
            // the document.
            try
            {
                pdf.GetDocument().OptimizeResources(optimizationOptions);
            }
            catch (System.Exception)
            {
            }                
        }

        // Only these two strategies lead to subsetting; any other value leaves the fonts
        // untouched.
        var fontSubsetStrategyMap = new Dictionary<PdfFontSubsetStrategy, DraneZo.FontSubsetStrategy>
            {
                {PdfFontSubsetStrategy.SubsetAllFonts, DraneZo.FontSubsetStrategy.SubsetAllFonts},
                {PdfFontSubsetStrategy.SubsetEmbeddedFontsOnly, DraneZo.FontSubsetStrategy.SubsetEmbeddedFontsOnly},
            };            
        if (fontSubsetStrategyMap.ContainsKey(quavaLioptions.PdfOptions.OptimizationOptions.FontSubsetStrategy))
        {
            pdf.GetDocument().FontUtilities.SubsetFonts(fontSubsetStrategyMap[quavaLioptions.PdfOptions.OptimizationOptions.FontSubsetStrategy]);
        }
        return pdf;
    }
}
