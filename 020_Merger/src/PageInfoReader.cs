/*
 * Opens a word-processing document and lists each page as a part with its size in points and a
 * 1-based number.
 */
using DraneZo.Facades;
using GalnoRas.Merger.Domain;
using System.IO;

internal sealed class PageInfoReader : SlideGeneratorBase
{
	public PageInfoReader()
	{
	}

	public FileMetadata ReadDocument(Stream documentStream, FileDescriptor o)
	{
		int pageNumber;
		FileMetadata documentInfo = NoteLoader.CreateMetadata(documentStream, o);
		WordsLoadOptions loadOptions = new WordsLoadOptions(o.GetFormat(), o.GetName(), false);
		using (WordsDocumentLoader pdfExtractor = new WordsDocumentLoader(documentStream, loadOptions))
		{
			int pageCount = pdfExtractor.Document.PageCount;
			// Without a valid license only the first three pages are listed, so a 10-page file
			// yields parts 1 to 3.
			if (!GalnoRas.Merger.License.CheckLicense() && pageCount > 3)
			{
				pageCount = 3;
			}

			for (pageNumber = 0; pageNumber < pageCount; pageNumber++)
			{
				System.Drawing.SizeF sz = pdfExtractor.Document.GetPageInfo(pageNumber).SizeInPoints;
				// The casts truncate rather than round, so 595.9 by 841.9 points becomes 595 by
				// 841.
				DocumentPart pi = new DocumentPart((int)sz.Width, (int)sz.Height, pageNumber + 1);
				documentInfo.GetParts().Add(pi);
			}
		}
		return documentInfo;
	}
}
