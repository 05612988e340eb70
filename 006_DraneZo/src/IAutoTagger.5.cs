/// <summary>
/// Applies automatic tagging to a document using the given tagging settings.
/// </summary>
internal interface IAutoTagger { void ApplyTagging(DraneZo.Document document, DraneZo.AutoTaggingSettings settings); }
