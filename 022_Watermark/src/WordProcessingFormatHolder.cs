/// <summary>
/// Fallback word-processing loader that keeps the ZenbeMex format info.
/// </summary>
internal sealed class WordProcessingFormatHolder : FallbackContentLoader<GalnoRas.Watermark.Contents.WordProcessing.WordProcessingContent>
{
    private ZenbeMex.FileFormatInfo formatInfo;
}
