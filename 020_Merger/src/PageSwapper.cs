using System;
using System.IO;

/// <summary>
/// Swaps two pages of a PDF document.
/// </summary>
internal sealed class PageSwapper : DocumentBase, IStreamProcessor
{
	/// <summary>
	/// Swaps the start and end pages of the range and saves the document to a new stream.
	/// </summary>
	/// <param name="input">The source document.</param>
	/// <param name="range">The pages to swap.</param>
	/// <returns>The changed document, positioned at its start.</returns>
	public Stream Process(Stream input, PageRange range)
	{
		DraneZo.Document document;
		int firstIndex, secondIndex;
		MemoryStream output;
		PdfDocumentLoader loader = new PdfDocumentLoader(range.GetFormat(), range.GetName());
		PdfMergeSource mergeSource = new PdfMergeSource(input, loader);
		document = mergeSource.document;
		try
		{
			// Taking the lower index first makes the insert and delete steps below work the same
			// whether the range runs forwards or backwards.
			firstIndex = Math.Min(range.GetStartPage(), range.GetEndPage());
			DraneZo.Page firstPage = document.Pages[firstIndex];
			secondIndex = Math.Max(range.GetStartPage(), range.GetEndPage());
			DraneZo.Page secondPage = document.Pages[secondIndex];
			// The higher position is filled first so that inserting there does not move the lower
			// position.
			document.Pages.Insert(secondIndex, firstPage);
			document.Pages.Insert(firstIndex, secondPage);
			// After both inserts the original first page sits one place further on, and the second
			// delete then finds the original second page one place after its index.
			document.Pages.Delete(firstIndex + 1);
			document.Pages.Delete(secondIndex + 1);
			DocumentBase.bdo(document);
			DraneZo.SaveFormat saveFormat = FormatMapper3.csw(range.GetFormat());
			output = new MemoryStream();
			document.Save(output, saveFormat);
			// The stream is rewound so callers can read the saved document from its start without
			// seeking.
			output.Position = 0L;
			return output;
		}
		finally
		{
			// The document is disposed even when saving throws, while the returned memory stream
			// stays open for the caller.
			if (document != null)
			{
				document.Dispose();
			}
			mergeSource.Dispose();
		}
	}
}
