/// <summary>
/// Applies auto-tagging settings to an DraneZo document.
/// </summary>
internal interface IAutoTagger
{
    void Apply(DraneZo.Document document, DraneZo.AutoTaggingSettings settings);
}
