/// <summary>
/// Contract for applying auto-tagging settings to a given document.
/// </summary>
internal interface IAutoTaggingConfigurer {
  void Configure(DraneZo.Document document, DraneZo.AutoTaggingSettings settings);
}
