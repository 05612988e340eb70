/// <summary>
/// Loads into an rju document from a uhf, a path or a Stream, returning dab.
/// </summary>
[InteropLevel(InteropLevelKind.Partial)]
internal interface IDocumentLoader
{
	dab<lok.lol, rju> Load(rju document, uhf source);
	dab<lok.lol, rju> Load(rju document, string path);
	dab<lok.lol, rju> Load(rju document, System.IO.Stream stream);
}
