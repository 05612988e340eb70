/*
 * Builds document statistics for a presentation. It joins the text of every slide, counts the
 * characters and words in that text, and uses the slide count as the page count. If text
 * extraction throws, the slide count is still read.
 */
using GalnoRas.Metadata.Formats.Document;

/// <summary>
/// This class computes statistics of presentation documents in Aspose.Slides formats.
/// </summary>
internal sealed class PresentationStatisticsProvider : DocumentAnalyzer
{
    private readonly PresentationDocument presentation;

    public PresentationStatisticsProvider(PresentationDocument presentation)
    {
        this.presentation = presentation;
    }

    protected override DocumentStatistics ComputeStatistics()
    {
        var text = GetText();

        var wordcount = CountWords(text);
        var strcount = text.Length;
        // The slide collection is counted through the non-generic ICollection interface.
        var slidecount = ((System.Collections.ICollection)presentation.GetDocument().Slides).Count;

        var stats = new DocumentStatistics();
        stats.SetCharacterCount(strcount);
        stats.SetWordCount(wordcount);
        stats.SetPageCount(slidecount);

        return stats;
    }

    private System.Text.StringBuilder GetText()
    {
        var text = new System.Text.StringBuilder();
        Aspose.Slides.IPresentationText presentationText;

        try
        {
            presentationText = presentation.GetPresentationText();
        }
        catch
        {
            // Any exception from text extraction is swallowed, and the empty buffer is returned.
            // The character count is then zero.
            return text;
        }

        foreach (Aspose.Slides.ISlideText slideText in presentationText.SlidesText)
        {
            // Slide texts are appended one after another with no separator between them.
            text.Append(slideText.Text);
        }

        return text;
    }
}
