/*
 * Holds a resource's content in an in-memory stream made by the overridable CreateStream. The
 * stream is filled from a file, from another stream or from another document. The static Load
 * methods remove duplicates in a ResourceRegistry4 by a sampled hash of the content, returning an
 * already registered document of the same type. Create picks a concrete document type from a file
 * extension, and after CloseStream, CloneFor refuses to copy.
 */
using System;
using System.IO;

internal class ResourceDocument
{
	private ResourceRegistry4 context;

	private string filePath;

	private bool leaveOpen;

	private Stream stream;

	private int version;

	private bool isClosed = false;

	internal ResourceRegistry4 GetContext()
	{
		return context;
	}

	/// <summary>
	/// Chains with leaveOpen set to true, then reads the file into the buffer. The existence check
	/// here is skipped for EmbeddedFontSource2, but LoadFromFile still throws ArgumentException
	/// when the file is missing.
	/// </summary>
	internal ResourceDocument(ResourceRegistry4 pdfSaveOptions, string path)
		: this(pdfSaveOptions, preventStreamChanges: true)
	{
		if (!(this is EmbeddedFontSource2))
		{
			SvgParser.EnsureFileExists(path);
		}
		filePath = path;
		LoadFromFile();
	}

	/// <summary>
	/// Every constructor passes through this one. CreateStream runs before context is assigned, so
	/// an override cannot rely on context.
	/// </summary>
	internal ResourceDocument(ResourceRegistry4 pdfSaveOptions, bool preventStreamChanges = false)
	{
		stream = CreateStream();
		context = pdfSaveOptions;
		leaveOpen = preventStreamChanges;
	}

	internal ResourceDocument(ResourceRegistry4 pdfSaveOptions, Stream pdf, bool preventStreamChanges = false)
		: this(pdfSaveOptions, preventStreamChanges)
	{
		if (pdf != null)
		{
			SvgParser.CopyStreamPreservingPosition(pdf, stream);
		}
	}

	/// <summary>
	/// Copies the other document's content into a fresh buffer and keeps its leaveOpen flag and
	/// file path.
	/// </summary>
	internal ResourceDocument(ResourceRegistry4 pdfSaveOptions, ResourceDocument attachments)
		: this(pdfSaveOptions, attachments.stream, attachments.leaveOpen)
	{
		filePath = attachments.filePath;
	}

	internal virtual Stream CreateStream()
	{
		return new BufferStream(1000000);
	}

	internal virtual void LoadFromFile()
	{
		if (!File.Exists(filePath))
		{
			throw new ArgumentException(string.Format(StringDecoder2.GetString(1581241581), filePath));
		}
		using Stream input = File.OpenRead(filePath);
		SvgParser.CopyStreamPreservingPosition(input, stream);
	}

	internal static T Load<T>(ResourceRegistry4 pdfSaveOptions, T pdfConverter, Stream rootStream) where T : ResourceDocument
	{
		// A stream that the registry has already named is resolved and returned before the try
		// block, so in that case rootStream is neither rewound nor disposed.
		string text = pdfSaveOptions.GetStreamName(rootStream);
		if (text != null)
		{
			return (T)pdfSaveOptions.GetItem(text);
		}
		rootStream.Seek(0L, SeekOrigin.Begin);
		try
		{
			text = SvgParser.ComputeSampledHash(rootStream);
			ResourceDocument existing = pdfSaveOptions.GetItem(text);
			// If the same hash is registered with a different concrete type, the call is rejected
			// with ArgumentException.
			if (existing != null && existing.GetType() != typeof(T))
			{
				throw new ArgumentException(StringDecoder2.GetString(1581241591));
			}
			pdfSaveOptions.AddStreamName(rootStream, text);
			if (existing != null)
			{
				return (T)existing;
			}
			pdfSaveOptions.AddItem(text, pdfConverter);
			SvgParser.CopyStreamPreservingPosition(rootStream, pdfConverter.GetStream());
			return pdfConverter;
		}
		finally
		{
			// When the document keeps streams open, the caller's stream is rewound; otherwise it
			// is disposed, even after an exception.
			if (pdfConverter.leaveOpen)
			{
				rootStream.Seek(0L, SeekOrigin.Begin);
			}
			else
			{
				rootStream.Dispose();
			}
		}
	}

