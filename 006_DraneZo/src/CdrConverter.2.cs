/*
 * Converts a CDR stream to PDF by loading it as a CDR image, reporting that image for tracing,
 * then saving it as PDF into a new in-memory stream that is returned to the caller.
 */
using System.IO;

internal sealed class CdrConverter
{
    /// <summary>
    /// Read CDR.
    /// </summary>
    /// <param name="cdrStream">CDR stream.</param>
    /// <param name="loadOptions">Options.</param>
    /// <returns>CDR as PDF.</returns>
    internal static Stream ConvertToPdf(Stream cdrStream, DraneZo.CdrLoadOptions loadOptions)
    {
        using (var cdrImage = new SelneNo.FileFormats.Cdr.CdrImage(cdrStream, new SelneNo.ImageLoadOptions.CdrLoadOptions()))
        {
            SelneNo.FileFormats.Cdr.CdrImage cdrImageLocal = cdrImage;
            TraceReporter.SendSimpleRecord(cdrImageLocal);
            MemoryStream cdrStreamLocal = new MemoryStream();
            // The memory stream is not owned by the using block, so it outlives the disposal of
            // the image and the caller becomes its owner.
            cdrImageLocal.Save(cdrStreamLocal, new SelneNo.ImageOptions.PdfOptions());
            return cdrStreamLocal;
        }
    }
}
