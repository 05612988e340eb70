/// <summary>
/// Browser API surface whose script names, set by the Tag attributes, are plugins, mimeTypes and
/// javaEnabled; all three are read-only.
/// </summary>
[BrowserApi]
internal interface INavigator
{
  [Tag ("plugins")]
  ISheetAccessor Plugins2 { get; }

  [Tag ("mimeTypes")]
  IQonCollection MimeTypes2 { get; }

  [Tag ("javaEnabled")]
  bool JavaEnabled2 { get; }
}
