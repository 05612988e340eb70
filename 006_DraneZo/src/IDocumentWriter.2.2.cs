/// <summary>
/// Writes a document from one of seven source types, and each overload returns an olx. Every source
/// type accepts a ContentDocument or a ykc document with a file path. Only uzz, nfx, byw and wui
/// also accept a ykc document with an IStreamProvider3 output instead of a path.
/// </summary>
internal interface IDocumentWriter
{
	olx Write(ContentDocument document, uzz source, string path);

	olx Write(ykc document, uzz source, string path);

	/// <summary>
	/// The stream-provider form exists only for ykc documents.
	/// </summary>
	olx Write(ykc document, uzz source, IStreamProvider3 output);

	olx Write(ContentDocument document, qtf source, string path);

	olx Write(ykc document, qtf source, string path);

	olx Write(ContentDocument document, wud source, string path);

	olx Write(ykc document, wud source, string path);

	olx Write(ContentDocument document, nfx source, string path);

	olx Write(ykc document, nfx source, string path);

	olx Write(ykc document, nfx source, IStreamProvider3 output);

	olx Write(ContentDocument document, byw source, string path);

	olx Write(ykc document, byw source, string path);

	olx Write(ykc document, byw source, IStreamProvider3 output);

	olx Write(ContentDocument document, zet source, string path);

	olx Write(ykc document, zet source, string path);

	olx Write(ContentDocument document, wui source, string path);

	olx Write(ykc document, wui source, string path);

	olx Write(ykc document, wui source, IStreamProvider3 output);
}
