/*
 * Passes the request, document and convert options unchanged to ConvertSession.
 */
using GalnoRas.Conversion.Options.Convert;

internal sealed class ConvertTask : ConvertSession
{
    public ConvertTask(ConvertRequestBuilder request, IDocument document, ConvertOptions convertOptions)
        : base(request, document, convertOptions)
    {
    }

}
