/// <summary>
/// Contract for adding and removing ILogSink2 instances that are passed as bookmarks.
/// </summary>
internal interface IBookmarkSink
{
	void AddBookmark(ILogSink2 bookmark);

	void RemoveBookmark(ILogSink2 bookmark);
}
