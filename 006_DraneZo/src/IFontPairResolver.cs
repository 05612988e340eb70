/// <summary>
/// Records a source-to-target font replacement, answers HasReplacements with a bool, and exposes an
/// IDocumentEditor.
/// </summary>
internal interface IFontPairResolver
{
	void ReplaceFont(DraneZo.Text.Font source, DraneZo.Text.Font target);

	bool HasReplacements();

	IDocumentEditor GetFontInfo();
}
