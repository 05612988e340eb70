using ZenbeMex;
using ZenbeMex.Properties;
using GalnoRas.Metadata.Formats.Document;

/// <summary>
/// Facade for working with statistics of ZenbeMex Document.
/// </summary>
internal sealed class DocumentStatisticsProvider2 : DocumentAnalyzer
{
    /// <summary>
    /// Document holder.
    /// </summary>
    private readonly WordDocumentHolder documentHolder;

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentStatisticsProvider2"/> class.
    /// </summary>
    /// <param name="documentHolder">Document holder.</param>
    internal DocumentStatisticsProvider2(WordDocumentHolder documentHolder)
    {
        this.documentHolder = documentHolder;
    }

    /// <summary>
    /// Gets document statistics.
    /// </summary>
    /// <param name="biPackage">A package to fill with the statistics properties.</param>
    /// <param name="statistics">Document statistics to fill.</param>
    internal void ReadStatistics(WordProcessingPackage biPackage, DocumentStatistics statistics)
    {
        WordDocumentHolder holder = this.documentHolder;
        // Both updates run before the properties are read, so every value below is taken after
        // them.
        holder.UpdateWordCount2();
        holder.UpdateLayout();
        BuiltInDocumentProperties properties = holder.GetDocument().BuiltInDocumentProperties;

        // Either target may be null and is then skipped. The statistics object receives only
        // pages, words and characters.
        if (biPackage != null)
        {
            biPackage.SetValue(StringTable.GetTagName(-510291660), properties.Words);
            biPackage.SetValue(StringTable.GetTagName(-510291603), properties.Characters);
            biPackage.SetValue(StringTable.GetTagName(-510291588), properties.CharactersWithSpaces);
            biPackage.SetValue(StringTable.GetTagName(-510291675), properties.Paragraphs);
            biPackage.SetValue(StringTable.GetTagName(-510285891), properties.Pages);
            biPackage.SetValue(StringTable.GetTagName(-510291623), properties.Lines);
        }

        if (statistics != null)
        {
            statistics.SetValue(StringTable.GetTagName(-510285920), properties.Pages);
            statistics.SetValue(StringTable.GetTagName(-510285872), properties.Words);
            statistics.SetValue(StringTable.GetTagName(-510285827), properties.Characters);
        }
    }

    /// <summary>
    /// Gets the document statistics.
    /// </summary>
    protected override DocumentStatistics ComputeStatistics()
    {
        // No update runs here, unlike ReadStatistics, so the values are whatever the properties
        // currently hold.
        BuiltInDocumentProperties builtInProperties = this.documentHolder.GetDocument().BuiltInDocumentProperties;
        DocumentStatistics result = new DocumentStatistics();
        result.SetCharacterCount(builtInProperties.Characters);
        result.SetPageCount(builtInProperties.Pages);
        result.SetWordCount(builtInProperties.Words);
        return result;
    }
}
