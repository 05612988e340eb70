/*
 * Converts a CGM stream to PDF output. The input is parsed into a PathDocument and rejected with
 * InvalidCgmFileFormatException when StartsWithLine reports false. An ElementCollector then lays
 * it out into pages, and a DrawingVisitor draws each page onto the output stream.
 */
using System.Drawing;
using System.IO;
using DraneZo;
using DraneZo.Facades;

internal sealed class CgmToPdfConverter : PdfProducer
{
	internal override void Convert(Stream cpi, Stream cpo)
	{
		CgmImportOptions cgmImportOptions = (CgmImportOptions)options;
		PathDocument document = new PathDocument(cpi);
		if (!document.StartsWithLine())
		{
			throw new InvalidCgmFileFormatException(StringTable5.Lookup(-844303075));
		}
		ElementCollector collector = new ElementCollector();
		ResizableBox[] pages;
		if (!cgmImportOptions.PageSize.IsEmpty)
		{
			pages = ((ILayoutEngine)collector).Measure(document, cgmImportOptions.PageSize);
		}
		else
		{
			// When the options carry an empty page size, layout falls back to 2480 by 3508.
			pages = ((ILayoutEngine)collector).Measure(document, new SizeF(2480f, 3508f));
		}
		DrawingVisitor visitor = new DrawingVisitor(cpo);
		foreach (ResizableBox page in pages)
		{
			visitor.Accept(page);
		}
		// Flush runs once, after every page has been visited.
		visitor.Flush();
	}
}
