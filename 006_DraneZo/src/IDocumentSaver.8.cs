/*
 * Saves a document through a content writer under the given save options.
 */
using DraneZo;

internal interface IDocumentSaver
{
	void Save(ContentWriter writer, tfs document, SaveOptions options);
}
