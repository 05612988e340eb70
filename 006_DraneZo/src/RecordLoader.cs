using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads items from a source file and writes them to the configured listener.
/// </summary>
internal sealed class RecordLoader : IGenericStore<SizedItem>, IBufferPool<SizedItem>
{
	// The listener receiving the items
	private BoundedCache<SizedItem> listener;

	// Path of the source file
	private readonly string sourcePath;

	// Selected page number
	private readonly int selectedPage;

	// Selected attachment name
	private readonly string selectedAttachment;

	/// <summary>
	/// Constructor for the RecordLoader class.
	/// </summary>
	/// <param name="path">input path</param>
	/// <param name="pageNumber">page number</param>
	/// <param name="attachmentName">attachment name</param>
	public RecordLoader(string path, int pageNumber = 0, string? attachmentName = null)
	{
		sourcePath = path;
		selectedPage = pageNumber;
		selectedAttachment = attachmentName;
	}

	/// <summary>
	/// Gets the listener instance to write the items to.
	/// </summary>
	/// <returns>the listener</returns>
	public BoundedCache<SizedItem> GetListener()
	{
		return listener;
	}

	/// <summary>
	/// Sets the listener instance to write the items to.
	/// </summary>
	/// <param name="value">the listener</param>
	public void SetListener(BoundedCache<SizedItem> value)
	{
		listener = value;
	}

	/// <summary>
	/// Gets the maximum number of items to handle in a single operation.
	/// </summary>
	/// <returns>the maximum number of items</returns>
	public int Order()
	{
		return int.MaxValue;
	}

	/// <summary>
	/// Called when a page was saved.
	/// </summary>
	/// <param name="value">value</param>
	public void OnPageSaved(int value)
	{
	}

	/// <summary>
	/// Reads the item(s) and writes them to the configured listener.
	/// Errors occurring while reading are passed to the listener.
	/// </summary>
	/// <exception cref="ArgumentException">thrown if the listener is null</exception>
	public void Refresh()
	{
		FileStream fileStream = null;
		AnnotationId document = default;
		if (listener == null)
			throw new ArgumentException("DocumentWriter cannot be null. Please provide a valid document writer instance.");
		try
		{
			TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
			fileStream = File.OpenRead(sourcePath.Replace("file://", string.Empty).Replace("file:///", "/"));
			try
			{
				// The extension test is inverted against the method names: a path not ending in
				// ".pdf" is read as one container here, and only ".pdf" paths go through the
				// per-item reader loop below.
				if (!sourcePath.ToLowerInvariant().EndsWith(".pdf"))
				{
					document = listener.NextKey(); //start a new document to write to
					// A key column above 1 means this single-container source was already written,
					// so the listener is closed without writing again.
					if (document.GetColumn() > 1)
					{
						return;
					}

					ProcessPdfFileContainer(document, GetPdfFileContainer(fileStream, sourcePath), sourcePath);
					return;
				}

				var reader = new StreamItemReader(fileStream);
				var position = 1;
				bool hasMore;
				do
				{
					// The listener reports itself full or flushable, so no further document is
					// started and the outer loop ends.
					if (listener.CanFlush() || listener.CanWrite())
						break;

					document = listener.NextKey(); //start a new document to write to
					hasMore = true;
					// Each pass of this inner loop consumes at most one item and then leaves, so
					// every written item gets a fresh key from NextKey.
					while (!listener.CanFlush() && !listener.CanWrite())
					{
						hasMore = reader.MoveNext();
						if (!hasMore)
							break;

						// Positions below the key's column were handled in an earlier run and are
						// skipped without writing, which lets a resumed load continue where it
						// stopped.
						if (position < document.GetColumn())
						{
							position++;
							continue;
						}

						// With a page selected, a non-matching position breaks out with hasMore
						// still true, so the outer loop moves on to the next item.
						if (selectedPage > 0 && selectedPage != position)
						{
							position++;
							break;
						}

						// The selected page is being written now, so the outer loop stops after
						// it.
						if (selectedPage > 0)
							hasMore = false;

						// The attachment name is compared with the text the reader gives for the
						// current item; an empty name selects every item.
						if (!string.IsNullOrEmpty(selectedAttachment) && selectedAttachment != reader.ReadText())
						{
							position++;
							break;
						}

						if (!string.IsNullOrEmpty(selectedAttachment))
							hasMore = false;

						// The item's bytes are copied into their own stream so the container can
						// be read without moving the file reader.
						using (var itemStream = reader.ToMemoryStream())
						{
							ProcessPdfFileContainer(document, GetPdfFileContainer(itemStream, reader.ReadText()), reader.ReadText());
						}

						position++;
						break;
					}
				} while (hasMore);
			}
			finally
			{
				if (fileStream != null)
					fileStream.Dispose();
			}

			// The outer finally still runs after this return, so the listener is closed and the
			// end is logged on every path, including errors.
			return;
		}
		catch (Exception e)
		{
			// Read errors go to the listener instead of the caller; only a null listener throws
			// out of this method.
			listener.OnError(e);
		}
		finally
		{
			listener.Close();
			TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
		}
	}

