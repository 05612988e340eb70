/// <summary>
/// Tree node that carries a font name and a font reference, each with a setter.
/// </summary>
internal interface IFontResource : ITreeNode
{
	string GetFontName();

	void SetFontName(string fontName);

	FontReference GetFontReference();

	void SetFontReference(FontReference reference);
}
