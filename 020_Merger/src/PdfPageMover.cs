using DraneZo;
using GalnoRas.Merger.Domain;
using System.IO;

/// <summary>
/// Moves a page within a PDF document.
/// </summary>
internal sealed class PdfPageMover : DocumentBase , IDocumentProcessor
{
	/// <summary>
	/// Initializes a new instance of the <see cref = "PdfPageMover" /> class.
	/// </summary>
	public PdfPageMover()
	{
	}

	/// <summary>
	/// Moves a page in the specified PDF input stream.
	/// </summary>
	public Stream MovePage(Stream inputStream, RangeOptions movePagesOptions)
	{
		PdfDocumentLoader loader = new PdfDocumentLoader(movePagesOptions.GetFormat(), movePagesOptions.GetName());
		using (Document document = new PdfMergeSource(inputStream, loader).Document)
		{
			// GetIndex is the 1-based number of the page to move.
			var pageToMove = document.Pages[movePagesOptions.GetIndex()];

			using (Document newDocument = new PdfMergeSource().Document)
			{
				// The page is copied into a temporary document before being deleted from the
				// source.
				newDocument.Pages.Add(pageToMove);
				document.Pages.Delete(movePagesOptions.GetIndex());
				// GetCount counts positions after the deletion. For five pages, moving page 2 to 4
				// makes it the fourth of five.
				document.Pages.Insert(movePagesOptions.GetCount(), newDocument.Pages[1]);
				DocumentBase.TrimPages(document);
				return this.WriteToStream(document, movePagesOptions.GetFormat());
			}
		}
	}
}
