/// <summary>
/// Applies auto-tagging to a DraneZo Document under the given AutoTaggingSettings.
/// </summary>
internal interface IAutoTagger {
    void ApplyAutoTagging(DraneZo.Document document, DraneZo.AutoTaggingSettings settings);
}
