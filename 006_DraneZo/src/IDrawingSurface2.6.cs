/// <summary>
/// Disposable style-sheet session that attaches a style declaration, returns a surface declaration,
/// and offers Begin, with or without a text region, and End.
/// </summary>
internal interface IDrawingSurface2 : IStyleSheetSession, System.IDisposable {
	void Attach(StyleDeclaration declaration);
	ICSSStyleDeclaration GetSurface();
	void Begin();
	void Begin(TextRegion region);
	void End();
}
