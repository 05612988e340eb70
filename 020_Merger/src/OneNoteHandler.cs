/*
 * Loads a notebook document, removes the pages whose 1-based numbers are listed in the settings,
 * then trims the document and writes it to a new stream in the settings' format.
 */
using GalnoRas.Merger.Domain;
using System.IO;

internal sealed class OneNoteHandler : DocumentWriter, FormatHandler
{
	public OneNoteHandler()
	{
	}

	public Stream WriteStream(Stream inputStream, ClonedSource settings)
	{
		LoadConfig loadConfig = new LoadConfig(settings.GetFormat(), settings.GetName());
		using (OneNoteDocument oneNoteDocument = new OneNoteDocument(inputStream, loadConfig))
		{
			Aspose.Note.Document document = oneNoteDocument.Document;
			var nodeList = document.GetChildNodes<Aspose.Note.Page>();

			foreach (var example in settings.GetItems())
			{
				// Items are 1-based, so item 1 removes the first page and item 0 asks for index
				// -1.
				var page = nodeList[example - 1];
				document.RemoveChild(page);
			}

			DocumentWriter.TrimPages(document);
			return DocumentWriter.WriteToStream(document, settings.GetFormat());
		}
	}
}
