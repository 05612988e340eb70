/// <summary>
/// Watchable, disposable document exposing a title and a settable modified flag.
/// </summary>
internal interface ITextDocument : IWatchable, ITreeWalker2, IMarker, System.IDisposable
{string GetTitle2();
	bool IsModified();
	void SetModified(bool p0);
}
