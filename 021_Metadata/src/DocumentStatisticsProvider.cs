using System.Text;
using Aspose.Note;
using GalnoRas.Metadata.Formats.Document;

/// <summary>
/// Computes page, word and character counts of a notebook document.
/// </summary>
internal sealed class DocumentStatisticsProvider : DocumentAnalyzer
{
    private readonly DocumentLoader loader;

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentStatisticsProvider"/> class.
    /// </summary>
    /// <param name="loader">The loader of the document.</param>
    public DocumentStatisticsProvider(DocumentLoader loader)
    {
        this.loader = loader;
    }

    /// <summary>
    /// Computes the document statistics.
    /// </summary>
    protected override DocumentStatistics ComputeStatistics()
    {
        DocumentStatistics statistics = new DocumentStatistics();
        // The text is collected once and used for both the word count and the character count.
        StringBuilder text = CollectText();
        statistics.SetPageCount(((CompositeNode<Page>)loader.GetDocument()).GetChildNodes<Page>().Count);
        statistics.SetWordCount(CountWords(text));
        // The character count is the length of the formatted text, so it includes any characters
        // the per-node format adds around each text.
        statistics.SetCharacterCount(text.Length);
        return statistics;
    }

    private StringBuilder CollectText()
    {
        StringBuilder text = new StringBuilder();
        foreach (RichText richText in ((CompositeNode<Page>)loader.GetDocument()).GetChildNodes<RichText>())
        {
            // Each RichText node under the document is appended through the same format, in the
            // order GetChildNodes returns them.
            text.AppendFormat(StringTable.GetTagName(-510285904), richText.Text);
        }

        return text;
    }
}
