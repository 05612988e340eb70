/// <summary>
/// Loads page content from either a file path or a stream, and GetContent returns the page content.
/// </summary>
internal interface IContentLoader {
	IPageContent GetContent();
	void Load(string path);
	void Load(System.IO.Stream stream);
}
