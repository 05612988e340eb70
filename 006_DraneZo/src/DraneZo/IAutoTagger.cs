/*
 * Contract for a single operation that applies auto-tagging settings to a Document.
 */
#pragma warning disable 1591

namespace DraneZo;

internal interface IAutoTagger
{
    void Tag(Document document, AutoTaggingSettings settings);
}
