/// <summary>
/// Applies AutoTaggingSettings to a DraneZo.Document in a single call.
/// </summary>
internal interface IAutoTagger
{
    void ApplySettings(DraneZo.Document document, DraneZo.AutoTaggingSettings settings);
}
