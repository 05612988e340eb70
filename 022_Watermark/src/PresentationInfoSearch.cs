/*
 * Fallback presentation loader that holds one IPresentationInfo value from the slides library.
 */
using Aspose.Slides;

internal sealed class PresentationInfoSearch : FallbackContentLoader<GalnoRas.Watermark.Contents.Presentation.PresentationContent>
{
    private IPresentationInfo presentationInfo;
}