	/// <summary>
	/// Writes the children of a container to the listener.
	/// </summary>
	/// <param name="document">target document</param>
	/// <param name="container">the container</param>
	/// <param name="mediaType">name of the content the items are written as</param>
	/// <exception cref="ArgumentException">thrown if a child is not an item</exception>
	private void ProcessPdfFileContainer(AnnotationId document, ElementNode6 container, string mediaType)
	{
		for (var i = 0; i < container.GetChildCount(); i++)
		{
			if (!((object)container[i] is SizedItem item))
				throw new ArgumentException($"The file '{sourcePath}' could not be read as a valid PDF or HTML file.");

			// Ids are built as column * 10 + child index, e.g. column 3 and child 4 give 34; with
			// ten or more children the ids run into the next column's range.
			var id = document.GetColumn() * 10 + i;
			listener.Write(new AnnotationId(document.GetColumn(), id), item, $"Content-number-{id.ToString()}-of-{mediaType}", this);
		}
	}

	/// <summary>
	/// Gets the items from an input container identified by page number and optionally attachment name.
	/// </summary>
	/// <param name="path">source path</param>
	/// <param name="pageNumber">page number</param>
	/// <param name="attachmentName">attachment file name</param>
	/// <returns>the items read</returns>
	/// <exception cref="ArgumentException">thrown if the content was not found - wrong path, page number/attachment name</exception>
	public static IList<SizedItem> ReadFile(string path, int pageNumber, string attachmentName)
	{
		List<SizedItem> result = new List<SizedItem>();
		if (path.ToLowerInvariant().EndsWith(".pdf")) // If filePath is .pdf
		{
			var pdfPagesCount = GetPagesAndAttachmentsCount(path);
			// A page outside 1..count falls through to the attachment lookup, or to reading every
			// page when no name is given.
			if (pageNumber > 0 && pageNumber <= pdfPagesCount)
			{
				using var memoryStream = GetByPageNumber(path, pageNumber);
				var resultDocument = GetResultDocument(path, memoryStream);
				result = resultDocument;
				GC.Collect();
				return result;
			}

			if (!string.IsNullOrEmpty(attachmentName)) // Attachment with page number
			{
				// The search covers every item up to the count, so an attachment at any position
				// can be found.
				using var memoryStream = GetByPageNumber(path, pdfPagesCount, attachmentName);
				if (memoryStream == null)
					throw new ArgumentException($"Attachment {attachmentName} is not valid attachment name in Pdf file {path}");
				result = GetResultDocument(path, memoryStream);
				GC.Collect();
				return result;
			}

			for (var i = 1; i <= pdfPagesCount; i++) // Getting all pages
			{
				using var memoryStream = GetByPageNumber(path, i);
				result.AddRange(GetResultDocument(path, memoryStream));
			}
		}
		else
		{
			using var pdfStream = new FileStream(path, FileMode.Open);
			var pdfService = new StreamSerializer();
			var node = pdfService.Read(pdfStream);
			var pdfFileContainer = node as ElementNode6;
			// A single item read on its own is wrapped in a one-child container so both shapes are
			// handled by the loop below.
			if (pdfFileContainer == null && (object)node is SizedItem)
			{
				pdfFileContainer = new ElementNode6(Array.Empty<Node5>());
				pdfFileContainer.AddChild(node);
			}

			if (pdfFileContainer == null)
				throw new ArgumentException($"The file '{path}' could not be read as a valid PDF or HTML file.");
			for (var i = 0; i < pdfFileContainer.GetChildCount(); i++)
			{
				if (!((object)pdfFileContainer[i] is SizedItem item))
					throw new ArgumentException($"The file '{path}' could not be read as a valid PDF or HTML file.");

				result.Add(item);
			}
		}

		// Each path forces a full collection before returning, after the memory streams are
		// disposed.
		GC.Collect();
		return result;
	}

