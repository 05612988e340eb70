/// <summary>
/// Pairs a name that is fixed at construction with a source that SetSource can replace.
/// </summary>
internal sealed class NamedValueSource2 {
	private string name;
	private ContentItem source;
	public NamedValueSource2(string path, ContentItem document) {
		this.name = path;
		this.source = document;
	}

	/// <summary>
	/// Gets the name.
	/// </summary>
	/// <returns></returns>
	public string GetName() {
		NamedValueSource2 t = this;
		return t.name;
	}

	/// <summary>
	/// Gets the source.
	/// </summary>
	/// <returns></returns>
	public ContentItem GetSource() {
		NamedValueSource2 t = this;
		return t.source;
	}

	public void SetSource(ContentItem document) {
		this.source = document;
	}
}
