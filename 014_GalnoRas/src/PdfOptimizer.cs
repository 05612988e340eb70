/*
 * Applies optional post-processing to a converted PDF: linearization, resource optimization and
 * font subsetting, each driven by the PdfOptions inside the given convert options. Optimize2
 * changes the wrapped document in place and returns the same instance it received. If the input is
 * not a PdfAttachmentExporter or the options are not PdfConvertOptions, it returns the input
 * untouched. The three steps run in a fixed order: linearize, then optimize resources, then subset
 * fonts.
 */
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
    public IDocument Optimize2(IDocument value, ConvertOptions options, CancellationToken cancellationToken = default(CancellationToken))
    {
        var pdf = value as PdfAttachmentExporter;
        var convertOptions = options as PdfConvertOptions;
        // A failed cast on either the document or the options means there is nothing to do, so the
        // original value is passed straight through.
        if (pdf == null || convertOptions == null)
        {
            return value;
        }
        if (convertOptions.PdfOptions.Linearize)
        {
            pdf.GetDocument().Optimize();
        }
        // OptimizeResources runs only when at least one of these five flags is set; a non-default
        // ImageQuality on its own never triggers it.
        if (convertOptions.PdfOptions.OptimizationOptions.LinkDuplicateStreams ||
            convertOptions.PdfOptions.OptimizationOptions.RemoveUnusedObjects ||
            convertOptions.PdfOptions.OptimizationOptions.RemoveUnusedStreams ||
            convertOptions.PdfOptions.OptimizationOptions.UnembedFonts ||
            convertOptions.PdfOptions.OptimizationOptions.CompressImages)
        {
            var optimizationOptions = new OptimizationOptions();
            optimizationOptions.LinkDuplicateStreams = convertOptions.PdfOptions.OptimizationOptions.LinkDuplicateStreams;
            optimizationOptions.RemoveUnusedObjects = convertOptions.PdfOptions.OptimizationOptions.RemoveUnusedObjects;
            optimizationOptions.RemoveUnusedStreams = convertOptions.PdfOptions.OptimizationOptions.RemoveUnusedStreams;
            optimizationOptions.ImageCompressionOptions.CompressImages = convertOptions.PdfOptions.OptimizationOptions.CompressImages;
            optimizationOptions.ImageCompressionOptions.ImageQuality = convertOptions.PdfOptions.OptimizationOptions.ImageQuality;                
            optimizationOptions.UnembedFonts = convertOptions.PdfOptions.OptimizationOptions.UnembedFonts;
            // Any exception from resource optimization is caught and dropped, so the font
            // subsetting step and the return still happen.
            try
            {
                pdf.GetDocument().OptimizeResources(optimizationOptions);
            }
            catch (System.Exception)
            {
            }                
        }

        var fontSubsetStrategyMap = new Dictionary<PdfFontSubsetStrategy, DraneZo.FontSubsetStrategy>
            {
                {PdfFontSubsetStrategy.SubsetAllFonts, DraneZo.FontSubsetStrategy.SubsetAllFonts},
                {PdfFontSubsetStrategy.SubsetEmbeddedFontsOnly, DraneZo.FontSubsetStrategy.SubsetEmbeddedFontsOnly},
            };            
        // Only the two mapped strategies lead to subsetting; any other enum value leaves the fonts
        // as they are.
        if (fontSubsetStrategyMap.ContainsKey(convertOptions.PdfOptions.OptimizationOptions.FontSubsetStrategy))
        {
            pdf.GetDocument().FontUtilities.SubsetFonts(fontSubsetStrategyMap[convertOptions.PdfOptions.OptimizationOptions.FontSubsetStrategy]);
        }
        return pdf;
    }
}
