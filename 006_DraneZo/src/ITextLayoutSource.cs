/// <summary>
/// Disposable source that creates a font matcher for a font and an entry.
/// </summary>
internal interface ITextLayoutSource : System.IDisposable
{
	IFontMatcher CreateMatcher(IFontProgram font, FontEntry entry);
}
