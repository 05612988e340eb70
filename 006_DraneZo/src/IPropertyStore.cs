/// <summary>
/// Reports dirty and read-only state and sets a boolean per ITextRenderingState. It also clears and
/// exposes fonts keyed by int.
/// </summary>
internal interface IPropertyStore
{
	bool IsDirty();

	void SetProperty(ITextRenderingState state, bool value);

	void Clear();

	System.Collections.Generic.Dictionary<int, FontResource2> GetFonts();

	bool IsReadOnly();

	void SetReadOnly(bool value);
}
