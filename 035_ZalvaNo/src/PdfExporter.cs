/*
 * Merges the pages of a list of PDF files into one new PDF document and saves it to the output
 * name from the conversion options. Build drives the steps in order: it imports each file listed
 * in the log lines, then adds a bookmark for each file that added pages, then attaches the input
 * files unless the PdfA option is set, then sets the document information. The bookmark entries
 * link the import step to the bookmark step by holding the index of each file's first page.
 */
using O2S.Components.PDF4NET;
using O2S.Components.PDF4NET.Graphics;
using O2S.Components.PDF4NET.PDFFile;
using System;
using System.Collections.Generic;
using System.IO;

internal static class PdfExporter
{
	private sealed class AttachmentAdder
	{
		public PDFDocument Document;

		internal void AttachFile(string filePath)
		{
			// The attachment's creation and modification dates both take the file's last write
			// time.
			DateTime lastWriteTime = File.GetLastWriteTime(filePath);
			PDFDocumentAttachment attachment = new PDFDocumentAttachment
			{
				FileName = filePath,
				ModifyDate = lastWriteTime,
				CreationDate = lastWriteTime
			};
			this.Document.Attachments.Add(attachment);
		}
	}

	private sealed class BookmarkEntry
	{
		private readonly string filePath;

		private readonly int pageIndex;

		internal BookmarkEntry(string filePath, int pageIndex)
		{
			this.filePath = filePath;
			this.pageIndex = pageIndex;
		}

		internal string GetFilePath()
		{
			return this.filePath;
		}

		internal int GetPageIndex()
		{
			return this.pageIndex;
		}
	}

	internal static void Export(ConversionOptions options)
	{
		PdfExporter.Build(options);
	}

	private static void Build(ConversionOptions options)
	{
		List<PdfExporter.BookmarkEntry> bookmarks = null;
		// The document is disposed in the finally block even if import, bookmarking or saving
		// throws.
		PDFDocument pDFDocument = new PDFDocument(options.GetSourceName());
		try
		{
			pDFDocument.SerialNumber = StringResolver.GetString(97331291);
			bookmarks = PdfExporter.ImportFiles(pDFDocument, options);
			PdfExporter.AddBookmarks(pDFDocument, bookmarks);
			if (!options.GetConvOpts().PdfA)
			{
				PdfExporter.AddAttachments(pDFDocument, options);
			}
			pDFDocument.DocumentInformation = PdfExporter.CreateDocumentInformation(options);
			pDFDocument.Save(options.GetOutputName());
		}
		finally
		{
			if (pDFDocument != null)
			{
				pDFDocument.Dispose();
			}
		}
	}

	private static PDFDocumentInformation CreateDocumentInformation(ConversionOptions options)
	{
		PDFDocumentInformation information = new PDFDocumentInformation();
		// When NoMsgInfo is set, author, subject and keywords stay null, but the creation and
		// modification dates below still come from the message timestamp.
		information.Author = (options.GetConvOpts().NoMsgInfo ? null : options.GetMsgInfo().Sender);
		information.Subject = (options.GetConvOpts().NoMsgInfo ? null : options.GetMsgInfo().Subject);
		information.Keywords = (options.GetConvOpts().NoMsgInfo ? null : options.GetMsgInfo().Tags);
		information.Creator = StringResolver.GetString(97331237);
		information.Producer = StringResolver.GetString(97331237);
		information.CreationDate = options.GetMsgInfo().Timestamp;
		information.ModDate = options.GetMsgInfo().Timestamp;
		return information;
	}

	private static List<PdfExporter.BookmarkEntry> ImportFiles(PDFDocument document, ConversionOptions options)
	{
		List<PdfExporter.BookmarkEntry> bookmarks = new List<PdfExporter.BookmarkEntry>(options.GetLogLines().Length);
		string[] logLines = options.GetLogLines();
		for (int i = 0; i < logLines.Length; i++)
		{
			string filePath = logLines[i];
			// The page count before the import is the index this file's first page will get; for
			// example, with 3 pages already present and a file adding 2, its bookmark points to
			// index 3.
			int pageCount = document.Pages.Count;
			PdfExporter.ImportPages(document, filePath);
			if (document.Pages.Count > pageCount)
			{
				bookmarks.Add(new PdfExporter.BookmarkEntry(filePath, pageCount));
			}
		}
		return bookmarks;
	}

	private static void ImportPages(PDFDocument document, string filePath)
	{
		// Any exception while reading or extracting is swallowed, so a file that fails before
		// adding pages leaves the count unchanged and gets no bookmark.
		try
		{
			using (PDFFile pdfFile = PDFFile.FromFile(filePath))
			{
				PDFImportedPage[] pages = pdfFile.ExtractPages();
				for (int i = 0; i < pages.Length; i++)
				{
					PDFImportedPage page = pages[i];
					document.Pages.Add(page);
				}
			}
		}
		catch
		{
		}
	}

	private static void AddBookmarks(PDFDocument document, List<PdfExporter.BookmarkEntry> entries)
	{
		// With no pages there is no target, so no bookmarks are added; an exception stops the
		// remaining bookmarks silently.
		if (document.Pages.Count > 0)
		{
			try
			{
				document.Bookmarks.Add(StringResolver.GetString(97331227), new PDFRgbColor(0, 0, 0), false, PDFBookmarkDisplayStyle.Regular, document.Pages[0], 0.0);
				foreach (PdfExporter.BookmarkEntry current in entries)
				{
					// Only files that added pages have entries, so each index is that file's first
					// page.
					document.Bookmarks.Add(PdfExporter.GetBookmarkTitle(current.GetFilePath()), new PDFRgbColor(0, 0, 0), false, PDFBookmarkDisplayStyle.Regular, document.Pages[current.GetPageIndex()], 0.0);
				}
			}
			catch
			{
			}
		}
	}

	private static string GetBookmarkTitle(string filePath)
	{
		// The title is the bare file name with every occurrence of one resolved substring removed.
		return Path.GetFileName(filePath).Replace(StringResolver.GetString(97331298), string.Empty);
	}

	private static void AddAttachments(PDFDocument document, ConversionOptions options)
	{
		PdfExporter.AttachmentAdder attachmentAdder = new PdfExporter.AttachmentAdder();
		attachmentAdder.Document = document;
		// Every input file is attached through one adder that holds the document.
		Array.ForEach<string>(options.GetInputFiles(), new Action<string>(attachmentAdder.AttachFile));
	}
}
