/// <summary>
/// Applies automatic tagging to a document according to the given settings.
/// </summary>
interface IAutoTagger {
  void ApplyAutoTagging(DraneZo.Document document, DraneZo.AutoTaggingSettings settings);
}
