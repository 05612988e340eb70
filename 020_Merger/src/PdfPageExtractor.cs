using System.IO;
using GalnoRas.Merger.Domain;
using DraneZo;
using DraneZo.Forms;

/// <summary>
/// Splits PDF documents.
/// </summary>
internal sealed class PdfPageExtractor : DocumentBase, IStreamConverter
{
	/// <summary>
	/// Initializes a new instance of the <see cref = "PdfPageExtractor" /> class.
	/// </summary>
	public PdfPageExtractor()
	{
	}

	/// <summary>
	/// Splits the specified PDF input stream.
	/// </summary>
	public Stream ConvertStream(Stream inputStream, ExtractParameters settings)
	{
		// Loading reads from the current position, so the stream is rewound first. It must be
		// seekable.
		inputStream.Position = 0;

		PdfDocumentLoader loader = new PdfDocumentLoader(settings.GetFormat(), settings.GetName());
		DraneZo.Document source = new PdfMergeSource(inputStream, loader).Document;

		try
		{
			// Create Document object
			using (DraneZo.Document od = new PdfMergeSource().Document)
			{
				// Individual pages from input PDF
				foreach (int examplePage in settings.GetItems())
				{
					// DraneZo page collections are 1-based, so items are page numbers. Pages
					// are added in the order given, and a repeated number adds that page twice.
					od.Pages.Add(source.Pages[examplePage]);
				}

				DocumentBase.TrimPages(od);
				return SaveDocument(od, settings);
			}
		}
		finally
		{
			// The source is disposed only after the output has been saved.
			source.Dispose();
		}
	}

	private Stream SaveDocument(DraneZo.Document document, ExtractParameters settings)
	{
		System.IO.MemoryStream outputStream = new MemoryStream();
		DraneZo.SaveFormat sf = FormatMapper3.GetSaveFormat(settings.GetFormat());

		document.Save(outputStream, sf);

		// Rewound so the caller reads from the first byte.
		outputStream.Position = 0;
		return outputStream;
	}
}
