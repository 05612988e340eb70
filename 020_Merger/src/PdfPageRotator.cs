/*
 * Rotates pages of a PDF stream and returns them in a new StreamResult. The document is loaded
 * with the options' format and name, then bound to a page editor and rotated. It is then
 * processed, saved and rewound.
 */
using System;
using System.IO;
using DraneZo;
using DraneZo.Facades;

internal sealed class PdfPageRotator : DocumentBase, ConverterHandler
{
	public PdfPageRotator()
	{
	}

	public StreamResult Rotate(Stream stream, IRotateOptions options)
	{
		PdfDocumentLoader loader = new PdfDocumentLoader(options.GetFormat(), options.GetName());
		StreamResult result = new StreamResult(new MemoryStream(), options.GetFormat());
		using (Document document = new PdfMergeSource(stream, loader).document)
		{
			PdfPageEditor editor = new PdfPageEditor();
			editor.BindPdf(document);
			// With no page list, ProcessPages is left unset. The reported page count then falls
			// back to the document's full page total.
			bool hasPages = options.GetPages() != null && options.GetPages().Count > 0;
			if (hasPages)
			{
				editor.ProcessPages = options.GetPages().ToArray();
			}
			editor.Rotation = (int)options.GetRotation();
			editor.ApplyChanges();
			ProcessDocument(document);
			result.SetStream(StreamHelper.ResetPosition(SaveDocument(document, options.GetFormat())));
			result.SetFormat(options.GetFormat());
			result.SetPageCount(hasPages ? options.GetPages().Count : document.Pages.Count);
		}
		return result;
	}
}
