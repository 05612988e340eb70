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
			DateTime lastWriteTime = File.GetLastWriteTime(filePath);
			PDFDocumentAttachment pDFDocumentAttachment = new PDFDocumentAttachment
			{
				FileName = filePath,
				ModifyDate = lastWriteTime,
				CreationDate = lastWriteTime
			};
			this.Document.Attachments.Add(pDFDocumentAttachment);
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
		List<PdfExporter.BookmarkEntry> list = null;
		PDFDocument pDFDocument = new PDFDocument(options.GetSourceName());
		try
		{
			pDFDocument.SerialNumber = StringResolver.GetString(97331291);
			list = PdfExporter.ImportFiles(pDFDocument, options);
			PdfExporter.AddBookmarks(pDFDocument, list);
			// Bookmarks need the pages to be imported first. Attachments are embedded only when
			// PdfA output is off.
			bool flag = !options.GetConvOpts().PdfA;
			if (flag)
			{
				PdfExporter.AddAttachments(pDFDocument, options);
			}
			pDFDocument.DocumentInformation = PdfExporter.CreateDocumentInformation(options);
			pDFDocument.Save(options.GetOutputName());
		}
		finally
		{
			// The document is disposed even when import or save throws.
			bool flag2 = pDFDocument != null;
			if (flag2)
			{
				((IDisposable)pDFDocument).Dispose();
			}
		}
	}

	private static PDFDocumentInformation CreateDocumentInformation(ConversionOptions options)
	{
		PDFDocumentInformation pDFDocumentInformation = new PDFDocumentInformation();
		// NoMsgInfo blanks author, subject and keywords, but both dates still come from the
		// message timestamp.
		pDFDocumentInformation.Author = (options.GetConvOpts().NoMsgInfo ? null : options.GetMsgInfo().Sender);
		pDFDocumentInformation.Subject = (options.GetConvOpts().NoMsgInfo ? null : options.GetMsgInfo().Subject);
		pDFDocumentInformation.Keywords = (options.GetConvOpts().NoMsgInfo ? null : options.GetMsgInfo().Tags);
		pDFDocumentInformation.Creator = StringResolver.GetString(97331237);
		pDFDocumentInformation.Producer = StringResolver.GetString(97331237);
		pDFDocumentInformation.CreationDate = options.GetMsgInfo().Timestamp;
		pDFDocumentInformation.ModDate = options.GetMsgInfo().Timestamp;
		return pDFDocumentInformation;
	}

	private static List<PdfExporter.BookmarkEntry> ImportFiles(PDFDocument document, ConversionOptions options)
	{
		// The page count is recorded before each import, so an entry's index is the first page of
		// that file.
		List<PdfExporter.BookmarkEntry> list = new List<PdfExporter.BookmarkEntry>(options.GetLogLines().Length);
		string[] array = options.GetLogLines();
		for (int i = 0; i < array.Length; i++)
		{
			string text = array[i];
			int count = document.Pages.Count;
			PdfExporter.ImportPages(document, text);
			if (document.Pages.Count > count)
			{
				list.Add(new PdfExporter.BookmarkEntry(text, count));
			}
		}
		return list;
	}

	/// <summary>
	/// A file that cannot be read or imported adds no pages and raises no error.
	/// </summary>
	private static void ImportPages(PDFDocument document, string filePath)
	{
		try
		{
			using (PDFFile pDFFile = PDFFile.FromFile(filePath))
			{
				PDFImportedPage[] array = pDFFile.ExtractPages();
				PDFImportedPage[] array2 = array;
				for (int i = 0; i < array2.Length; i++)
				{
					PDFImportedPage page = array2[i];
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
		// Bookmarking is skipped when there are no pages, because the first bookmark targets page
		// 0.
		bool flag = document.Pages.Count <= 0;
		if (!flag)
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
		// Removes every occurrence of the resolved text from the file name.
		string result = Path.GetFileName(filePath).Replace(StringResolver.GetString(97331298), string.Empty);
		return result;
	}

	private static void AddAttachments(PDFDocument document, ConversionOptions options)
	{
		PdfExporter.AttachmentAdder attachmentAdder = new PdfExporter.AttachmentAdder();
		attachmentAdder.Document = document;
		// Attaches the input files rather than the imported ones, each dated by its last write
		// time.
		Array.ForEach<string>(options.GetInputFiles(), new Action<string>(attachmentAdder.AttachFile));
	}
}
