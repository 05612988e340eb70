/// <summary>
/// Applies automatic tagging to a document under the given tagging settings.
/// </summary>
internal interface IAutoTagger
{
    void Apply(DraneZo.Document document, DraneZo.AutoTaggingSettings settings);
}
