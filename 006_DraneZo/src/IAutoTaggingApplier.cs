/// <summary>
/// Contract that applies an AutoTaggingSettings object to a given Document.
/// </summary>
internal interface IAutoTaggingApplier
{
    void Apply(DraneZo.Document document, DraneZo.AutoTaggingSettings settings);
}