	internal static T Load<T>(ResourceRegistry4 pdfSaveOptions, T pdfConverter) where T : ResourceDocument
	{
		try
		{
			pdfConverter.stream.Seek(0L, SeekOrigin.Begin);
			string text = SvgParser.ComputeSampledHash(pdfConverter.stream);
			ResourceDocument existing = pdfSaveOptions.GetItem(text);
			bool flag = existing != null && existing.GetType() != typeof(T);
			if (flag)
			{
				throw new ArgumentException(StringDecoder2.GetString(1581241591));
			}
			if (existing != null)
			{
				return (T)existing;
			}
			// A document tied to another registry is cloned into this one before registration, so
			// the caller must use the returned instance.
			if (!ReferenceEquals(pdfConverter.context, pdfSaveOptions))
			{
				pdfConverter = (T)pdfConverter.CloneFor(pdfSaveOptions);
			}
			pdfSaveOptions.AddItem(text, pdfConverter);
			return pdfConverter;
		}
		finally
		{
			pdfConverter.stream.Seek(0L, SeekOrigin.Begin);
		}
	}

	internal static ResourceDocument Create(ResourceRegistry4 xmlSaveOptions, string path, Stream rootStream)
	{
		ResourceDocument result = null;
		// For "Data.XYZ" the extension becomes "xyz". It is compared with three groups of decoded
		// names, and an extension that matches none returns null.
		string text = Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
		if (text == StringDecoder2.GetString(1580697476)
			|| text == StringDecoder2.GetString(1580697593)
			|| text == StringDecoder2.GetString(1580217585)
			|| text == StringDecoder2.GetString(1580697587)
			|| text == StringDecoder2.GetString(1580217483)
			|| text == StringDecoder2.GetString(1580727223))
		{
			result = ResourceFile.FromStream(xmlSaveOptions, rootStream, text, false);
		}
		else if (text == StringDecoder2.GetString(1581241498))
		{
			result = BinaryLoader.FromStream(xmlSaveOptions, rootStream, false);
		}
		else if (text == StringDecoder2.GetString(1580698067)
			|| text == StringDecoder2.GetString(1580469517)
			|| text == StringDecoder2.GetString(1580251255))
		{
			result = EmbeddedFontSource2.FromStream(xmlSaveOptions, rootStream, path, false);
		}
		if (result != null)
		{
			result.filePath = path;
		}
		return result;
	}

	internal void DisableLeaveOpen()
	{
		leaveOpen = false;
	}

	internal bool GetLeaveOpen()
	{
		return leaveOpen;
	}

	internal string GetFilePath()
	{
		return filePath;
	}

	internal void SetFilePath(string value)
	{
		filePath = value;
	}

	internal Stream GetStream()
	{
		return stream;
	}

	internal virtual string GetDescription()
	{
		return null;
	}

	internal virtual string GetExtensionName()
	{
		return null;
	}

	internal int GetVersion()
	{
		return version;
	}

	internal void SetVersion(int value)
	{
		version = value;
	}

	internal void EnsureNotClosed()
	{
		bool flag = !isClosed;
		if (flag)
		{
			return;
		}
		throw new InvalidOperationException(StringDecoder2.GetString(1581241516));
	}

	/// <summary>
	/// Marks the document closed even when it has no stream. After that, EnsureNotClosed, and so
	/// CloneFor, throws InvalidOperationException.
	/// </summary>
	internal void CloseStream()
	{
		bool flag = stream != null;
		if (flag)
		{
			stream.Dispose();
		}
		isClosed = true;
	}

	internal virtual ResourceDocument CloneFor(ResourceRegistry4 pdfSaveOptions)
	{
		EnsureNotClosed();
		ResourceDocument result = new ResourceDocument(pdfSaveOptions, this);
		return result;
	}
}