	/// <summary>
	/// PDF document page and attachments count
	/// </summary>
	/// <param name="path">source path</param>
	/// <returns> int</returns>
	private static int GetPagesAndAttachmentsCount(string path)
	{
		path = path.Replace("file://", string.Empty);
		path = path.Replace("file:///", "/");
		using var fileStream = new FileStream(path, FileMode.Open);
		var pdfReader = new StreamItemReader(fileStream);
		int count = 0;
		// Counts every item the reader yields; callers use it as the highest valid page number.
		while (pdfReader.MoveNext())
		{
			count++;
		}

		return count;
	}

	/// <summary>
	/// Gets memory stream by page number
	/// </summary>
	/// <param name="path">source path</param>
	/// <param name="pageNumber">page number</param>
	/// <param name="attachmentName">attachment file name</param>
	/// <returns>MemoryStream</returns>
	private static MemoryStream? GetByPageNumber(string path, int pageNumber, string? attachmentName = null)
	{
		path = path.Replace("file://", string.Empty);
		path = path.Replace("file:///", "/");
		using var fileStream = new FileStream(path, FileMode.Open);
		var pdfReader = new StreamItemReader(fileStream);
		int count = 0;
		// Moves forward pageNumber times, so page 1 is the first item; with a name, the walk stops
		// at the first item whose text matches.
		while (count < pageNumber)
		{
			pdfReader.MoveNext();
			count++;
			if (!string.IsNullOrEmpty(attachmentName) && attachmentName == pdfReader.ReadText())
			{
				return pdfReader.ToMemoryStream();
			}
		}

		// A name that matched no item gives null, which the caller turns into an
		// ArgumentException.
		if (!string.IsNullOrEmpty(attachmentName))
		{
			return null;
		}

		// The result is whatever item the reader stands on after the walk, with no check that a
		// move succeeded.
		return pdfReader.ToMemoryStream();
	}

	/// <summary>
	/// Gets a container as result
	/// </summary>
	/// <param name="stream">source stream</param>
	/// <param name="mediaType">name of the source used in the error message</param>
	/// <returns>the container</returns>
	private static ElementNode6 GetPdfFileContainer(Stream stream, string mediaType)
	{
		var pdfService = new StreamSerializer();
		var container = pdfService.Read(stream);
		ElementNode6 pdfFileContainer = container as ElementNode6;
		if (pdfFileContainer != null)
			return pdfFileContainer;

		// A lone item is wrapped in a one-child container so callers always get a container.
		if ((object)container is SizedItem)
		{
			return new ElementNode6(new Node5[] { container });
		}

		throw new ArgumentException($"The file '{mediaType}' could not be read as a valid PDF or HTML file.");
	}

	/// <summary>
	/// Gets result items
	/// </summary>
	/// <param name="path">path to the source file</param>
	/// <param name="stream">source stream</param>
	/// <returns>the items of the container</returns>
	/// <exception cref="ArgumentException">thrown if conversion was not successfull</exception>
	private static List<SizedItem> GetResultDocument(string path, MemoryStream stream)
	{
		var pdfService = new StreamSerializer();
		// As in GetPdfFileContainer, a lone item is wrapped in a one-child container.
		var result = GetPdfFileContainer(stream, path);
		if (result == null)
			throw new ArgumentException($"The file '{path}' could not be read as a valid PDF or HTML file.");
		List<SizedItem> docsResult = new();
		for (var i = 0; i < result.GetChildCount(); i++)
		{
			if (!((object)result[i] is SizedItem item))
				throw new ArgumentException($"The file '{path}' could not be read as a valid PDF or HTML file.");
			docsResult.Add(item);
		}

		return docsResult;
	}
}
