/// <summary>
/// Represents navigator for web-documents.
/// </summary>
[Css]
internal interface INetworkStatus
{
  /// <summary>
  /// Exposed to scripts as onLine, with a capital L as in the DOM name.
  /// </summary>
  [DomName("onLine")]
  bool IsOnline { get; }
}
