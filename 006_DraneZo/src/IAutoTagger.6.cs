/*
 * Applies auto-tagging to a Document according to the given AutoTaggingSettings, through a single
 * method.
 */
using DraneZo;

internal interface IAutoTagger
{
    void ApplyAutoTagging(Document document, AutoTaggingSettings settings);
}
