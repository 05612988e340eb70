/// <summary>
/// Disposable content host frame that reports its integer size and lists its child and sibling
/// frames as TrackItem arrays.
/// </summary>
internal interface IFrameHost : IContentSession, IElementNode3, System.IDisposable {
  int GetWidth();
  int GetHeight();
  TrackItem[] GetChildFrames();
  TrackItem[] GetSiblingFrames();
}
