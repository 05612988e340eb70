/// <summary>
/// Applies tagging to a whole DraneZo.Document using the given AutoTaggingSettings.
/// </summary>
internal interface IAutoTagger
{
	void ApplyAutoTagging(DraneZo.Document document, DraneZo.AutoTaggingSettings settings);
}
